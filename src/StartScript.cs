/*
 * Lays out an NGUI start screen when the scene starts. Start runs six steps that look up scene
 * objects by name or tag, anchor their sprites and widgets to fractions of GameWidget (ThumbWidget
 * instead goes between Player and Chooser), and finally set most named sprites to alpha 0, leaving
 * MainSprite visible. Every named object must be present and active when Start runs, because each
 * GameObject.Find result is used directly.
 */
using UnityEngine;

public class StartScript : MonoBehaviour {
	
	private GameObject help;
	private GameObject title;
	private GameObject start;
	/// <summary>
	/// Holds every object tagged Instruments, filled by SetInstruments; it is empty if nothing
	/// carries the tag.
	/// </summary>
	private GameObject[] Instruments;
	
	//# Вешаем скрипт на готовый проект со спрайтами.
	//# В Start() и SetWidgets() я расставляю все сприйты как нужно.
	//# В Start() провиряются все объекты с тэгом и делают то что нужно.
	//# Things that we use: UIWidget, UISprite, UISlider;
	private void Start(){
			SetInstruments();
			SetWidgets();
			SetBegin();
			SetTitle();
			SetHelp();
			// Hiding comes after layout, and alpha 0 leaves anchors alone, so hidden widgets keep
			// the positions set above.
			SetAlphas();
	}

	/// <summary>
	/// Stretches each tagged sprite over the whole GameWidget. Relative 0 picks the target's left
	/// or bottom edge, 1 picks its right or top edge, and zero absolute offsets add no pixels. With
	/// no tagged objects the loop does nothing.
	/// </summary>
	private void SetInstruments(){
		Instruments = GameObject.FindGameObjectsWithTag("Instruments");
		foreach (GameObject x in Instruments) {
			x.GetComponent<UISprite>().topAnchor.target = GameObject.Find("GameWidget").transform;
			x.GetComponent<UISprite>().bottomAnchor.target = GameObject.Find("GameWidget").transform;
			x.GetComponent<UISprite>().leftAnchor.target = GameObject.Find("GameWidget").transform;
			x.GetComponent<UISprite>().rightAnchor.target = GameObject.Find("GameWidget").transform;
			
			x.GetComponent<UISprite>().topAnchor.absolute = 0;
			x.GetComponent<UISprite>().bottomAnchor.absolute = 0;
			x.GetComponent<UISprite>().leftAnchor.absolute = 0;
			x.GetComponent<UISprite>().rightAnchor.absolute = 0;
			
			x.GetComponent<UISprite>().topAnchor.relative = 1f;
			x.GetComponent<UISprite>().bottomAnchor.relative = 0f;
			x.GetComponent<UISprite>().leftAnchor.relative = 0f;
			x.GetComponent<UISprite>().rightAnchor.relative = 1f;
		}
	}

	/// <summary>
	/// Puts Start in the band 30% to 70% across and 50% to 65% up GameWidget; on a 1000 by 600 area
	/// that is x 300 to 700 and y 300 to 390.
	/// </summary>
	private void SetBegin(){
		start = GameObject.Find("Start");
		// SetAnchor points all four anchors at GameWidget, and the lines below then set their
		// offsets and fractions.
		start.GetComponent<UISprite>().SetAnchor(GameObject.Find("GameWidget").transform);
		
		start.GetComponent<UISprite>().topAnchor.absolute = 0;
		start.GetComponent<UISprite>().bottomAnchor.absolute = 0;
		start.GetComponent<UISprite>().leftAnchor.absolute = 0;
		start.GetComponent<UISprite>().rightAnchor.absolute = 0;
		
		start.GetComponent<UISprite>().topAnchor.relative = 0.65f;
		start.GetComponent<UISprite>().bottomAnchor.relative = 0.5f;
		start.GetComponent<UISprite>().leftAnchor.relative = 0.3f;
		start.GetComponent<UISprite>().rightAnchor.relative = 0.7f;
	}

	private void SetHelp(){
		help = GameObject.Find("Help");
		help.GetComponent<UISprite>().SetAnchor(GameObject.Find("GameWidget").transform);
		// Width follows height at 1:1, so the help icon stays square.
		help.GetComponent<UISprite> ().keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
		help.GetComponent<UISprite> ().aspectRatio  = 1.0f;
		
		help.GetComponent<UISprite>().topAnchor.absolute = 0;
		help.GetComponent<UISprite>().bottomAnchor.absolute = 0;
		help.GetComponent<UISprite>().leftAnchor.absolute = 0;
		help.GetComponent<UISprite>().rightAnchor.absolute = 0;
		
		help.GetComponent<UISprite>().topAnchor.relative = 0.24f;
		help.GetComponent<UISprite>().bottomAnchor.relative = 0.1f;
		// Left relative 0.73 with right 1 puts the icon in the right 27% of the area, with height
		// from 10% to 24%.
		help.GetComponent<UISprite>().leftAnchor.relative = 0.73f;
		help.GetComponent<UISprite>().rightAnchor.relative = 1f;
	}

	/// <summary>
	/// Places Title across the top quarter of GameWidget, inset 10% on each side: on a 1000 by 600
	/// area that is x 100 to 900 and y 450 to 600.
	/// </summary>
	private void SetTitle(){
		title = GameObject.Find("Title");
		title.GetComponent<UISprite>().SetAnchor(GameObject.Find("GameWidget").transform);
		
		title.GetComponent<UISprite>().topAnchor.absolute = 0;
		title.GetComponent<UISprite>().bottomAnchor.absolute = 0;
		title.GetComponent<UISprite>().leftAnchor.absolute = 0;
		title.GetComponent<UISprite>().rightAnchor.absolute = 0;
		
		title.GetComponent<UISprite>().topAnchor.relative = 1.0f;
		title.GetComponent<UISprite>().bottomAnchor.relative = 0.75f;
		title.GetComponent<UISprite>().leftAnchor.relative = 0.1f;
		title.GetComponent<UISprite>().rightAnchor.relative = 0.9f;
	}

	/// <summary>
	/// Resets the progress slider to 0 and makes each listed element transparent except MainSprite,
	/// which is set to alpha 1. Player is read as a UIWidget and the rest as UISprite, so each
	/// object must carry that component.
	/// </summary>
	private void SetAlphas(){
		GameObject.Find("ProgressBar").GetComponent<UISlider>().value = 0;
		GameObject.Find("Bass").GetComponent<UISprite>().alpha = 0;
		GameObject.Find("Violin").GetComponent<UISprite>().alpha = 0;
		GameObject.Find("Guitar").GetComponent<UISprite>().alpha = 0;
		GameObject.Find("Drums").GetComponent<UISprite>().alpha = 0;
		GameObject.Find("Piano").GetComponent<UISprite>().alpha = 0;
		GameObject.Find("Flute").GetComponent<UISprite>().alpha = 0;
		GameObject.Find("Begin").GetComponent<UISprite>().alpha = 0;
		GameObject.Find("Shadow").GetComponent<UISprite>().alpha = 0;
		GameObject.Find("Chooser").GetComponent<UISprite>().alpha = 0;
		GameObject.Find("Back").GetComponent<UISprite>().alpha = 0;
		GameObject.Find("Confirm").GetComponent<UISprite>().alpha = 0;
		GameObject.Find("Clean").GetComponent<UISprite>().alpha = 0;
		GameObject.Find("Tutorial").GetComponent<UISprite>().alpha = 0;
		GameObject.Find("Player").GetComponent<UIWidget>().alpha = 0;
		GameObject.Find("MainSprite").GetComponent<UISprite>().alpha = 1;
		
	}

	/// <summary>
	/// Fits ThumbWidget into the gap between Player and Chooser. Its top takes Player's bottom edge
	/// (relative 0), its bottom takes Chooser's top edge (relative 1), and its left and right span
	/// GameWidget's full width.
	/// </summary>
	private void SetWidgets(){
		GameObject.Find("ThumbWidget").GetComponent<UIWidget>().topAnchor.target = GameObject.Find("Player").transform;
		GameObject.Find("ThumbWidget").GetComponent<UIWidget>().bottomAnchor.target = GameObject.Find("Chooser").transform;
		GameObject.Find("ThumbWidget").GetComponent<UIWidget>().leftAnchor.target = GameObject.Find("GameWidget").transform;
		GameObject.Find("ThumbWidget").GetComponent<UIWidget>().rightAnchor.target = GameObject.Find("GameWidget").transform;
		
		GameObject.Find("ThumbWidget").GetComponent<UIWidget>().topAnchor.absolute = 0;
		GameObject.Find("ThumbWidget").GetComponent<UIWidget>().bottomAnchor.absolute = 0;
		GameObject.Find("ThumbWidget").GetComponent<UIWidget>().leftAnchor.absolute = 0;
		GameObject.Find("ThumbWidget").GetComponent<UIWidget>().rightAnchor.absolute = 0;
		
		GameObject.Find("ThumbWidget").GetComponent<UIWidget>().topAnchor.relative = 0.0f;
		GameObject.Find("ThumbWidget").GetComponent<UIWidget>().bottomAnchor.relative = 1.0f;
		GameObject.Find("ThumbWidget").GetComponent<UIWidget>().leftAnchor.relative = 0.0f;
		GameObject.Find("ThumbWidget").GetComponent<UIWidget>().rightAnchor.relative = 1.0f;
	}
	
}
