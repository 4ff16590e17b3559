/*
 * Shows this pause overlay and its children while Time.timeScale is not 1, and hides them while it
 * is 1. Hidden children also lose their colliders, and the GameOverText child is reset to "Pause".
 */
using UnityEngine;

public class HideAndDisable : MonoBehaviour {
	
	SpriteRenderer  spRend;
	
	void Start () {
		spRend = this.GetComponent<SpriteRenderer>();
	}
	
	void Update () {	
		if (Time.timeScale==1) {
			spRend.enabled=false;
			foreach (Transform child in this.transform){
				if (child.tag=="GameOverText") {
					child.guiText.text="Pause";
					child.guiText.enabled=false;
				}else{
					child.renderer.enabled=false;
					child.collider.enabled=false;
				}
			}
		} else {
			spRend.enabled=true;
			foreach (Transform child in this.transform){
				if (child.tag!="GameOverText"){
					child.renderer.enabled=true;
					child.collider.enabled=true;
				}else{
					child.guiText.enabled=true;
				}
			}
		}
	}
}
