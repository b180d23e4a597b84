/*
 * At start-up, lays out every pad tagged "Drumpads" on the "ThumbWidget" object in a three-by-five
 * grid and zeroes panLevel on the first AudioSource found under this object. Each pad's name is
 * looked up in three name lists to choose its column. The exact name then picks one of five rows.
 * Each row is about a fifth of the widget height, with small margins at the outer edges.
 */
using UnityEngine;


public class DrumsScript : MonoBehaviour
{
    private GameObject[] thumbs;
    /// <summary>
    /// This field is not cleared between pads. A name found in no list keeps the column of the
    /// previous pad, yet gets no row values, because the row checks below compare exact names.
    /// </summary>
    private string column = string.Empty;
    /// <summary>
    /// The order in each list runs from the top row to the bottom row.
    /// </summary>
    private string[] leftcolumn = { "crash", "hihat1", "hihat2", "hihat3", "snare1" };
    private string[] centercolumn = { "tambourine", "tom1", "tom3", "hihat4", "snare2" };
    private string[] rightcolumn = { "ride", "tom2", "tom4", "snare3", "kick" };

    void Start()
    {
        thumbs = GameObject.FindGameObjectsWithTag("Drumpads");

        GetComponentInChildren<AudioSource>().panLevel = 0.0f;
        foreach (GameObject thumb in thumbs)
        {

            // Each loop stops at its first match. Because no name appears in two lists, at most
            // one of the three loops sets column.
            for (int i = 0; i < leftcolumn.Length; i++)
            {
                if (thumb.name.CompareTo(leftcolumn[i]) == 0)
                {
                    column = "leftcolumn";
                    break;
                }


            }
            for (int k = 0; k < centercolumn.Length; k++)
            {
                if (thumb.name.CompareTo(centercolumn[k]) == 0)
                {
                    column = "centercolumn";
                    break;
                }


            }
            for (int j = 0; j < rightcolumn.Length; j++)
            {
                if (thumb.name.CompareTo(rightcolumn[j]) == 0)
                {
                    column = "rightcolumn";
                    break;
                }


            }



            thumb.GetComponent<UISprite>().leftAnchor.target = GameObject.Find("ThumbWidget").transform;
            thumb.GetComponent<UISprite>().rightAnchor.target = GameObject.Find("ThumbWidget").transform;
            thumb.GetComponent<UISprite>().topAnchor.target = GameObject.Find("ThumbWidget").transform;
            thumb.GetComponent<UISprite>().bottomAnchor.target = GameObject.Find("ThumbWidget").transform;
            // Free with a ratio of 1 lets all four anchors set the size instead of keeping a fixed
            // shape.
            thumb.GetComponent<UISprite>().keepAspectRatio = UIWidget.AspectRatioSource.Free;
            thumb.GetComponent<UISprite>().aspectRatio = 1;


            // The columns split the width into thirds: 0.02–0.34, 0.34–0.66 and 0.66–0.98.
            // Adjacent columns share an edge.
            if (column == "leftcolumn")
            {
                thumb.GetComponent<UISprite>().leftAnchor.relative = 0.02f;
                thumb.GetComponent<UISprite>().rightAnchor.relative = 0.34f;

                if (thumb.name == "crash")
                {
                    // Top row, 0.80 to 0.99. The rows below step down by 0.2, and the last row
                    // ends at 0.01.
                    thumb.GetComponent<UISprite>().topAnchor.relative = 0.99f;
                    thumb.GetComponent<UISprite>().bottomAnchor.relative = 0.80f;
                }
                if (thumb.name == "hihat1")
                {
                    thumb.GetComponent<UISprite>().topAnchor.relative = 0.80f;
                    thumb.GetComponent<UISprite>().bottomAnchor.relative = 0.6f;
                }
                if (thumb.name == "hihat2")
                {
                    thumb.GetComponent<UISprite>().topAnchor.relative = 0.6f;
                    thumb.GetComponent<UISprite>().bottomAnchor.relative = 0.4f;
                }
                if (thumb.name == "hihat3")
                {
                    thumb.GetComponent<UISprite>().topAnchor.relative = 0.4f;
                    thumb.GetComponent<UISprite>().bottomAnchor.relative = 0.2f;
                }
                if (thumb.name == "snare1")
                {
                    thumb.GetComponent<UISprite>().topAnchor.relative = 0.2f;
                    thumb.GetComponent<UISprite>().bottomAnchor.relative = 0.01f;
                }



            }



            // Middle third, from 0.34 to 0.66. Its rows follow the order of centercolumn.
            if (column == "centercolumn")
            {
                thumb.GetComponent<UISprite>().leftAnchor.relative = 0.34f;
                thumb.GetComponent<UISprite>().rightAnchor.relative = 0.66f;

                // The tambourine takes the top row, the same band as crash and ride.
                if (thumb.name == "tambourine")
                {
                    thumb.GetComponent<UISprite>().topAnchor.relative = 0.99f;
                    thumb.GetComponent<UISprite>().bottomAnchor.relative = 0.80f;
                }
                if (thumb.name == "tom1")
                {
                    thumb.GetComponent<UISprite>().topAnchor.relative = 0.80f;
                    thumb.GetComponent<UISprite>().bottomAnchor.relative = 0.6f;
                }
                if (thumb.name == "tom3")
                {
                    thumb.GetComponent<UISprite>().topAnchor.relative = 0.6f;
                    thumb.GetComponent<UISprite>().bottomAnchor.relative = 0.4f;
                }
                if (thumb.name == "hihat4")
                {
                    thumb.GetComponent<UISprite>().topAnchor.relative = 0.4f;
                    thumb.GetComponent<UISprite>().bottomAnchor.relative = 0.2f;
                }
                if (thumb.name == "snare2")
                {
                    thumb.GetComponent<UISprite>().topAnchor.relative = 0.2f;
                    thumb.GetComponent<UISprite>().bottomAnchor.relative = 0.01f;
                }











            }


            // Right third, from 0.66 to 0.98. Its rows follow the order of rightcolumn, with kick
            // at the bottom.
            if (column == "rightcolumn")
            {
                thumb.GetComponent<UISprite>().leftAnchor.relative = 0.66f;
                thumb.GetComponent<UISprite>().rightAnchor.relative = 0.98f;
                if (thumb.name == "ride")
                {
                    thumb.GetComponent<UISprite>().topAnchor.relative = 0.99f;
                    thumb.GetComponent<UISprite>().bottomAnchor.relative = 0.80f;
                }
                if (thumb.name == "tom2")
                {
                    thumb.GetComponent<UISprite>().topAnchor.relative = 0.80f;
                    thumb.GetComponent<UISprite>().bottomAnchor.relative = 0.6f;
                }
                if (thumb.name == "tom4")
                {
                    thumb.GetComponent<UISprite>().topAnchor.relative = 0.6f;
                    thumb.GetComponent<UISprite>().bottomAnchor.relative = 0.4f;
                }
                if (thumb.name == "snare3")
                {
                    thumb.GetComponent<UISprite>().topAnchor.relative = 0.4f;
                    thumb.GetComponent<UISprite>().bottomAnchor.relative = 0.2f;
                }
                if (thumb.name == "kick")
                {
                    thumb.GetComponent<UISprite>().topAnchor.relative = 0.2f;
                    thumb.GetComponent<UISprite>().bottomAnchor.relative = 0.01f;
                }
            }






            // Zero pixel offsets mean each edge sits exactly at its relative position on the
            // widget.
            thumb.GetComponent<UISprite>().rightAnchor.absolute = 0;
            thumb.GetComponent<UISprite>().leftAnchor.absolute = 0;
            thumb.GetComponent<UISprite>().topAnchor.absolute = 0;
            thumb.GetComponent<UISprite>().bottomAnchor.absolute = 0;






        }
    }
}
