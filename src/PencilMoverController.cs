/*
 * Drops a pencil past the hands and recycles it at the top once it falls below the screen. On each
 * recycle it reports game over if a hand flagged a miss, then randomly flips and reskins the
 * pencil. It holds the pencil still for a random time before dropping it at a random speed.
 * HandCollider drives it through the allowToRotate, callForGameOver and notCallForGameOver
 * messages.
 */
using UnityEngine;

public class PencilMoverController : MonoBehaviour {

	public float speed;
	public ActiveGameController actGameController;
	public Sprite[] skins;
	public float minWaitTime;
	public float maxWaitTime;
	public float maxSpeedModif;
	private SpriteRenderer spriteRenderer;

	private float height;
	private bool isCanRotate;
	private bool isGameOver;
	private bool isMustStop;
	private Quaternion originalRotationValue;
	static Camera mainCamera;
	private float randHangTime;
	static float zMax ;
	

	void Start () {
		isMustStop = true;
		mainCamera = Camera.main;
		// zMax, half the orthographic camera's visible height, serves as the screen edge in z for
		// respawning.
		zMax = mainCamera.orthographicSize;
		originalRotationValue = transform.rotation;
		rigidbody.velocity = -transform.up * speed;
		spriteRenderer = GetComponent<SpriteRenderer> ();
		height = gameObject.GetComponent<Renderer>().bounds.size.z;
		randHangTime = Random.Range (1.5f, 4);
	}

	void Update () {	
		respawner ();
		randDelayHangOnTop ();
		if (isCanRotate) {
			transform.Rotate (new Vector3 (0, 0, 2));
		}
	}

	public void allowToRotate(){
		isCanRotate=true;
	}

	void randDelayHangOnTop(){
		if (isMustStop) {
			// Only runs while the pencil is below z 100; after respawning it is held still until
			// randHangTime runs out.
			if (transform.position.z < 100) {
				if (randHangTime>0){
					randHangTime-=Time.deltaTime;
					rigidbody.velocity = new Vector3 (0, 0 , 0);
				}else {
					isMustStop=false;
					randHangTime=Random.Range (minWaitTime, maxWaitTime);
					// The float overload of Random.Range picks a speed factor from 1 up to
					// maxSpeedModif.
					rigidbody.velocity = new Vector3 (0, 0 , -speed*Random.Range(1,maxSpeedModif));
				}
			}
		}
	}
	
	public void callForGameOver(){
		isGameOver = true;
	}

	public void notCallForGameOver(){
		isGameOver = false;
	}

	private bool randomBoolean()
	{
		return Random.Range(0, 2) == 1;
	}

	void respawner() {
		Vector3 newPosition = transform.position; 

		// With zMax 5 and height 2, the pencil recycles once z drops below -6 and reappears at z
		// 7.
		if (newPosition.z < -zMax - height/2) {
			if (isGameOver){
				actGameController.GameOver();
			}
			newPosition.z = zMax+height;
			newPosition.x = 4;
			isCanRotate=false;
			isMustStop=true;
			if (randomBoolean ()) {
				Debug.Log ("rotated");
				transform.rotation=originalRotationValue;
				transform.Rotate (Vector3.left*180);
			}else {
				transform.rotation=originalRotationValue;
			}
			rigidbody.velocity = new Vector3 (0, 0 , -speed);
			renderer.sortingLayerName="DefPencil";
			spriteRenderer.sprite = skins[Random.Range(0,skins.Length)];
		} 
			transform.position = newPosition;
	}
}
