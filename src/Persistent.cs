/*
 * Typed PlayerPrefs entries: each subclass maps Read and Set to the matching PlayerPrefs getter
 * and setter, and the base Get consults HasKey first. Bools are kept as ints.
 */
using UnityEngine;

/// <summary>
/// A value kept in PlayerPrefs under key; Get gives the default until one is set.
/// </summary>
public abstract class PersistentValue<T>
{
	protected readonly string key;
	private readonly T defaultValue;

	protected PersistentValue(string key, T defaultValue)
	{
		this.key = key;
		this.defaultValue = defaultValue;
	}

	public T Get()
	{
		// Without HasKey, a missing key would read as PlayerPrefs' own 0 or empty string, so a
		// default such as true would be lost.
		return PlayerPrefs.HasKey(key) ? Read() : defaultValue;
	}

	protected abstract T Read();

	public abstract void Set(T value);
}

public class PersistentFloat : PersistentValue<float>
{
	public PersistentFloat(string key, float defaultValue) : base(key, defaultValue) { }
	protected override float Read() { return PlayerPrefs.GetFloat(key); }
	public override void Set(float value) { PlayerPrefs.SetFloat(key, value); }
}

public class PersistentInt : PersistentValue<int>
{
	public PersistentInt(string key, int defaultValue) : base(key, defaultValue) { }
	protected override int Read() { return PlayerPrefs.GetInt(key); }
	public override void Set(int value) { PlayerPrefs.SetInt(key, value); }
}

public class PersistentString : PersistentValue<string>
{
	public PersistentString(string key, string defaultValue) : base(key, defaultValue) { }
	protected override string Read() { return PlayerPrefs.GetString(key); }
	public override void Set(string value) { PlayerPrefs.SetString(key, value); }
}

public class PersistentBool : PersistentValue<bool>
{
	public PersistentBool(string key, bool defaultValue) : base(key, defaultValue) { }
	/// <summary>
	/// Any nonzero stored int reads as true, while Set writes only 1 or 0.
	/// </summary>
	protected override bool Read() { return PlayerPrefs.GetInt(key) != 0; }
	public override void Set(bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
}

public static class Preference
{
	/// <summary>
	/// Writes the PlayerPrefs values to storage.
	/// </summary>
	public static void Save()
	{
		// The Set methods do not call this; it writes every changed key at once.
		PlayerPrefs.Save();
	}
}
