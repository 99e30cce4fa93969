/*
 * Fills the winner popup from one or two gambler profiles, showing their portraits and the gold
 * won. The gold is read from the PlayMaker global int "totalBet".
 */
using UnityEngine;

public class WinnerPopup : MonoBehaviour 
{
	public UISprite imgPortrait1;
	public UISprite imgPortrait2;
	public UILabel lbUserName;
	public UILabel lbGold;

	public UISprite thumbPrisoner1;
	public UISprite thumbPrisoner2;
	public UISprite thumbPrisoner3;

	void Start()
	{
	
	}

	void Update()
	{
	
	}

	public void SetWinnerPopup(GamblerProfile gamblerProfile)
	{
		imgPortrait1.spriteName = gamblerProfile.gambler.thumb;
		// Only the single-winner layout sets the user name label.
		lbUserName.text = gamblerProfile.gambler.nickname;
		lbGold.text = PlayMakerGlobals.Instance.Variables.GetFsmInt("totalBet").Value.ToString();
	}

	public void SetWinnersPopup(GamblerProfile gamblerProfile1, GamblerProfile gamblerProfile2)
	{
		imgPortrait1.spriteName = gamblerProfile1.gambler.thumb;
		imgPortrait2.spriteName = gamblerProfile2.gambler.thumb;
		// Two winners split the pot with integer division, e.g. 101 shows 50.
		lbGold.text = (PlayMakerGlobals.Instance.Variables.GetFsmInt("totalBet").Value / 2).ToString();
	}
}
