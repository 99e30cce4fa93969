/*
 * Test component: whenever its handler runs, it wipes all saved PlayerPrefs and shows the typed
 * number in KMB form.
 */
using UnityEngine;

/// <summary>
/// kmb=가변변환
/// </summary>
public class KMBTest : MonoBehaviour 
{
    public UIInput input;
    public UILabel result;

    public void OnChangedValue()
    {
        PlayerPrefs.DeleteAll();
        result.text = GameUtil.GetValueKMBStyle(System.Convert.ToInt64(input.value));
    }
}
