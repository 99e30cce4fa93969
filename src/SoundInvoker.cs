using UnityEngine;

/// <summary>
/// Receives PlaySoundWithSoundName messages and plays the sound through AudioManager.
/// </summary>
public class SoundInvoker : MonoBehaviour
{
	public void PlaySoundWithSoundName(string soundName)
	{
		MonoSingleton<AudioManager>.instance.PlaySound(soundName);
	}
}
