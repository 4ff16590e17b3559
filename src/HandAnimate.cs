/*
 * Plays the sprites array once, one frame per timeBtwnFrames seconds, each time closeHandAnimation
 * is received. A call that arrives during playback has no effect.
 */
using UnityEngine;

public class HandAnimate : MonoBehaviour {

	public Sprite[] sprites;
	public float timeBtwnFrames;

	private float saveTime;
	private SpriteRenderer spriteRenderer;
	private bool allowToAnimate;
	private int animFrameCount;
	private int index;

	void Start () {
		index = 0;
		// saveTime keeps the configured delay, because timeBtwnFrames itself is counted down every
		// frame.
		saveTime = timeBtwnFrames;
		animFrameCount = sprites.Length;
		spriteRenderer = renderer as SpriteRenderer;
	}

	public void closeHandAnimation(){
		if (!allowToAnimate) {
			allowToAnimate=true;	
		}
	}

	void Update () {
		if (allowToAnimate) {
			if (timeBtwnFrames>0) {
				timeBtwnFrames-=Time.deltaTime;
			} else {
				timeBtwnFrames=saveTime;
				spriteRenderer.sprite=sprites[index];
				index++;
				if(index==animFrameCount){
					allowToAnimate=false;
					index=0;
				}
			}
		}
	}
}
