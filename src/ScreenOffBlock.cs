using UnityEngine;

public class ScreenOffBlock : MonoBehaviour {
    #region Override Function
	// Use this for initialization
	void Start () {
        // Keeps the screen awake for as long as the app runs. Nothing here restores the default.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	#endregion
}
