using System;
using System.Collections.Generic;

/// <summary>
/// One road layout. Lanes hold the lane centres' x, outermost last; opposite lanes lie left of the
/// road's centre at x = 0.
/// </summary>
[Serializable]
public class TrafficSegment {
	public string name;
	public List<float> lanes = new List<float>();
	public List<float> oppositeLanes = new List<float>();
	public float laneWidth = 2.96f;
}

public class TrafficManager : SingleMonoBehaviour<TrafficManager> {
	public List<TrafficSegment> trafficSegments = new List<TrafficSegment>();

	private TrafficSegment trafficSegment;

	public void SetTrafficSegment(string segmentName) {
		trafficSegment = trafficSegments.Find(segment => segment.name == segmentName);
	}

	public TrafficSegment GetTrafficSegment() {
		return trafficSegment;
	}
}
