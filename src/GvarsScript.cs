using UnityEngine;

/// <summary>
/// Shared recording state, on the "gvars" object.
/// </summary>
public class GvarsScript : MonoBehaviour {

	/// <summary>
	/// The instrument whose take the others keep time with; empty until the first take.
	/// </summary>
	private string firstRec = string.Empty;
	
	private bool record = false;
	
	private float duration;

	public string GetFirstRec()
	{
		return firstRec;
	}
	
	public void SetFirstRec(string instrument)
	{
		firstRec = instrument;
	}
	
	public void RecordOn()
	{
		record = true;
	}
	
	public void RecordOff()
	{
		record = false;
	}
	
	public bool isRecord()
	{
		return record;
	}
	
	/// <summary>
	/// The instrument on show, the one whose sprite alpha is 1, as TapScript finds it; empty when none.
	/// </summary>
	public string GetBegin()
	{
		foreach(GameObject instrument in GameObject.FindGameObjectsWithTag ("Instruments"))
		{
			if(instrument.GetComponent<UISprite>().alpha == 1)
			{
				return instrument.name;
			}
		}
		return string.Empty;
	}
	
	public void SetDuration(float length)
	{
		duration = length;
	}
}
