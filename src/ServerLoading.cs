using UnityEngine;

/// <summary>
/// 서버 로딩, Mask 등을 제어한다.
/// </summary>
public class ServerLoading : AutoSingleton<ServerLoading> {

    #region Enum
    #endregion

    #region Field

    /// <summary>
    /// 한참 조작하다가 서버 로딩함수가 호출 되었을때, 
    /// 유저의 손길을 막기위한 Mask입니다.
    /// </summary>
    public PlayMakerFSM pmf;

    public Collider inputBlock;
    #endregion

    #region Override Function
    /// <summary>
    /// Turns the collider off on wake so input is not blocked until EnableInputBlock is called.
    /// </summary>
    protected override void OnAwake() {
        base.OnAwake();

        DisableInputBlock();
    }

    protected override void OnStart() {
        base.OnStart();
    }

    #endregion

    #region Public Function
    /// <summary>
    /// 회전하는 로딩 보여주기
    /// </summary>
    public void ShowServerLoading() {
        // The event name must match an event defined in the PlayMaker FSM, or nothing happens.
        pmf.SendEvent("ShowServerLoading");
    }
    /// <summary>
    /// 로딩하는 뭐 그런 그림보여주기
    /// </summary>
    public void ShowServerLoadingWithoutBlocker() {
        pmf.SendEvent(Constants.Events.SHOW_SERVER_LOADING_WITHOUT_BLOCKER);
    }

    /// <summary>
    /// 로딩 그림 없애기
    /// </summary>
    public void HideServerLoading()
    {
        pmf.SendEvent(Constants.Events.HIDE_SERVER_LOADING);
    }

    /// <summary>
    /// A missing collider only logs a warning, so callers never get an exception from this.
    /// </summary>
    public void EnableInputBlock() {
        if (inputBlock != null) {
            inputBlock.enabled = true;
        } else {
            Debug.LogWarning("inputBlock is null.");
        }
    }

    public void DisableInputBlock() {
        if (inputBlock != null) {
            inputBlock.enabled = false;
        } else {
            Debug.LogWarning("inputBlock is null.");
        }
    }
    #endregion
}
