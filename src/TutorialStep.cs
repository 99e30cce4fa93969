/*
 * A tutorial stage set up in the Inspector and driven by TutorialManager. ProcessStep shows its
 * objects, disables listed buttons and colliders, and pushes a set number of messages.
 * FinishedStep hides the objects and pushes more. FinishedStepObjects is called when the next step
 * starts and re-enables the controls.
 */
using UnityEngine;

public class TutorialStep : MonoBehaviour
{
	private GameObject _go;
	
	public bool showTapButton = true;
	public int pushJsonCountOnStartStep;
	public int pushJsonCountOnFinishedStep;
	
	public bool callbackBetButton = false;
	
	public bool callbackSliderChanged;
	public int requiredSliderGold;
	
	public bool callbackConfirmButton;
	public bool callbackCheckButton;
	public bool callbackChooseFromVaultButton;
	public bool callbackSelectVaultItem;
	
	public GameObject[] activatedObject;
	public UIButton[] disabledButtons;
	public Collider[] disabledCollider;
	
	void Awake()
	{
		// Cached because GetStepInfoString builds its locale key from this object's name.
		_go = gameObject;
	}
	
	public void ProcessStep()
	{
		ShowActivatedObject();
		
		DisableButtons();
		DisableColliders();
		
		// Each pass sends the next queued message; asking for more than remain logs one error per
		// extra call.
		for(int i=0; i<pushJsonCountOnStartStep; ++i)
		{
			MonoSingleton<TutorialManager>.instance.PushNextJson();
		}
	}
	
	public void FinishedStep()
	{
		HideActivatedObject();
		
		for(int i=0; i<pushJsonCountOnFinishedStep; ++i)
		{
			MonoSingleton<TutorialManager>.instance.PushNextJson();
		}
	}
	
	public void FinishedStepObjects()
	{
		EnableButtons();
		EnableColliders();
	}
	
	public string GetStepInfoString()
	{
		// The key is "tutorial." plus the lowercased object name, so child Step3 reads
		// "tutorial.step3".
		return AutoSingleton<LocalizationManager>.Instance.Locale(StringUtil.MakeFullString("tutorial", ".", _go.name.ToLower()));
	}
	
	private void ShowActivatedObject()
	{
		for(int i=0; i<activatedObject.Length; ++i)
		{
			activatedObject[i].SetActive(true);
		}
	}
	
	private void HideActivatedObject()
	{
		for(int i=0; i<activatedObject.Length; ++i)
		{
			activatedObject[i].SetActive(false);
		}
	}
	
	private void DisableButtons()
	{
		for(int i=0; i<disabledButtons.Length; ++i)
		{
			disabledButtons[i].isEnabled = false;
		}
	}
	
	private void EnableButtons()
	{
		for(int i=0; i<disabledButtons.Length; ++i)
		{
			disabledButtons[i].isEnabled = true;
		}
	}
	
	private void DisableColliders()
	{
		for(int i=0; i<disabledCollider.Length; ++i)
		{
			disabledCollider[i].enabled = false;
		}
	}
	
	private void EnableColliders()
	{
		for(int i=0; i<disabledCollider.Length; ++i)
		{
			disabledCollider[i].enabled = true;
		}
	}
}
