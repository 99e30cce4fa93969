/*
 * Drives a scripted tutorial. When GameData marks a tutorial run, it caches the Step children,
 * disables chosen buttons and feeds canned messages from a JSON asset to the server layer;
 * otherwise it switches itself off. GoNextStep starts the next TutorialStep and arms one-shot
 * callbacks for it. The matching UI handler calls FinishedNowStep, which sends "Next" to the FSM
 * that NowFsmStep last found in a "Tuto " state. CompleteTutorial re-enables buttons and records
 * completion before advancing the gamble FSM.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TutorialManager : MonoSingleton<TutorialManager>
{
	const string SOCIAL_ID = "{SOCIAL_ID}";
	const string NICKNAME = "{NICKNAME}";
	const string STEP_PREFIX = "Step";
	const string TUTO_PREFIX = "Tuto ";
	
	bool isDebug = false;
	
	public TextAsset tutorialJson;
	/// <summary>
	/// jsonList holds the message entries, jsonPushIndex is the next one to send, and finished
	/// turns true once the last has been sent.
	/// </summary>
	private ArrayList jsonList;
	private int jsonPushIndex;
	private bool finished;
	
	public TutorialGameUI tutorialInfoUI;
	
	public PlayMakerFSM gambleManagerFSM;
	public PlayMakerFSM battleManagerFSM;
	public PlayMakerFSM subBattleManager1FSM;
	public PlayMakerFSM subBattleManager4FSM;
	public PlayMakerFSM subBattleManager5FSM;
	private PlayMakerFSM nowActiveFSM;
	
	private List<TutorialStep> tutorialSteps = new List<TutorialStep>();
	public int maxStep = 20;
	private int nowStep = -1;
	private TutorialStep nowTutorialStep;
	
	/// <summary>
	/// Each callback is armed by GoNextStep when the step asks for it and cleared after firing
	/// once, so repeated clicks finish only one step.
	/// </summary>
	private System.Action CallbackBetButtonEvent;
	private long requiredBetGold;
	private System.Action CallbackSliderValueEvent;
	private System.Action CallbackConfirmButtonEvent;
	private System.Action CallbackCheckButtonEvent;
	private System.Action CallbackChooseFromVaultButtonEvent;
	private System.Action CallbackSelectVaultItemEvent;
	
	public UIButton[] disabledButtons;
	
	private MessagePopup messagePopup;
	
	protected override void Awake()
	{
		base.Awake();
		
		// Outside a tutorial run, the manager and its info UI are deactivated and none of the
		// setup below happens.
		if(Singleton<GameData>.instance.onTutorial == false)
		{
			gameObject.SetActive(false);
			tutorialInfoUI.gameObject.SetActive(false);
			
			return;
		}
		
		InitSteps();
		
		DisableButtons();
		
		ParseJson();
		
		// Two messages are sent up front, before any step runs.
		PushNextJson();
		PushNextJson();
		
		tutorialInfoUI.gameObject.SetActive(true);
	}
	
	public override void Init (){
		base.Init ();
	}
	
	private void ParseJson()
	{
		// Expects a top-level "tutorials" object holding a "json" array of messages.
		Hashtable responseTable = (Hashtable)MiniJSON.jsonDecode(tutorialJson.text);
		
		responseTable = JsonUtil.ExtractHashtable(responseTable, "tutorials", new Hashtable());
		jsonList = JsonUtil.ExtractArrayList(responseTable, "json", new ArrayList());
		
		if(isDebug == true)
		{
			Debug.LogWarning("ParseJson : " + jsonList.Count);
		}
	}
	
	public void PushNextJson()
	{
		if(finished == true)
		{
			Debug.LogError("Json is already finished.", this);
			return;
		}
		
		if(isDebug == true)
		{
			Debug.LogWarning("PushNextJson : " + jsonPushIndex);
		}
		
		// Placeholders in the message are replaced with the player's social_id and nickname before
		// it goes to PushMessageForced.
		string json = jsonList[jsonPushIndex].ToString().Replace(SOCIAL_ID, Singleton<GameData>.instance.social_id).Replace(NICKNAME, Singleton<GameData>.instance.nickname);
		MonoSingleton<BFServerManager>.instance.GetServer().PushMessageForced(json);
		
		++jsonPushIndex;
		// Once the index reaches the list length, further pushes are refused with an error. For
		// example, with 5 entries the fifth push sets finished.
		if(jsonPushIndex >= jsonList.Count)
		{
			finished = true;
		}
	}
	
	public int NowStep
	{
		get
		{
			if(isDebug == true)
			{
				Debug.LogWarning("NowStep : " + (nowStep + 2));
			}
			
			// Returns nowStep plus 2: -1 before any step gives 1, and after the first GoNextStep
			// (index 0, child Step1) it gives 2.
			return nowStep + 2;
		}
	}
	
	public int NowFsmStep
	{
		get {
			// The first FSM, in this order, whose active state contains "Tuto " is cached for
			// FinishedNowStep, and the number after the prefix is returned, so state "Tuto 7"
			// yields 7.
			nowActiveFSM = null;
			
			if(gambleManagerFSM.ActiveStateName.Contains(TUTO_PREFIX))
			{
				nowActiveFSM = gambleManagerFSM;
			}
			else if(battleManagerFSM.ActiveStateName.Contains(TUTO_PREFIX))
			{
				nowActiveFSM = battleManagerFSM;
			}
			else if(subBattleManager1FSM.ActiveStateName.Contains(TUTO_PREFIX))
			{
				nowActiveFSM = subBattleManager1FSM;
			}
			else if(subBattleManager4FSM.ActiveStateName.Contains(TUTO_PREFIX))
			{
				nowActiveFSM = subBattleManager4FSM;
			}
			else if(subBattleManager5FSM.ActiveStateName.Contains(TUTO_PREFIX))
			{
				nowActiveFSM = subBattleManager5FSM;
			}
			
			return Convert.ToInt32(nowActiveFSM.ActiveStateName.Replace(TUTO_PREFIX, string.Empty));
		}
	}
	
	private void InitSteps()
	{
		tutorialSteps.Clear();
		
		// Children are looked up by the name built from "Step" and the number, so list index i-1
		// holds child Step i.
		for(int i=1; i<=maxStep; ++i)
		{
			tutorialSteps.Add(transform.FindChild(StringUtil.MakeFullString(STEP_PREFIX, i.ToString())).GetComponent<TutorialStep>());
		}
	}
	
	public void GoNextStep()
	{
		++nowStep;
		
		// The previous step re-enables the buttons and colliders it had disabled before the new
		// one disables its own.
		if(nowTutorialStep != null)
		{
			nowTutorialStep.FinishedStepObjects();
		}
		
		// GoNextStep may run at most maxStep times; beyond that the list index is out of range.
		nowTutorialStep = tutorialSteps[nowStep];
		
		nowTutorialStep.ProcessStep();
		
		string tutorialInfoString = nowTutorialStep.GetStepInfoString();
		if(isDebug == true)
		{
			Debug.LogWarning("Tutorial Step Info : " + tutorialInfoString);
		}
		
		tutorialInfoUI.SetTutorialInfo(tutorialInfoString);
		tutorialInfoUI.ShowTutorialStep(true);
		tutorialInfoUI.ShowHideTapButton(nowTutorialStep.showTapButton);
		
		// SendMessage reaches components on this GameObject that have a PlaySoundWithSoundName
		// method.
		this.SendMessage("PlaySoundWithSoundName", "tutorialStep");
		
		// Flags only arm callbacks; a callback still armed from an earlier step is not cleared
		// here.
		if(nowTutorialStep.callbackBetButton)
		{
			CallbackBetButtonEvent = FinishedNowStep;
		}
		
		if(nowTutorialStep.callbackSliderChanged)
		{
			CallbackSliderValueEvent = FinishedNowStep;
			// The slider callback fires only when the bet equals this exact amount.
			requiredBetGold = nowTutorialStep.requiredSliderGold;
		}
		
		if(nowTutorialStep.callbackConfirmButton)
		{
			CallbackConfirmButtonEvent = FinishedNowStep;
		}
		
		if(nowTutorialStep.callbackCheckButton)
		{
			CallbackCheckButtonEvent = FinishedNowStep;
		}
		
		if(nowTutorialStep.callbackChooseFromVaultButton)
		{
			CallbackChooseFromVaultButtonEvent = FinishedNowStep;
		}
		
		if(nowTutorialStep.callbackSelectVaultItem)
		{
			CallbackSelectVaultItemEvent = FinishedNowStep;
		}
	}
	
	public void FinishedNowStep()
	{
		if(nowTutorialStep != null)
		{
			nowTutorialStep.FinishedStep();
		}
		
		tutorialInfoUI.ShowTutorialStep(false);
		
		// Needs nowActiveFSM to have been set by an earlier read of NowFsmStep.
		nowActiveFSM.SendEvent("Next");
	}
	
	public void OnClickedBetButton()
	{
		if(CallbackBetButtonEvent != null)
		{
			CallbackBetButtonEvent();
			CallbackBetButtonEvent = null;
		}
	}
	
	/// <summary>
	/// Returns true only when the armed step completes; a non-matching amount leaves the callback
	/// armed for the next change.
	/// </summary>
	public bool OnChangedSliderValue(long betGold)
	{
		if(CallbackSliderValueEvent != null
			&& requiredBetGold == betGold
		)
		{
			CallbackSliderValueEvent();
			CallbackSliderValueEvent = null;
			
			return true;
		}

		return false;
	}
	
	public void OnClickedConfirmButton()
	{
		if(CallbackConfirmButtonEvent != null)
		{
			CallbackConfirmButtonEvent();
			CallbackConfirmButtonEvent = null;
		}
	}
	
	public void OnClickedCheckButton()
	{
		if(CallbackCheckButtonEvent != null)
		{
			CallbackCheckButtonEvent();
			CallbackCheckButtonEvent = null;
		}
	}
	
	public void OnClickedChooseFromVaultButton()
	{
		if(CallbackChooseFromVaultButtonEvent != null)
		{
			CallbackChooseFromVaultButtonEvent();
			CallbackChooseFromVaultButtonEvent = null;
		}
	}
	
	public void OnClickedVaultItem()
	{
		if(CallbackSelectVaultItemEvent != null)
		{
			CallbackSelectVaultItemEvent();
			CallbackSelectVaultItemEvent = null;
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
	
	/// <summary>
	/// If GameData already has tutorial set, the FSM advances at once; otherwise it waits for the
	/// server reply to setting the "tutorial" user value.
	/// </summary>
	public void CompleteTutorial()
	{
		EnableButtons();
		Singleton<GameData>.instance.onTutorial = false;
		
		if(Singleton<GameData>.instance.tutorial == true)
		{
			gambleManagerFSM.SendEvent("Next");
		}
		else
		{
			BFServerManager.CallbackSetUser += CallbackSetTutorial;
			MonoSingleton<BFServerManager>.instance.SetUser("tutorial", 1);
		}
	}
	
	private void CallbackSetTutorial(string error, Hashtable result)
	{
		// Unsubscribes first so a later SetUser reply does not advance the FSM again; the error
		// argument is not checked.
		BFServerManager.CallbackSetUser -= CallbackSetTutorial;
		gambleManagerFSM.SendEvent("Next");
	}
	
	public void SkipTutorial()
	{
		messagePopup = MonoSingleton<PopupManager>.instance.MessagePopup;
		messagePopup.SetMessage(AutoSingleton<LocalizationManager>.Instance.Locale("tu.skipPopup"));
		// Each answer handler removes both subscriptions, so one answer detaches the popup
		// completely.
		messagePopup.OnClickedConfirmEvent += OnClickedSkip;
		messagePopup.OnClickedNoEvent += OnClickedNo;
	}
	
	private void OnClickedSkip()
	{
		messagePopup.OnClickedConfirmEvent -= OnClickedSkip;
		messagePopup.OnClickedNoEvent -= OnClickedNo;
		
		gambleManagerFSM.SendEvent("SkipTutorial");
		messagePopup = null;
	}
	
	private void OnClickedNo()
	{
		messagePopup.OnClickedConfirmEvent -= OnClickedSkip;
		messagePopup.OnClickedNoEvent -= OnClickedNo;
		
		messagePopup = null;
	}
}
