/*
 * Receives the release messages sent by the touch input scripts and turns them into a scene load
 * or a call on the game controller. The pause and replay buttons both toggle pause.
 */
using UnityEngine;

public class ButtonsController : MonoBehaviour {

	public ActiveGameController activeGameComtroller;

	void OnTouchStartButtonDown () {
	}

	void OnTouchStartButtonUp () {
		Debug.Log ("StartButtonUp!");
		Application.LoadLevel ("ActiveGame");
	}

	void OnTouchPauseButtonUp(){
		Debug.Log ("PauseButtonUp!");
		activeGameComtroller.pauseHandler ();
	}

	void OnTouchGoRepButtonUp(){
		Debug.Log ("GoRepButtonUp!");
		activeGameComtroller.pauseHandler ();
	}

	void OnTouchBackButtonUp(){
		Debug.Log ("BackButtonUp!");
		activeGameComtroller.backToMain ();
	}
}
