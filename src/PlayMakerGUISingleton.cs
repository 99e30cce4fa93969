/*
 * An empty class whose behaviour all comes from its AutoSingleton base.
 */
using UnityEngine;

public class PlayMakerGUISingleton : AutoSingleton<PlayMakerGUISingleton> {

}
