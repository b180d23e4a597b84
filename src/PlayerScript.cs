/*
 * Builds the player bar at Start: it anchors the ProgressBar slider inside Player, anchors Thumb
 * to the slider, creates three buttons from Prefab and anchors this widget inside GameWidget.
 * Every anchor gets zero pixel offsets, so the layout scales with its target. It also declares the
 * delegate type that the button scripts use for their static events.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {

	/// <summary>
	/// Delegate type of the static OnPlayBtn, OnRecBtn, OnStopBtn and OnTween events.
	/// </summary>
	public delegate void OnBtnDelegate();

	public GameObject Prefab;
	
	GameObject temp;

	void Start () 
	{
		GameObject Slider = GameObject.Find ("ProgressBar");
		
		GameObject.Find("ProgressBar").GetComponent<UISlider>().value = 0;
		
		// SetAnchor points all four sides at Player; the relatives then put the bar across the
		// middle 60% of the width, between 5% and 10% of the height.
		Slider.GetComponent<UIWidget> ().SetAnchor (GameObject.Find("Player").transform);
		Slider.GetComponent<UIWidget> ().topAnchor.relative = 0.1f;
		Slider.GetComponent<UIWidget> ().bottomAnchor.relative = 0.05f;
		Slider.GetComponent<UIWidget> ().leftAnchor.relative = 0.2f;
		Slider.GetComponent<UIWidget> ().rightAnchor.relative = 0.8f;
		Slider.GetComponent<UIWidget> ().topAnchor.absolute = 0;
		Slider.GetComponent<UIWidget> ().bottomAnchor.absolute = 0;
		Slider.GetComponent<UIWidget> ().leftAnchor.absolute = 0;
		Slider.GetComponent<UIWidget> ().rightAnchor.absolute = 0;
		
		// Both horizontal relatives are 0, so the thumb's sides sit on the slider's left edge,
		// while vertically it spans 0.4 to 0.6 of the slider.
		GameObject.Find("Thumb").GetComponent<UISprite>().SetAnchor(GameObject.Find("ProgressBar").transform);
		GameObject.Find("Thumb").GetComponent<UISprite>().topAnchor.absolute = 0;
		GameObject.Find("Thumb").GetComponent<UISprite>().bottomAnchor.absolute = 0;
		GameObject.Find("Thumb").GetComponent<UISprite>().leftAnchor.absolute = 0;
		GameObject.Find("Thumb").GetComponent<UISprite>().rightAnchor.absolute = 0;
		GameObject.Find("Thumb").GetComponent<UISprite>().topAnchor.relative = 0.6f;
		GameObject.Find("Thumb").GetComponent<UISprite>().bottomAnchor.relative = 0.4f;
		GameObject.Find("Thumb").GetComponent<UISprite>().leftAnchor.relative = 0;
		GameObject.Find("Thumb").GetComponent<UISprite>().rightAnchor.relative = 0;

		CreateIcons();		
		
		// The player takes the top fifth of GameWidget, from 20% to 84% of its width.
		GetComponent<UIWidget> ().SetAnchor (GameObject.Find("GameWidget").transform);
		GetComponent<UIWidget> ().topAnchor.relative = 1f;
		GetComponent<UIWidget> ().bottomAnchor.relative = 0.8f;
		GetComponent<UIWidget> ().leftAnchor.relative = 0.2f;
		GetComponent<UIWidget> ().rightAnchor.relative = 0.84f;
		GetComponent<UIWidget> ().topAnchor.absolute = 0;
		GetComponent<UIWidget> ().bottomAnchor.absolute = 0;
		GetComponent<UIWidget> ().leftAnchor.absolute = 0;
		GetComponent<UIWidget> ().rightAnchor.absolute = 0;
	}
		
	private void CreateIcons()
	{
		// The index picks the button: 0 record, 1 play, 2 stop.
		for(int i = 0; i < 3; i++)
		{
			temp = Instantiate(Prefab) as GameObject;
			temp.transform.parent = transform;
			temp.transform.localScale = new Vector3(1,1,1);
			// Depth 2 draws the icons above widgets of lower depth.
			temp.GetComponent<UISprite>().depth = 2;
			
			if(i == 1)
			{
				temp.AddComponent<PlayBtn>();
				// These names matter: RecordBtn and TapScript find "PlayBtn", "StopBtn" and
				// "RecordBtn" with GameObject.Find.
				temp.name = "PlayBtn";
				
				temp.GetComponent<UIWidget>().SetAnchor(GameObject.Find("Player").transform);
				temp.GetComponent<UIWidget>().topAnchor.relative = 0.9f;
				temp.GetComponent<UIWidget>().bottomAnchor.relative = 0.25f;
				// Only top and bottom are set here; with BasedOnHeight the width follows the 65%
				// of Player height.
				temp.GetComponent<UIWidget>().keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
			}
			
			if(i == 0)
			{
				temp.AddComponent<RecordBtn>();

				// A looping 0 to 360 turn on z, left disabled until RecordBtn.Play enables it
				// while recording.
				temp.AddComponent<TweenRotation>();
				
				temp.GetComponent<TweenRotation>().style = UITweener.Style.Loop;
				temp.GetComponent<TweenRotation>().enabled = false;
				
				temp.GetComponent<TweenRotation>().to = new Vector3(0,0,360);
			
				temp.name = "RecordBtn";
				
				temp.GetComponent<UIWidget>().SetAnchor(GameObject.Find("Player").transform);
				temp.GetComponent<UIWidget>().topAnchor.relative = 0.825f;
				temp.GetComponent<UIWidget>().bottomAnchor.relative = 0.375f;
				// Record sits at 72% to 92% of the width and stop at 8% to 28%, both 45% of the
				// height.
				temp.GetComponent<UIWidget>().leftAnchor.relative = 0.72f;
				temp.GetComponent<UIWidget>().rightAnchor.relative = 0.92f;
				temp.GetComponent<UIWidget>().keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
			}
			
			if(i == 2)
			{
				temp.AddComponent<StopBtn>();
				
				temp.name = "StopBtn";
				
				temp.GetComponent<UIWidget>().SetAnchor(GameObject.Find("Player").transform);
				temp.GetComponent<UIWidget>().topAnchor.relative = 0.825f;
				temp.GetComponent<UIWidget>().bottomAnchor.relative = 0.375f;
				temp.GetComponent<UIWidget>().leftAnchor.relative = 0.08f;
				temp.GetComponent<UIWidget>().rightAnchor.relative = 0.28f;
				temp.GetComponent<UIWidget>().keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
				
			}
		}
	}
}
