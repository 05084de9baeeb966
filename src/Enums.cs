public enum GameMode {Endless, TimeTrial, Mission, Relax};
public enum DifficultyMode {Easy, Normal, Hard};
public enum Location {Highway, Desert, City, Winter};
public enum TimeOfDay {Noon, Evening, Night};
public enum GameState {Running, Finished};
public enum MotorState {Going};
// Ordered from best to worst: Utility.IsGfxQualityAllowed allows a quality at or below the chosen one.
public enum GraphicsQuality {High, Medium, Low};
public enum SpeedUnit {Kmh};
public enum VideoAdLocation {Menu};
public enum ScoreBoostState {None, One, Two, Wheelie};
public enum WheelieState {None, Wheeling};
public enum MissionType {Finish_in_Time, Y_Distance_in_X_Secs, Y_MaxCombo_in_X_Secs, Y_Overtakes_in_X_Secs};
public enum CloseCallLocation {Left, Right, Center};
public enum SunOrientation {Left, Middle, Right};
public enum SteeringType {Tilt, Handlebar, Buttons, Gamepad};
public enum ThrottleType {Auto, Manual};
