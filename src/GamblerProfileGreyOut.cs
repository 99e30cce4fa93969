/*
 * Saves the colour of every child UIWidget once in Awake, then tints them all one half-transparent
 * grey or restores the saved colours by shared index, so widgets added after Awake are left
 * untouched.
 */
using UnityEngine;

public class GamblerProfileGreyOut : MonoBehaviour
{
	readonly Color greyColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	Color[] widgetsColor;
	UIWidget[] widgets;
	
	void Awake()
	{
		widgets = GetComponentsInChildren<UIWidget>();
		
		widgetsColor = new Color[widgets.Length];
		for(int i =0; i < widgets.Length; ++i)
		{
			widgetsColor[i] = widgets[i].color;
		}
	}
	
	public void ResetGame()
	{
		if(widgetsColor == null || widgets == null)
		{
			return;
		}
		
		MakeClear();
	}
	
	public void MakeClear()
	{
		if(widgets == null)
		{
			return;
		}
		
		// Relies on widgetsColor matching widgets index for index, as Awake builds it.
		for(int i =0; i < widgets.Length; ++i)
		{
			widgets[i].color = widgetsColor[i];
		}
		
	}
	
	public void MakeGreyOut()
	{
		if(widgets == null)
		{	
			return;
		}
		
		for(int i =0; i < widgets.Length; ++i)
		{
			widgets[i].color = greyColor;
		}	
		
	}
}
