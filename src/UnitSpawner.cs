/*
 * Holds a public activeUnitSet array; OnAwake only calls the base.
 */
using UnityEngine;

public class UnitSpawner : AutoSingleton<UnitSpawner> {
	public GameObject[] activeUnitSet;

	protected override void OnAwake ()
	{
		base.OnAwake ();
	}
}
