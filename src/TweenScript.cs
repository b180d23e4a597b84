/*
 * Declares an OnTween event, a state flag and three sprite names; Start and Update are empty.
 */
using UnityEngine;

public class TweenScript : MonoBehaviour {

	public static event PlayerScript.OnBtnDelegate OnTween;

	private bool state = false;

	private string spriteSlidr = "Slider";
	private string spriteRemng = "Slider_Back1";
	private string spriteElpsd = "Slider_Back2";

	void Start () 
	{
	}

	void Update () 
	{	
	}	
}
