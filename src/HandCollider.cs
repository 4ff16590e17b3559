/*
 * Decides whether a pencil passing through this hand's trigger is caught, judged by which sprite
 * the hand shows. A pencil that enters while the catch frame is up is a miss and is knocked aside.
 * One still inside when the catch frame appears is stopped and scores, and it is thrown off once
 * the hand reopens. On exit the pencil is told whether the run ends, and the per-pass flags are
 * cleared.
 */
using UnityEngine;

public class HandCollider : MonoBehaviour {

    public ActiveGameController activeGameController;
    private GameObject penGameObj;
    private bool isOpen;
    private bool isAlreadyMiss;
    private bool isCatched;
    private bool isWin;
    private bool canAddScore;
    private float pencilSpeed;

	void Start () {
		isOpen = true;
		canAddScore = true;
	}

	private bool isCatchFrame(){
		// The hand counts as closed only while its sprite is named "hand_3"; any other frame, or
		// no sprite, counts as open.
		return GetComponent<SpriteRenderer> ().sprite != null && GetComponent<SpriteRenderer> ().sprite.name == "hand_3";
	}

	private bool isHandOpen(){
		if (isCatchFrame ()) {
			isOpen = false;
		} else {
			isOpen = true;
		}
		return isOpen;
	}

	void Update () {	
	}
	
	void OnTriggerEnter(Collider other){
		if (other.tag == "Pencil") {
			penGameObj=other.gameObject;
			pencilSpeed=penGameObj.rigidbody.velocity.magnitude;
			if (!isHandOpen()){
				Debug.Log("Too early - Fail!");
				isAlreadyMiss=true;
				other.renderer.sortingLayerName="MissPancil";
				penGameObj.rigidbody.velocity = new Vector3 (-50, 0 ,-pencilSpeed);
				penGameObj.SendMessage ("allowToRotate", SendMessageOptions.DontRequireReceiver); 
			}
		}
	}
	
	void OnTriggerStay(Collider other){
		if (other.tag == "Pencil") {
			if(!isHandOpen() && !isAlreadyMiss){
				isCatched=true;
				isWin=true;
				penGameObj.rigidbody.velocity = new Vector3 (0, 0 , 0);
				addScoreHandle();
			} 
			if(isHandOpen() && isCatched){
				penGameObj.rigidbody.velocity = new Vector3 (-50, 0 ,-pencilSpeed);
				penGameObj.SendMessage ("allowToRotate" ,penGameObj, SendMessageOptions.DontRequireReceiver); 
				isCatched=false;
			}			
		}
	}

	private void addScoreHandle(){
		// canAddScore limits each catch to one point, because OnTriggerStay calls this on every
		// physics step while the pencil is held.
		if (isWin && canAddScore) {
			canAddScore = false;
			activeGameController.AddScore(1);
		}
	}

	void OnTriggerExit (Collider other){
		if(!isWin){
			penGameObj.SendMessage ("callForGameOver",penGameObj, SendMessageOptions.DontRequireReceiver);
		}else{
			penGameObj.SendMessage ("notCallForGameOver",penGameObj, SendMessageOptions.DontRequireReceiver);
		}
		if (penGameObj.rigidbody.velocity.magnitude == 0) {
			penGameObj.rigidbody.velocity = new Vector3 (-50, 0 ,-pencilSpeed);		
		}
		reset ();
	}

	private void reset(){
		isOpen = true;
		isAlreadyMiss = false;
		isWin = false;
		isCatched = false;
		canAddScore = true;
	}

}
