/*
 * A notice popup that offers to fight a given enemy. It is driven by a PlayMaker FSM instead of
 * PopupBase's show and hide. SetEnemyLoginPopupUI stores the enemy id and fills the text, banner
 * and profile image. ShowPopup and HidePopup only send "Show" and "Hide" events to the FSM, and
 * Update also sends "Hide" on every frame the game is not in the UI state. Confirm hands the
 * stored id to UIManager and starts the "Fight" flow before hiding.
 */
using UnityEngine;

public class EnemyLoginPopup : PopupBase
{
    public PlayMakerFSM pmf;
    public GameObject movingParent;

	public UISprite imgBanner;
    public UITexture imgProfile;
    public UILabel lbEnemyDesc;

    private string enemyID;
    private string enemyNickname;

	public float showTime = 0.5f;
    public float watingTime = 5f;
    public float hidingTime = 0.5f;

    public Vector3 showPosition = new Vector3(-406f, -300f, 0f);
    public Vector3 hidePosition = new Vector3(450f, -300f, 0f);

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// The event is sent on every such frame, not once, so the FSM keeps receiving "Hide" until the
    /// state returns to UI.
    /// </summary>
    void Update()
    {
        if (Singleton<GameData>.instance.now_ui_state != GameData.UI_STATE.UI)
        {
            pmf.SendEvent("Hide");
        }
    }

    /// <summary>
    /// Replaces the base spawn handling. It plays the popup sound only if an invoker exists, then
    /// resets the scale to one and the local position to the origin.
    /// </summary>
    public override void OnSpawnPopup()
    {
        if (soundInvoker != null)
        {
            soundInvoker.PlaySoundWithSoundName(popupSoundString);
        }

        myTransform.localScale = Vector3.one;
        myTransform.localPosition = Vector3.zero;
    }

    public override void ShowPopup()
	{
        pmf.SendEvent("Show");
    }

    public override void HidePopup()
    {
        pmf.SendEvent("Hide");
    }

    public override void DespawnPopup()
    {
        base.DespawnPopup();
    }

    public override void OnClickedConfirm()
    {
        base.OnClickedConfirm();

        Debug.LogWarning(enemyID);

        // The id must be set before the flow event fires. It is the value from the last
        // SetEnemyLoginPopupUI call, or null if that was never called.
        AutoSingleton<UIManager>.Instance.SetEnemyID(enemyID);
        AutoSingleton<UIManager>.Instance.SendEventToInitUIFlow("Fight");

        HidePopup();
    }

    public override void OnClickedNo()
    {
        base.OnClickedNo();

        HidePopup();
    }

    public void SetEnemyLoginPopupUI(string enemy, string nickname, string bannerID, string profileURL)
    {
        enemyID = enemy;
        enemyNickname = nickname;

        // The {nickname} placeholder in the locale string is replaced, so "{nickname} is online"
        // with nickname "P1" becomes "P1 is online".
        lbEnemyDesc.text = AutoSingleton<LocalizationManager>.Instance.Locale("error.ENEMY_ONLINE").Replace("{nickname}", enemyNickname);

		// An empty or null banner id leaves the previous banner sprite in place.
		if (!string.IsNullOrEmpty (bannerID))
		{
			imgBanner.spriteName = Singleton<GameData>.instance.GetHouseSealSpriteName2(bannerID);	
		}

        if (!string.IsNullOrEmpty(profileURL))
        {
            imgProfile.enabled = true;
            AutoSingleton<TextureUtil>.Instance.LoadProfileImageRequest(imgProfile, profileURL, "others", true);
        }
        else
        {
            imgProfile.enabled = false;
        }
    }
}
