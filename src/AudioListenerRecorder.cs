using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Captures what the listener hears into a clip and stores it in an instrument's Recorder.
/// </summary>
public class AudioListenerRecorder : MonoBehaviour
{
	private bool  recOutput;
	private AudioClip  record;

	private int bufferSize;
	private int numBuffers;
	private int outputRate = 44100;
	
	private GameObject[] Instruments;
	
	private GameObject[] Recorders;
	
	public GameObject Drums;
	public GameObject Guitar;
	public GameObject Piano;
	public GameObject Flute;
	public GameObject Contrabass;
	public GameObject Violin;
	
	List<float> buffer;
	
	void Awake ()
	{
		// Set in Awake so the rate is in place before any clip is created at outputRate.
		AudioSettings.outputSampleRate = outputRate;
	}

	void  Start (){
		AudioSettings.GetDSPBufferSize(out bufferSize, out numBuffers);
	}
	
	public void StartRecording()
	{
		
		Instruments = GameObject.FindGameObjectsWithTag("Instruments");
		
		foreach(GameObject instrument in Instruments)
		{
			// Replays stored takes of the hidden instruments, whose alpha is 0, so they play along
			// with the new take.
			if(instrument.GetComponent<UISprite>().alpha == 0 && GameObject.Find (instrument.name + "Recorder").GetComponent<Recorder>().GetLength() != 0)
			{
				GameObject.Find(instrument.name + "Recorder").GetComponent<AudioSource>().Play();
			}
		}
		
		// A new buffer is made for each take, so a new take never includes samples from the one
		// before.
		buffer = new List<float> ();
		recOutput = true;
	}

	public void StopRecording (string Instrument){
		
		if (recOutput) {		
			
			recOutput = false;
			
			if(GameObject.Find("gvars").GetComponent<GvarsScript>().GetFirstRec() == string.Empty)
			{
				GameObject.Find("gvars").GetComponent<GvarsScript>().SetFirstRec(Instrument);
			}
			
			// The clip is created with 2 channels and takes the interleaved samples as they
			// arrive; its length counts samples per channel, half of buffer.Count. The lock waits
			// for a block the audio thread is still adding, so the list keeps its size while copied.
			lock (buffer) {
				record = AudioClip.Create("recorded",buffer.Count / 2,2,outputRate, false,false);
				float[] samples = new float[buffer.Count];
				for(int i=0; i<buffer.Count; i++)
				{
					samples[i] = buffer[i];
				}
				record.SetData(samples, 0);
			}

			SaveRecord(GameObject.Find(Instrument + "Recorder"));
	
		}
	}
	
	void SaveRecord (GameObject InstrumentRecorder)
	{
		InstrumentRecorder.GetComponent<Recorder>().clip = record;
		
	}


	/// <summary>
	/// Runs on the audio thread and adds every interleaved sample while recOutput is true.
	/// </summary>
	void OnAudioFilterRead (float[] data, int channels)
	{
		if (recOutput) {
			lock (buffer) {
				foreach(float value in data) {
					buffer.Add(value);
				}
			}
		}
	
	}
}
