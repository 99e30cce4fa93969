/*
 * Plays the card sound after a delay by sending PlaySoundWithSoundName to this GameObject's
 * components.
 */
using UnityEngine;
using System.Collections;

public class UnitInfoInBattle : MonoBehaviour
{
	private const string cardSoundString = "cardSound";

	public Vector3 initPosition = new Vector3(-800, 0, 0);
	public float moveTime = 0.2f;

	public void PlayCardSound(float waitTime)
	{
		StartCoroutine("PlayCardSoundEnumerator", waitTime);
	}

	private IEnumerator PlayCardSoundEnumerator(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		// SendMessage uses RequireReceiver by default, so Unity logs an error if no component
		// handles it.
		SendMessage("PlaySoundWithSoundName", cardSoundString);
	}
}
