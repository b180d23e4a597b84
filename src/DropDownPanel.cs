/*
 * Slides a UI panel in from one screen edge by tweening its local position, and can fade in a
 * backdrop that closes the panel when tapped. Start computes the tween target from the widget's
 * size and wires the toggle button and backdrop clicks. OpenPanel and ClosePanel play the same
 * tween forward or in reverse and swap its finish callback, so _isShowing, the button's sprite
 * flip and the onOpened or onClosed lists change only once the motion ends. OpenPanel registers a
 * close action with BackButton, and ClosePanel removes the last registered one.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(TweenPosition))]
[RequireComponent(typeof(UIWidget))]
public class DropDownPanel : MonoBehaviour {
	
	public UIButton ui_openCloseButton;
	public TweenAlpha ui_fade;
	public enum PanelSide {Top,Bottom,Left,Right}
	public PanelSide panelSide;
	
	TweenPosition tween;
	[HideInInspector] // hide List<EventDelegates> so we can access more easily
	public List<EventDelegate> onOpened ,onClosed;
	
	bool _isShowing;
	public bool isShowing
	{
		get{return _isShowing;}
	}
	
	void Start()
	{
		tween = GetComponent<TweenPosition>();
		// The resting position captured here is the closed state; "to" is offset from it by the
		// full height or width, so a Top panel 300 high at y=0 opens to y=-300.
		tween.from=transform.localPosition;
		
		//decide which side to enter from
		switch(panelSide)
		{
			case PanelSide.Top:
				tween.to=transform.localPosition + (Vector3.down*GetComponent<UIWidget>().height);
				break;
			case PanelSide.Bottom:
				tween.to=transform.localPosition + (Vector3.up*GetComponent<UIWidget>().height);
				break;
			case PanelSide.Left:
				tween.to=transform.localPosition + (Vector3.right*GetComponent<UIWidget>().width);
				break;
			case PanelSide.Right:
				tween.to=transform.localPosition + (Vector3.left*GetComponent<UIWidget>().width);
				break;		
		}
		
		if(ui_openCloseButton) // this can be left empty if you rely on code-only
		{
			EventDelegate.Add(
				ui_openCloseButton.onClick,
				delegate() {
				// _isShowing changes only when a tween finishes, so a click during the motion is
				// judged by the state before the move.
				if(_isShowing) // just clicked to close panel
				{ClosePanel();} else {OpenPanel();} // just clicked to open panel

			}
			);		
		}
		
		if(ui_fade)
		{
			// The backdrop collider starts off so it catches taps only while the panel is open;
			// OpenPanel enables it and ClosePanel disables it again.
			ui_fade.GetComponent<BoxCollider>().enabled = false;
			
			UIButton fadeButton = ui_fade.GetComponent<UIButton>();
			// Clearing tweenTarget stops the button from tinting the fade object with its own
			// hover and press colours.
			fadeButton.tweenTarget=null;
			
			EventDelegate.Add(
				fadeButton.onClick,
				delegate() {
					if(_isShowing)
					{ClosePanel();}
			}
			);
		}
	}

	public void OpenPanel()
	{
		if(ui_fade)
			ui_fade.GetComponent<BoxCollider>().enabled = true;
		
		BackButton.AddAction(
			delegate{
			 	ClosePanel();
		 	}
		 	);
		
		// Set replaces rather than adds, so only the callback for the latest direction runs when
		// the tween ends.
		EventDelegate.Set(tween.onFinished,
			delegate{
			_isShowing = true;
			if(ui_openCloseButton)
				ui_openCloseButton.tweenTarget.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Vertically;
			if(EventDelegate.IsValid(onOpened))
				{EventDelegate.Execute(onOpened);}
		}
		);
		tween.PlayForward();
		
		if(ui_fade){ui_fade.PlayForward();}
	}
	
	public void ClosePanel()
	{
		if(ui_fade)
			ui_fade.GetComponent<BoxCollider>().enabled = false;

		
		EventDelegate.Set(tween.onFinished,
			delegate{
			_isShowing = false;
			if(ui_openCloseButton)
				ui_openCloseButton.tweenTarget.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
			if(EventDelegate.IsValid(onClosed))
				{EventDelegate.Execute(onClosed);}
		}
		);
		
		BackButton.RemoveLastAction();
		
		tween.PlayReverse();
		if(ui_fade){ui_fade.PlayReverse();}
	}
}
