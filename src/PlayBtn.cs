/*
 * Plays every recorded take at once and moves the ProgressBar slider along the longest one. Play
 * finds the longest take, stores its instrument through GvarsScript.SetFirstRec and keeps its
 * length in TrackLength. Update then sets the slider to that recorder's playback time divided by
 * TrackLength. Turning this button on raises OnPlayBtn; a RecordBtn press raises OnRecBtn, which
 * toggles this button off if it is on.
 */
using UnityEngine;

public class PlayBtn : MonoBehaviour {

	public static event PlayerScript.OnBtnDelegate OnPlayBtn;
	
	private bool state = false;
	
	private string spriteOn = "Button_Play";
	
	private float max = 0;
	private float current;
	
	private string Instrument;
	
	GameObject[] Recorders;
	
	private GameObject Slider;
	
	private GameObject gvars;
	
	private float TrackLength;
	private float value;

	void Start()
	{
		gvars = GameObject.Find("gvars");
		
		Recorders = GameObject.FindGameObjectsWithTag("Recorder");
		
		Slider = GameObject.Find("ProgressBar");
		
		GetComponent<UISprite> ().spriteName = spriteOn;
	}
	
	void OnEnable()
	{
		RecordBtn.OnRecBtn += TurnOff;
	}
	
	void OnDisable()
	{
		RecordBtn.OnRecBtn -= TurnOff;
	}

	public void  OnClick()
	{
		// Both states call Play; only turning on raises OnPlayBtn.
		state = !state;
		if (state) 
		{
			OnPlayBtn();
			Play ();
		} 
		else 
		{
			Play ();
		}
	}
	
	public void Play()
	{
		max = 0;
		foreach(GameObject recorder in Recorders)
		{
			current = recorder.GetComponent<Recorder>().GetLength();
			
			// max starts at 0 on each press, so SetFirstRec names the instrument with the longest
			// take as it stands now.
			if(max < current)
			{
				// Recorder objects are named instrument + "Recorder", so cutting the last 8
				// characters leaves the instrument, e.g. "GuitarRecorder" gives "Guitar".
				gvars.GetComponent<GvarsScript>().SetFirstRec(recorder.name.Substring(0,recorder.name.Length-8));
				
				max = current;
			}
		}
		
		TrackLength = max;
		// Timer reads Instrument on the next Update, before Update assigns it.
		Instrument = gvars.GetComponent<GvarsScript>().GetFirstRec();

		foreach(GameObject recorder in Recorders)
		{
			recorder.GetComponent<Recorder>().Play();
		}
		
		GameObject.Find ("ProgressBar").GetComponent<UISlider>().value = 0;
	}

	void Update()
	{
		// With no take length the slider is left alone and Timer never divides by zero.
		if (TrackLength != 0) 
		{
			Slider.GetComponent<UISlider>().value = Timer();
		}
			
		// A slider that has reached the end jumps back to 0.
		if (Slider.GetComponent<UISlider>().value == 1) 
		{
			Slider.GetComponent<UISlider>().value = 0;
		}
		
		if(gvars.GetComponent<GvarsScript>().GetFirstRec() != string.Empty)
		{
			Instrument = gvars.GetComponent<GvarsScript>().GetFirstRec();
		}
	}

	private void TurnOff()
	{
		if(state)
		{
			OnClick ();
		}
	}
	
	public void OffState()
	{
		state = false;
	}

	private void  OnPress( bool  pressed   ){
		if (pressed) {
			transform.localScale = new Vector3(1.2f,1.2f,1.2f);
		} else {
			transform.localScale = new Vector3(1f,1f,1f);
		}
	}
	
	private float Timer()
	{
		// Time over length gives the slider fraction; 3 s into a 12 s take reads 0.25.
		return GameObject.Find (Instrument + "Recorder").GetComponent<Recorder> ().GetComponent<AudioSource>().time * (1/TrackLength);
	}
}
