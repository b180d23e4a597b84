/*
 * At start-up, lays out every pad tagged "Guitarpads" on the "ThumbWidget" object in three columns
 * and zeroes panLevel on the first AudioSource found under this object. The first name character,
 * '0', '1' or '2', picks the left, middle or right third. The digits from index 2 pick one of 12
 * vertical slots.
 */
using UnityEngine;

public class GuitarScript : MonoBehaviour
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
        thumbs = GameObject.FindGameObjectsWithTag("Guitarpads");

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


            // Holds a character code, so 48, 49 and 50 below are '0', '1' and '2'. Other first
            // characters leave the horizontal anchors unchanged.
            octave = thumb.name[0];




            if (octave.Equals(48))
            {
                thumb.GetComponent<UISprite>().leftAnchor.relative = 0.02f;
                thumb.GetComponent<UISprite>().rightAnchor.relative = 0.34f;
            }


            // Middle third, from 0.34 to 0.66. It shares its edges with the outer columns.
            if (octave.Equals(49))
            {
                thumb.GetComponent<UISprite>().leftAnchor.relative = 0.34f;
                thumb.GetComponent<UISprite>().rightAnchor.relative = 0.66f;
            }

            if (octave.Equals(50))
            {
                thumb.GetComponent<UISprite>().leftAnchor.relative = 0.66f;
                thumb.GetComponent<UISprite>().rightAnchor.relative = 0.98f;
            }



            // Four-character names read two digits, as in "0_12". Other lengths read the single
            // digit at index 2, and int.Parse throws on a non-digit.
            if (thumb.name.Length != 4)
            {
                note = int.Parse(thumb.name[2].ToString());

            }
            else
            {
                note = int.Parse(thumb.name[2].ToString() + thumb.name[3].ToString());
            }




            // Note 1 spans 0.005 to 0.0875.
            if (note == 1)
            {
                top = part + end;
                bottom = end;
            }



            else if (note == 12)
            {
                // Note 12 spans 0.9125 to 0.995.
                top = 1 - end;
                bottom = 1 - part - end;
            }


            else
            {
                // For example, note 7 spans 0.4975 to 0.58.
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
