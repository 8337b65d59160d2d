/// <summary>
/// Names three states, GOING, HIT and CRASHED, numbered 0 to 2.
/// </summary>
public enum CarState {
	GOING,
	HIT,
	CRASHED
}
