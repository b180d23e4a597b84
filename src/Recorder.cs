using UnityEngine;

/// <summary>
/// Keeps one instrument's take as the clip of the AudioSource beside it.
/// </summary>
public class Recorder : MonoBehaviour {

	public AudioClip clip
	{
		get{return GetComponent<AudioSource>().clip;}
		set{GetComponent<AudioSource>().clip = value;}
	}

	/// <summary>
	/// The take's length in seconds, 0 with no take.
	/// </summary>
	public float GetLength()
	{
		if(clip == null)
		{
			return 0;
		}
		return clip.length;
	}
	
	public void Play()
	{
		GetComponent<AudioSource>().Play ();
	}
	
	public void Stop()
	{
		GetComponent<AudioSource>().Stop ();
	}
	
	public void delete()
	{
		Stop ();
		clip = null;
	}
}
