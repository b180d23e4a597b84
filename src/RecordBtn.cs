/*
 * Toggles a recording session for the instrument GvarsScript.GetBegin returns. Play raises
 * OnRecBtn, arms record mode, deletes that instrument's old take, plays any existing takes and
 * locks the other controls. If takes play it starts AudioListenerRecorder right away; otherwise it
 * asks for a pad tap, and TapScript starts the capture. Stop saves the captured clip into the
 * instrument's recorder, records its length, stops the takes and leaves record mode. A PlayBtn
 * press toggles this button off through TurnOff.
 */
using UnityEngine;

public class RecordBtn : MonoBehaviour {

	private GameObject[] Instruments;
	private GameObject[] Recorders;
	
	private GameObject gvars;
	
	private string InstrumentName;
	
	private bool takesPlaying;
	
	private float max = 0;
	private float current;
	
	private GameObject Slider;
	private GameObject camera;

	private bool state = false;
	
	private float TrackLength;

	public static event PlayerScript.OnBtnDelegate OnRecBtn;
	
	private string spriteOn = "Button_Rec";

	void Start () 
	{
		gvars = GameObject.Find ("gvars");
		camera = GameObject.Find ("Camera");
		Slider = GameObject.Find ("ProgressBar");
		
		Instruments = GameObject.FindGameObjectsWithTag ("Instruments");
		Recorders = GameObject.FindGameObjectsWithTag ("Recorder");
		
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
		state = !state;
		if(state)
			Play();
		else
			Stop ();
	}
	
	public void Play()
	{
		// Raising OnRecBtn makes an active PlayBtn toggle itself off before recording starts.
		OnRecBtn();
		
		gvars.GetComponent<GvarsScript>().RecordOn();
		
		InstrumentName = gvars.GetComponent<GvarsScript>().GetBegin();

		GameObject RecInfo = GameObject.Find ("RecInfo");
		RecInfo.GetComponent<UIWidget>().depth = 4;
		
		// The chosen instrument's old take is deleted before the lengths below are measured.
		GameObject.Find(InstrumentName + "Recorder").GetComponent<Recorder> ().delete ();
		
		GameObject.Find("ProgressBar").GetComponent<UISlider>().value = 0;
		
		// Starting at -1 lets any recorder, even one of length 0, replace it; lengths 0, 4.5 and 2
		// give TrackLength 4.5.
		max = -1;
		
		foreach(GameObject recorder in Recorders)
		{
			current = recorder.GetComponent<Recorder>().GetLength();
			
			if(max < current)
			{
				max = current;
			}
		}
		
		TrackLength = max;
		
		takesPlaying = false;

		foreach(GameObject recorder in Recorders)
		{
			if(recorder.GetComponent<Recorder>().clip != null)
			{
				recorder.GetComponent<Recorder>().Play();
				takesPlaying = true;
			}
		}
		
		if(!takesPlaying)
		{
			// With no take playing the first-recording marker is cleared, so the branch below
			// waits for a pad tap instead of capturing.
			gvars.GetComponent<GvarsScript>().SetFirstRec(string.Empty);

		}
		
		// Locks Chooser, Back, PlayBtn, StopBtn and Clean while recording; Stop unlocks them.
		Enabler (false);
		
		if(gvars.GetComponent<GvarsScript>().GetFirstRec() == string.Empty)
		{
			RecInfo.GetComponent<UILabel>().text = "Tap Any Thumb to Start Recording";
		}
		else
		{
			GetComponent<TweenRotation>().Play ();
			
			TweenEnabler(true);
			
			RecInfo.GetComponent<UILabel>().text = "Recording...";
			
			// Other takes are already playing here, so capture starts together with them.
			GameObject.Find ("Camera").GetComponent<AudioListenerRecorder>().StartRecording();
		}
	}

	public void  Stop (){
		Enabler (true);
		
		TweenEnabler (false);

		InstrumentName = gvars.GetComponent<GvarsScript>().GetBegin();
		
		// StopRecording puts the captured clip on InstrumentName + "Recorder", so GetLength below
		// reads the new take.
		camera.GetComponent<AudioListenerRecorder>().StopRecording(InstrumentName);
		
		gvars.GetComponent<GvarsScript>().SetDuration(GameObject.Find(InstrumentName + "Recorder").GetComponent<Recorder>().GetLength());
		gvars.GetComponent<GvarsScript>().SetFirstRec(InstrumentName);
		
		foreach(GameObject recorder in Recorders)
		{
			if(recorder.GetComponent<Recorder>().clip != null)
			{
				recorder.GetComponent<Recorder>().Stop();
			}
		}
		
		gvars.GetComponent<GvarsScript>().RecordOff();
		
		GameObject RecInfo = GameObject.Find ("RecInfo");
		// Depth -2 puts RecInfo behind the other widgets; Play raised it to 4.
		RecInfo.GetComponent<UIWidget>().depth = -2;
	}
	
	private void Enabler(bool enable)
	{
		GameObject.Find ("Chooser").GetComponent<BoxCollider>().enabled = enable;
		GameObject.Find ("Back").GetComponent<BoxCollider>().enabled = enable;
		GameObject.Find ("PlayBtn").GetComponent<BoxCollider> ().enabled = enable;
		GameObject.Find ("StopBtn").GetComponent<BoxCollider> ().enabled = enable;
		GameObject.Find ("Clean").GetComponent<BoxCollider> ().enabled = enable;
	}
	
	private void TweenEnabler(bool enable)
	{
		GameObject.Find ("RecordBtn").GetComponent<TweenRotation> ().enabled = enable;
	}

	private void  OnPress( bool  pressed   ){
		
		if (pressed) {
			transform.localScale = new Vector3(1.2f,1.2f,1.2f);
		} 
		
		else 
		{
			transform.localScale = new Vector3(1f,1f,1f);
		}
	}
	
	void Update()
	{
		if (TrackLength != 0) 
		{
			Slider.GetComponent<UISlider>().value = Timer();
		}
		
		if (Slider.GetComponent<UISlider>().value == 1) 
		{
			Slider.GetComponent<UISlider>().value = 0;
		}
		
		// Once a first recording exists, the slider follows that instrument's recorder.
		if(gvars.GetComponent<GvarsScript>().GetFirstRec() != string.Empty)
		{
			InstrumentName = gvars.GetComponent<GvarsScript>().GetFirstRec();
		}
	}
	
	private float Timer()
	{
		// Same fraction as PlayBtn: playback time divided by the longest take measured in Play.
		return GameObject.Find (InstrumentName + "Recorder").GetComponent<Recorder> ().GetComponent<AudioSource>().time * (1/TrackLength);
	}
	
	private void TurnOff()
	{
		// OnClick runs only when recording is on, so a PlayBtn press ends the session through Stop
		// and saves the take.
		if(state)
		{
			OnClick();
		}
	}
}
