/*
 * Stops the take of every object tagged "Recorder" when clicked, and scales itself up while
 * pressed.
 */
using UnityEngine;

public class StopBtn : MonoBehaviour {
	
	private GameObject[] Recorders;
	private string RecorderName;
	private bool state = false;
	private GameObject Recorder; 
	
	private GameObject camera;

	public static event PlayerScript.OnBtnDelegate OnStopBtn;
	
	private string spriteOn = "Button_Stop";
	
	void Start()
	{
		// Recorders are gathered once at Start, so objects tagged later are not stopped.
		Recorders = GameObject.FindGameObjectsWithTag ("Recorder");
		
		camera = GameObject.Find("Camera");

		Recorder = GameObject.Find ("Recorder");
		
		GetComponent<UISprite> ().spriteName = spriteOn;
	}
	
	void OnEnable()
	{
		PlayBtn.OnPlayBtn += TurnOff;
	}
	
	void OnDisable()
	{
		PlayBtn.OnPlayBtn -= TurnOff;
	}

	public void  OnClick (){
		Stop();
	}
	
	public void Stop()
	{
		foreach(GameObject recorder in Recorders)
		{
			recorder.GetComponent<Recorder>().Stop();
		}
	}
	
	private void  OnPress( bool  pressed   ){
		if (pressed) {
			transform.localScale = new Vector3(1.2f,1.2f,1.2f);
		} else {
			transform.localScale = new Vector3(1f,1f,1f);
		}
	}
	
	private void TurnOff()
	{
		if(state)
		{
			OnClick();
		}
	}
}
