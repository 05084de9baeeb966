using System;
using System.Collections.Generic;

[Serializable]
public class MotorProperties {
	// The prefab under Resources/_Bikes/Ingame/.
	public string prefabName;
	public int lifeCount = 3;
}

public class MotorManager : SingleMonoBehaviour<MotorManager> {
	public List<MotorProperties> motorProperties = new List<MotorProperties>();
}
