/*
 * Plays a tapped pad's clip through PadPlayer. If record mode is armed and no first recording
 * exists, the tap also starts the capture: it locks the main controls, starts
 * AudioListenerRecorder, disarms record mode and stores the visible instrument as the first
 * recording.
 */
using UnityEngine;

public class TapScript : MonoBehaviour {

	private GameObject[] Instruments;

	private void OnPress(bool pressed)
	{
		if(pressed)
		{
			if(GameObject.Find ("gvars").GetComponent<GvarsScript>().GetFirstRec() == string.Empty)
				if(GameObject.Find ("gvars").GetComponent<GvarsScript>().isRecord())
				{
					Instruments = GameObject.FindGameObjectsWithTag ("Instruments");
					
					GameObject.Find ("Chooser").GetComponent<BoxCollider> ().enabled = false;
					GameObject.Find ("Back").GetComponent<BoxCollider> ().enabled = false;
					GameObject.Find ("PlayBtn").GetComponent<BoxCollider> ().enabled = false;
					GameObject.Find ("StopBtn").GetComponent<BoxCollider> ().enabled = false;
					
					GameObject.Find ("Camera").GetComponent<AudioListenerRecorder>().StartRecording();
					GameObject.Find ("RecInfo").GetComponent<UILabel>().text = "Recording...";
					
					// Disarming here makes only the first tap start a capture.
					GameObject.Find ("gvars").GetComponent<GvarsScript>().RecordOff();
					
					foreach(GameObject instrument in Instruments)
					{
						// The fully visible instrument becomes the first recording; if several
						// have alpha 1, the last one found wins.
						if(instrument.GetComponent<UISprite>().alpha == 1){
							GameObject.Find ("gvars").GetComponent<GvarsScript>().SetFirstRec(instrument.name);
						}
					}
				}
			
			// Setting the clip and calling Play restarts PadPlayer with the tapped pad's sound.
			GameObject.Find ("PadPlayer").GetComponent<AudioSource>().clip = GetComponent<AudioSource>().clip;
			GameObject.Find ("PadPlayer").GetComponent<AudioSource>().Play ();
		}
	}
}
