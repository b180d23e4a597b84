/*
 * Lays out the piano pad sprites inside ThumbWidget from their object names. The first character
 * of a name picks one of three columns and the digits from character 2 onward pick a horizontal
 * band. All four anchors get zero pixel offsets, so placement depends only on the relative values
 * set here.
 */
using UnityEngine;

public class  PianoScript : MonoBehaviour {

	GameObject[] thumbs;
	
	private int octave;
	private int note;
	private float top;
	private float bottom;
	private float part = 0.0825f;
	private float end = 0.005f;

	// Use this for initialization
	void Start () {

		thumbs = GameObject.FindGameObjectsWithTag ("Pianopads");
		
		GetComponentInChildren<AudioSource> ().panLevel = 0;

		foreach (GameObject thumb in thumbs) {
			
			thumb.GetComponent<UISprite> ().leftAnchor.target = GameObject.Find ("ThumbWidget").transform;
			thumb.GetComponent<UISprite> ().rightAnchor.target = GameObject.Find ("ThumbWidget").transform;
			thumb.GetComponent<UISprite> ().topAnchor.target = GameObject.Find ("ThumbWidget").transform;
			thumb.GetComponent<UISprite> ().bottomAnchor.target = GameObject.Find ("ThumbWidget").transform;
			thumb.GetComponent<UISprite> ().rightAnchor.absolute = 0;
			thumb.GetComponent<UISprite> ().leftAnchor.absolute = 0;
			thumb.GetComponent<UISprite> ().topAnchor.absolute = 0;
			thumb.GetComponent<UISprite> ().bottomAnchor.absolute = 0;

			
			// octave holds the character code of the name's first character: 49, 50 and 51 are
			// '1', '2' and '3', each taking about a third of the width.
			octave = thumb.name[0];
			
			if (octave.Equals (49)) {
				thumb.GetComponent<UISprite>().leftAnchor.relative = 0.02f;
				thumb.GetComponent<UISprite>().rightAnchor.relative = 0.34f;
			}
			
			if (octave.Equals (50))
			{
				thumb.GetComponent<UISprite>().leftAnchor.relative = 0.34f;
				thumb.GetComponent<UISprite>().rightAnchor.relative = 0.66f;
			}
			
			if (octave.Equals (51))
			{
				thumb.GetComponent<UISprite>().leftAnchor.relative = 0.66f;
				thumb.GetComponent<UISprite>().rightAnchor.relative = 0.98f;
			}

			// Character 1 is skipped; a 3-character name has a one-digit note and a 4-character
			// name such as "1_12" gives 12.
			if (thumb.name.Length != 4) {
				note = int.Parse (thumb.name[2].ToString());
			} else {
				note = int.Parse(thumb.name[2].ToString() + thumb.name[3].ToString());
			}
			
			// Each band is part (0.0825) tall and shifted up by end; note 5 spans 0.335 to 0.4175,
			// and note 12 ends at 0.995.
			if(note == 1)
			{
				top = part+end;
				bottom = end;
			}
			
			else if(note == 12)
			{
				top = 1-end;
				bottom = 1-part-end;
			}
			
			else
			{
				top = part*note+end;
				bottom = part*note+end-part;
			}
			
			thumb.GetComponent<UISprite> ().topAnchor.relative = top;
			thumb.GetComponent<UISprite> ().bottomAnchor.relative = bottom;
			
			// UpdateAnchors applies the new targets and relatives at once instead of on a later
			// frame.
			thumb.GetComponent<UISprite> ().UpdateAnchors();
		}
	}
}
