/*
 * Fills a unit card panel from an ActiveUnit, or else from a Unit. It shows base, combo and
 * debuffed damage, fades out the combo label, and fades in or out a victory or defeat mark.
 * SetUnit or SetUnit2 must come before ShowUnitInfo(true), and SetMarkAsVictory or SetMarkAsDefeat
 * before the mark coroutines. isComboEffectOn links ShowUnitCombo to later ShowUnitInfo calls.
 */
using UnityEngine;
using System.Collections;

public class UnitInfo : MonoBehaviour 
{
	private const string icon = "_card";
	private const string collectableUnitEffect = "collectableUnitEffect";
	
	private ActiveUnit activeUnit;
	private Unit unit;

	public GameObject uiParent;

	public UITexture imgUnit;
	public UISprite imgTribe;
	public UILabel lbDamage;
	public UILabel lbComboDamage;
	public UILabel lbTotalDamage;
	public GameObject effectCombo;
	public GameObject effectTurn;
	
	public UISprite imgVictoryMark;
	public UISprite imgXMark;
	private GameObject effectCollectable;
	
	private bool isComboEffectOn;
	private Color initLbComboDamageColor;
	
	private float fadeOutDuration = 1.5f;
	
	private const int grandPanelDepth = 58;
	private const int normalPanelDepth = 55;
	public UIPanel panel;
	
	private UISprite imgVictoryDefeatMark;
	public float markShowDuration = 0.5f;
	public float markHideDuration = 0.5f;
	
	void Awake()
	{
		// The collectable effect is an optional child found by name; when absent it stays null and
		// every use below checks for that.
		if (uiParent.transform.FindChild (collectableUnitEffect) != null) {
			effectCollectable = uiParent.transform.FindChild (collectableUnitEffect).gameObject;
		}

		// The starting combo label color is kept so a label faded to transparent can be restored
		// by ShowUnitCombo or ShowUnitDebuff.
		initLbComboDamageColor = lbComboDamage.color;
	}
	
	void Start()
	{
		ShowUnitInfo(false);
	}

	/// <summary>
	/// With both unit references cleared, ShowUnitInfo(true) takes the hide branch until SetUnit or
	/// SetUnit2 is called again.
	/// </summary>
	void ResetGame()
	{
		isComboEffectOn = false;
		ShowUnitInfo(false);
		activeUnit = null;
		unit = null ;
	}

	public void SetUnit(ActiveUnit nActiveUnit)
	{
		activeUnit = nActiveUnit;
	}

	public void SetUnit2(Unit nUnit)
	{
		unit = nUnit;
	}
	
	public void ShowUnitInfo(bool isShow)
	{
		// ActiveUnit has priority: when both are set, the Unit branch is not reached.
		if (isShow && activeUnit != null) {
			if (imgUnit != null) {
				imgUnit.mainTexture = AutoSingleton<UnitThumbLinker>.Instance.GetUnitThumbTexture (activeUnit.unitThumbName);
			}
			if (imgTribe != null) {
				// Sprite name is the lowercase type name plus "_card", e.g. a type named Fire
				// gives "fire_card".
				imgTribe.spriteName = activeUnit.unitType.ToString ().ToLower () + icon;
			}
			
			lbDamage.text = activeUnit.unitDamageForPoker;
			lbComboDamage.text = string.Empty;
			lbTotalDamage.text = activeUnit.unitDamageForPoker;

			if (activeUnit.FromVault) {
				if (effectCollectable != null) {
					effectCollectable.SetActive(true);
				}
			} else {
				if (effectCollectable != null) {
					effectCollectable.SetActive(false);
				}
			}
		} else if(isShow && unit != null) {
			if (imgUnit != null) {
				imgUnit.mainTexture = AutoSingleton<UnitThumbLinker>.Instance.GetUnitThumbTexture (unit.GetUnitIconFromUnitName());
			}
			if (imgTribe != null) {
				imgTribe.spriteName = unit.attribute.ToString ().ToLower () + icon;
			}

			lbDamage.text = unit.unitDamageForPoker;
			lbComboDamage.text = string.Empty;
			lbTotalDamage.text = unit.unitDamageForPoker;

			if (effectCollectable != null) {
				effectCollectable.SetActive(false);
			}
		} else {
			if (effectCollectable != null) {
				effectCollectable.SetActive(false);
			}
			
			// Clearing the flag here lets the check below switch the combo effect off.
			isComboEffectOn = false;
		}
		
		// A shown panel keeps a combo effect that ShowUnitCombo turned on; both marks are hidden
		// on every call.
		if (effectCombo != null && !isComboEffectOn) {
			effectCombo.SetActive(false);
		}
		
		if (imgVictoryMark != null) {
			imgVictoryMark.gameObject.SetActive (false);
		}
		if (imgXMark != null) {
			imgXMark.gameObject.SetActive (false);
		}
	}
	
	public void ShowUnitCombo(bool isShowTotalDamage)
	{
		// Needs activeUnit set. With zero combo damage nothing changes. With isShowTotalDamage
		// false, only the effect is turned on and the labels are left as they are.
		if (activeUnit.comboDamage > 0) {
			if (isShowTotalDamage) {
				lbComboDamage.color = initLbComboDamageColor;
				lbComboDamage.text = StringUtil.MakeFullString (new string[] {"+", activeUnit.comboDamage.ToString()});
				lbTotalDamage.text = activeUnit.unitDamageForPoker;
			}
			
			if (effectCombo != null) {
				effectCombo.SetActive(true);
			}
			
			isComboEffectOn = true;
		}
	}

	public void ShowUnitDebuff()
	{
		// Acts only for a positive debuff. A positive debuffed combo shows "+N", exactly zero
		// fades the combo label out, and a negative one leaves its text unchanged.
		if (activeUnit.debuff > 0) 
		{
			if (activeUnit.comboDamageWithDebuff > 0) 
			{
				lbComboDamage.color = initLbComboDamageColor;
				lbComboDamage.text = StringUtil.MakeFullString (new string[] {"+", activeUnit.comboDamageWithDebuff.ToString()});
			}
			else if(activeUnit.comboDamageWithDebuff == 0)
			{
				StartCoroutine(FadeOutCombo());
			}

			lbTotalDamage.text = activeUnit.totalDamageWithDebuff.ToString();
			
			if (effectCombo != null) {
				effectCombo.SetActive(false);
			}
			
			isComboEffectOn = false;
		}
	}

	private IEnumerator FadeOutCombo()
	{
		Color hideCombo = initLbComboDamageColor;
		hideCombo.a = 0;
		
		float time = 0f;

		// On the last frame time/fadeOutDuration can pass 1; Color.Lerp clamps t, so the label
		// ends fully transparent.
		while (time < fadeOutDuration) {
			time += Time.deltaTime;
			lbComboDamage.color = Color.Lerp(initLbComboDamageColor, hideCombo, time / fadeOutDuration);
			
			yield return null;
		}
		yield break;

	}

	public void SetMarkAsVictory()
	{
		// If the chosen sprite is null, the mark picked earlier stays in use.
		if (imgVictoryMark != null) {
			imgVictoryDefeatMark = imgVictoryMark;
		}
	}

	public void SetMarkAsDefeat()
	{
		if (imgXMark != null) {
			imgVictoryDefeatMark = imgXMark;
		} 
	}

	public IEnumerator AnimateShowMark()
	{
		if (imgVictoryDefeatMark != null) {
			imgVictoryDefeatMark.gameObject.SetActive(true);
			imgVictoryDefeatMark.alpha = 0;
			do {
				// Alpha rises by deltaTime/markShowDuration each frame; with 0.5 s that is 2 per
				// second, reaching 1 after about half a second, and the assignment after the loop
				// trims any overshoot.
				imgVictoryDefeatMark.alpha += Time.deltaTime * 1 / markShowDuration;
				yield return null;
			} while(imgVictoryDefeatMark.alpha < 1);
			imgVictoryDefeatMark.alpha = 1;
		}
	}
	
	public IEnumerator AnimateHideMark()
	{
		if (imgVictoryDefeatMark != null) {
			// The fade starts from the current alpha without resetting it to 1, and the object
			// stays active at alpha 0.
			imgVictoryDefeatMark.gameObject.SetActive(true);
			do {
				imgVictoryDefeatMark.alpha -= Time.deltaTime * 1 / markHideDuration;
				yield return null;
			} while(imgVictoryDefeatMark.alpha > 0);
			imgVictoryDefeatMark.alpha = 0;
		}
	}

	public void ShowUnitTurnEffect(bool isShow)
	{
		if (effectTurn != null) {
			effectTurn.SetActive(isShow);
		}
	}

	public void SetGrandPanelDepth()
	{
		// NGUI draws higher-depth panels on top, so 58 raises this panel above panels at 55.
		panel.depth = grandPanelDepth;
	}
	
	public void SetNormalPanelDepth()
	{
		panel.depth = normalPanelDepth;
	}
}
