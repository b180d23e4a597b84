/*
 * At start-up, lays out every pad tagged "Flutepads" on the "ThumbWidget" object in two columns
 * and zeroes panLevel on the first AudioSource found under this object. A pad whose name starts
 * with '1' goes to the left half and one starting with '0' to the right half. The digits from
 * index 2 pick a slot.
 */
using UnityEngine;



public class FluteScript : MonoBehaviour
{
    private GameObject[] thumbs;
    private int octave;
    private int note;
    private float top;
    private float bottom;
    /// <summary>
    /// Slot height and edge margin as fractions of the widget; 12 slots of 0.0825 fill 0.99.
    /// </summary>
    private float part = 0.0825f;
    private float end = 0.005f;

    void Start()
    {
        thumbs = GameObject.FindGameObjectsWithTag("Flutepads");

        GetComponentInChildren<AudioSource>().panLevel = 0.0f;
        foreach (GameObject thumb in thumbs)
        {

            thumb.GetComponent<UISprite>().leftAnchor.target = GameObject.Find("ThumbWidget").transform;
            thumb.GetComponent<UISprite>().rightAnchor.target = GameObject.Find("ThumbWidget").transform;
            thumb.GetComponent<UISprite>().topAnchor.target = GameObject.Find("ThumbWidget").transform;
            thumb.GetComponent<UISprite>().bottomAnchor.target = GameObject.Find("ThumbWidget").transform;

            thumb.GetComponent<UISprite>().rightAnchor.absolute = 0;
            thumb.GetComponent<UISprite>().leftAnchor.absolute = 0;
            thumb.GetComponent<UISprite>().topAnchor.absolute = 0;
            thumb.GetComponent<UISprite>().bottomAnchor.absolute = 0;


            // Character codes 49 and 48 below are '1' and '0'. Any other first character leaves
            // the horizontal anchors as they were.
            octave = thumb.name[0];




            if (octave.Equals(49))
            {
                thumb.GetComponent<UISprite>().leftAnchor.relative = 0.02f;
                thumb.GetComponent<UISprite>().rightAnchor.relative = 0.49f;
            }


            if (octave.Equals(48))
            {
                thumb.GetComponent<UISprite>().leftAnchor.relative = 0.51f;
                thumb.GetComponent<UISprite>().rightAnchor.relative = 0.98f;
            }



            // Only four-character names read a two-digit note. int.Parse throws if the characters
            // are not digits.
            if (thumb.name.Length != 4)
            {
                note = int.Parse(thumb.name[2].ToString());

            }
            else
            {
                note = int.Parse(thumb.name[2].ToString() + thumb.name[3].ToString());
            }




            // Note 1 spans 0.005 to 0.0875. Note 5 spans 0.335 to 0.4175.
            if (note == 1)
            {
                top = part + end;
                bottom = end;
            }



            else if (note == 12)
            {
                // Note 12 spans 0.9125 to 0.995, the same values the general formula gives.
                top = 1 - end;
                bottom = 1 - part - end;
            }


            else
            {
                top = part * note + end;
                bottom = part * note + end - part;
            }




            thumb.GetComponent<UISprite>().topAnchor.relative = top;
            thumb.GetComponent<UISprite>().bottomAnchor.relative = bottom;
            // Applies the relative values set above.
            thumb.GetComponent<UISprite>().UpdateAnchors();




        }
    }
}
