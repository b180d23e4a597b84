/*
 * Lays out the violin pad sprites inside ThumbWidget from their object names. The first character
 * picks the left or right column and the digits from character 2 onward pick a horizontal band,
 * with zero pixel offsets on every anchor. Note 0 is placed in the top band.
 */
using UnityEngine;

public class  ViolinScript : MonoBehaviour {

	GameObject[] thumbs;
	
	private int octave;
	private int note;
	private float top;
	private float bottom;
	private float part = 0.076f;
	private float end = 0.006f;
	// Use this for initialization
	void Start () {

		thumbs = GameObject.FindGameObjectsWithTag ("Violinpads");
		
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
			
			// Character code 48 ('0') gives the left column; 49 ('1') and 50 ('2') share the right
			// column.
			octave = thumb.name[0];
			
			if (octave.Equals (48)) {
				thumb.GetComponent<UISprite>().leftAnchor.relative = 0.02f;
				thumb.GetComponent<UISprite>().rightAnchor.relative = 0.49f;
			}
			
			if (octave.Equals (49) || octave.Equals (50))
			{
				thumb.GetComponent<UISprite>().leftAnchor.relative = 0.51f;
				thumb.GetComponent<UISprite>().rightAnchor.relative = 0.98f;
			}

			// Character 1 is skipped; a 4-character name carries a two-digit note.
			if (thumb.name.Length != 4) {
				note = int.Parse (thumb.name[2].ToString());
			} else {
				note = int.Parse(thumb.name[2].ToString() + thumb.name[3].ToString());
			}
			
			// Bands are part (0.076) tall and shifted up by end; note 3 spans 0.158 to 0.234, and
			// note 0 takes the top band, 0.918 to 0.994.
			if(note == 1)
			{
				top = part+end;
				bottom = end;
			}
			
			else if(note == 0)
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
			
			// UpdateAnchors applies the new anchors immediately.
			thumb.GetComponent<UISprite> ().UpdateAnchors();
		}
	}
}
