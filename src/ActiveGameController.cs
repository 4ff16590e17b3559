/*
 * Keeps the score for one game, shows it and the game-over popup, and stores the best score in
 * PlayerPrefs under "BestScore". Time.timeScale doubles as the pause flag. Start sets it to 0 so
 * play waits for a tap, and pauseHandler toggles it. GameOver saves the score and sets it to 0,
 * and the next unpause resets the score.
 */
using UnityEngine;

public class ActiveGameController : MonoBehaviour {

	public GUIText scoreText;
	public GUIText gameOverText;

	private bool gameOver;
	private bool gameOnStart;
	private bool isNewRecord;
	private int score;

	void Start () {
		Time.timeScale = 0;
		gameOnStart = true;
		popupHandler();
		score = 0;
		UpdateScore ();
	}

	public void pauseHandler(){
		// Resuming after GameOver clears the score and the record flag, so the next run starts
		// from zero without reloading the scene.
		if (Time.timeScale == 1) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
			if(gameOver){
				score = 0;
				UpdateScore ();
				gameOver = false;
				isNewRecord = false;
			}
		}
	}

	private void saveScoreIfBetter(){
		// GetInt returns 0 when no best score is stored yet, so any positive score becomes the
		// first record.
		if (score > PlayerPrefs.GetInt ("BestScore")) {
			PlayerPrefs.SetInt ("BestScore", score);
			isNewRecord = true;
		}
	}

	private void restartHandler(){
			Application.LoadLevel(Application.loadedLevel);
	}

	private void restartHandlerDesktop(){
		if (Input.GetKeyDown(KeyCode.R)) {
			Application.LoadLevel(Application.loadedLevel);
		}
	}

	private void androidBackButton(){
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKey (KeyCode.Escape)) {
				Application.LoadLevel("StartMenu");
				saveScoreIfBetter();
			}
		}
	}

	public void backToMain(){
		Application.LoadLevel("StartMenu");
		saveScoreIfBetter();
	}

	private void popupHandler(){
		if (Time.timeScale == 0) {
			if(gameOnStart){
				gameOverText.text="Tap on screen\nto catch";
			}
		}
	}

	void Update () {

		restartHandlerDesktop();
		androidBackButton();

	}

	public void AddScore (int newScoreVal)
	{
		score += newScoreVal;
		UpdateScore ();
	}

	void UpdateScore ()
	{
		scoreText.text="" + score;
	}

	public void GameOver ()
	{
		saveScoreIfBetter ();
		if (isNewRecord) {
			gameOverText.text = "Game Over. New Record!\n" + score;
		} else {
			gameOverText.text = "Game Over!\n" + score;
		}
		gameOver = true;
		Time.timeScale = 0;
	}
}
