/*
 * Sets the tutorial's info text and shows or hides its step panel and tap button by activating
 * their GameObjects.
 */
using UnityEngine;

public class TutorialGameUI : MonoBehaviour
{
	public UILabel lbTutorialInfo;
	public GameObject tutorialStep;
	public GameObject btnTap;

	public void SetTutorialInfo(string info)
	{
		lbTutorialInfo.text = info;
	}

	public void ShowTutorialStep(bool isShow)
	{
		tutorialStep.SetActive(isShow);
	}

	public void ShowHideTapButton(bool isShow)
	{
		btnTap.SetActive(isShow);
	}
}
