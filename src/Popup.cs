/*
 * A base MonoBehaviour with a title label and empty virtual hooks for subclasses to override.
 */
using UnityEngine;

public class Popup : MonoBehaviour
{
  public UILabel title;

  protected virtual void Start()
  {
  }

  protected virtual void Update()
  {
  }

  protected virtual void OnOk()
  {
  }

  protected virtual void OnCancel()
  {
  }
}
