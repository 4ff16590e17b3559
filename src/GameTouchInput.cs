/*
 * Handles single-finger touches during play. A ray from this camera picks the touched object on
 * the input mask layers, and that object gets press and release messages by name, plus a
 * button-specific release message when its tag matches. A touch that starts on nothing in the mask
 * instead tells both hand objects to play their closing animation. The pressed object is held in
 * recipient from Began until Ended or Canceled.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof (BoxCollider))]
public class GameTouchInput : MonoBehaviour {

	public LayerMask tochInputMask;
	
	RaycastHit hit;
	GameObject recipient;
	List<GameObject> touchList = new List<GameObject>(); 
	public GameObject frontHandController;
	public GameObject backHandController;

	void Start () {
		// With multitouch off, Input reports one touch at a time, so the single-touch branch below
		// sees every touch.
		Input.multiTouchEnabled=false;
	}
	
	void Update () {
		if (Input.touchCount == 1){
			Touch touch = Input.GetTouch (0);
			Ray touchRay= camera.ScreenPointToRay(touch.position);
			if (Physics.Raycast(touchRay, out hit, Mathf.Infinity, tochInputMask)){
				if(touch.phase == TouchPhase.Began){
					recipient = hit.transform.gameObject;
					touchList.Add(recipient);
					
					recipient.SendMessage("OnTouchDown", hit.point, SendMessageOptions.DontRequireReceiver);
					recipient.SendMessage("OnTouchStartButtonDown", hit.point, SendMessageOptions.DontRequireReceiver);
				}
				// The release goes to the object pressed at Began, even if the finger now lies
				// over another object in the mask.
				if(touch.phase == TouchPhase.Ended && recipient != null){
					recipient.SendMessage ("OnTouchUp", hit.point, SendMessageOptions.DontRequireReceiver);
					if (recipient.tag=="PauseButton"){
						recipient.SendMessage ("OnTouchPauseButtonUp", hit.point, SendMessageOptions.DontRequireReceiver);
					}
					if (recipient.tag=="GoRepButton"){
						recipient.SendMessage ("OnTouchGoRepButtonUp", hit.point, SendMessageOptions.DontRequireReceiver);
					}
					if (recipient.tag=="BackButton"){
						recipient.SendMessage ("OnTouchBackButtonUp", hit.point, SendMessageOptions.DontRequireReceiver);
					}
					// Clearing recipient keeps a later release from reaching the same object
					// again.
					recipient	= null;
				}
				if(touch.phase == TouchPhase.Canceled && recipient != null){
					recipient.SendMessage ("OnTouchUp", hit.point, SendMessageOptions.DontRequireReceiver);
					recipient	= null;
				}
			}
			else {
				if(touch.phase == TouchPhase.Began){
					frontHandController.SendMessage("closeHandAnimation",frontHandController, SendMessageOptions.DontRequireReceiver);
					backHandController.SendMessage("closeHandAnimation",backHandController, SendMessageOptions.DontRequireReceiver);
				}
				// A touch lifted or cancelled off every button is released as a cancelled one is.
				if((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) && recipient != null){
					recipient.SendMessage ("OnTouchUp", hit.point, SendMessageOptions.DontRequireReceiver);
					recipient	= null;
				}
			}
		}
	}
}
