using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the last registered action when the back key (Escape, Android's back) goes down. Each
/// action removes its own entry, as DropDownPanel.ClosePanel does.
/// </summary>
public class BackButton : MonoBehaviour {

	private static List<CustomCode.EmptyEventHandler> actions = new List<CustomCode.EmptyEventHandler>();

	public static void AddAction(CustomCode.EmptyEventHandler action)
	{
		actions.Add(action);
	}
	
	public static void RemoveLastAction()
	{
		if(actions.Count > 0)
		{
			actions.RemoveAt(actions.Count - 1);
		}
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && actions.Count > 0)
		{
			actions[actions.Count - 1]();
		}
	}
}
