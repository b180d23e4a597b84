/*
 * At start-up, lays out every pad tagged "Basspads" on the "ThumbWidget" object and zeroes
 * panLevel on the first AudioSource found under this object. Each pad's UISprite gets all four
 * anchors targeted at that widget with zero absolute offsets. Its first name character picks a
 * column, and the digits from index 2 pick a vertical slot.
 */
using UnityEngine;


public class BassScript : MonoBehaviour
{
    private GameObject[] thumbs;
    private int octave;
    private int note;
    private float top;
    private float bottom;
    /// <summary>
    /// part is the height of one pad slot as a fraction of the widget, and end is the margin added
    /// at the bottom and top.
    /// </summary>
    private float part = 0.076f;
    private float end = 0.006f;

    void Start()
    {
        thumbs = GameObject.FindGameObjectsWithTag("Basspads");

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


            // This stores the character code, so 48, 49 and 50 below match names starting with
            // '0', '1' and '2'. Any other first character leaves the sprite's left and right
            // relative anchors as they were.
            octave = thumb.name[0];




            if (octave.Equals(48))
            {
                thumb.GetComponent<UISprite>().leftAnchor.relative = 0.02f;
                thumb.GetComponent<UISprite>().rightAnchor.relative = 0.49f;
            }


            if (octave.Equals(49) || octave.Equals(50))
            {
                thumb.GetComponent<UISprite>().leftAnchor.relative = 0.51f;
                thumb.GetComponent<UISprite>().rightAnchor.relative = 0.98f;
            }



            // Only a four-character name reads two digits (indices 2 and 3). Every other length
            // reads the single digit at index 2, and int.Parse throws if that character is not a
            // digit.
            if (thumb.name.Length != 4)
            {
                note = int.Parse(thumb.name[2].ToString());

            }
            else
            {
                note = int.Parse(thumb.name[2].ToString() + thumb.name[3].ToString());
            }




            // For example, note 3 gives top 0.234 and bottom 0.158, and note 1 gives 0.082 and
            // 0.006.
            if (note == 1)
            {
                top = part + end;
                bottom = end;
            }



            else if (note == 0)
            {
                // Note 0 takes the top slot, 0.918 to 0.994, just above note 12 (0.842 to 0.918).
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
