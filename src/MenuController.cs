/*
 * Start menu: resumes time, shows the stored best score, and quits when the Android back key is
 * pressed.
 */
using UnityEngine;

public class MenuController : MonoBehaviour {

	public GUIText scoreText;

	void Start () {
		Time.timeScale=1;
		scoreText.text = "Best score: " + PlayerPrefs.GetInt("BestScore");
	}

	void Update () {
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKey (KeyCode.Escape)) {
				Application.Quit();
			}
		}
	}
}
