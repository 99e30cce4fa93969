/*
 * Loading-screen label that shows one randomly picked advice string from the localization
 * manager's list each time ChangeAdvice is called.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

    #region Field
    public UILabel lbLoading;
    #endregion

    #region Override Function


    /// <summary>
    /// 시작시 함수
    /// </summary>
    void Start() {

	}
	
    /// <summary>
    /// 반복 갱신 함수
    /// </summary>
	void Update() {

	}
    #endregion

    #region Public Function

    public void ChangeAdvice()
    {
        int size = AutoSingleton<LocalizationManager>.Instance.adviceList.Count;

        // With int arguments the upper bound is exclusive, so the index stays within 0 to size-1.
        int index = Random.Range(0, size);

        string adviceText = AutoSingleton<LocalizationManager>.Instance.adviceList[index];

        lbLoading.text = adviceText;
    }

    #endregion
}
