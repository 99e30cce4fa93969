using UnityEngine;

/// <summary>
/// A span of real time from construction; Value01 runs from 0 to 1 over it.
/// </summary>
public class RealtimeDuration
{
	private float startTime;
	private float duration;

	public RealtimeDuration(float duration)
	{
		this.duration = duration;
		startTime = Time.realtimeSinceStartup;
	}

	public bool IsDone()
	{
		return Time.realtimeSinceStartup - startTime >= duration;
	}

	public float Value01()
	{
		return duration <= 0f ? 1f : Mathf.Clamp01((Time.realtimeSinceStartup - startTime) / duration);
	}
}
