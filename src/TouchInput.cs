/*
 * Handles single-finger touches. A ray from this camera picks the touched object on the input mask
 * layers, and that object gets press and release messages by name, plus a specific release message
 * when it is tagged StartButton or PauseButton. The pressed object is kept in recipient until the
 * touch ends or is cancelled, and the release goes to it even if the finger has moved.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof (BoxCollider))]
public class TouchInput : MonoBehaviour {

	public LayerMask tochInputMask;

	RaycastHit hit;
	GameObject recipient;
	List<GameObject> touchList = new List<GameObject>(); 

	void Start () {
		Input.multiTouchEnabled=false;
	}

	void Update () {
		if (Input.touchCount == 1){
			Touch touch = Input.GetTouch (0);
			Ray touchRay= camera.ScreenPointToRay(touch.position);
			// Objects outside tochInputMask are ignored by the raycast, so only those layers can
			// be pressed.
			if (Physics.Raycast(touchRay, out hit, Mathf.Infinity, tochInputMask)){
				if(touch.phase == TouchPhase.Began){
					recipient = hit.transform.gameObject;
					touchList.Add(recipient);
				
					recipient.SendMessage("OnTouchDown", hit.point, SendMessageOptions.DontRequireReceiver);
					recipient.SendMessage("OnTouchStartButtonDown", hit.point, SendMessageOptions.DontRequireReceiver);
				}
				if(touch.phase == TouchPhase.Ended && recipient != null){
					recipient.SendMessage ("OnTouchUp", hit.point, SendMessageOptions.DontRequireReceiver);
					if (recipient.tag=="StartButton"){
						recipient.SendMessage ("OnTouchStartButtonUp", hit.point, SendMessageOptions.DontRequireReceiver);
					}
					if (recipient.tag=="PauseButton"){
						recipient.SendMessage ("OnTouchPauseButtonUp", hit.point, SendMessageOptions.DontRequireReceiver);
					}
						recipient	= null;
				}
				if(touch.phase == TouchPhase.Canceled && recipient != null){
					recipient.SendMessage ("OnTouchUp", hit.point, SendMessageOptions.DontRequireReceiver);
					recipient	= null;
				}
			}
			// A touch lifted or cancelled off every button is released as a cancelled one is.
			else if((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) && recipient != null){
				recipient.SendMessage ("OnTouchUp", hit.point, SendMessageOptions.DontRequireReceiver);
				recipient	= null;
			}
		}
	}
}
