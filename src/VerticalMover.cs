/*
 * Moves this object along -transform.up at speed. Once its z falls below -zMax minus half its
 * height, it moves the object to zMax plus its height, so it keeps cycling through the camera
 * view.
 */
using UnityEngine;

public class VerticalMover : MonoBehaviour {

	public float speed;

	private float height;
	static Camera mainCamera;
	static float zMax ;

	void Start () {
		mainCamera = Camera.main;
		zMax = mainCamera.orthographicSize;
		rigidbody.velocity = -transform.up * speed;
		height = gameObject.GetComponent<Renderer>().bounds.size.z;
	}

	void Update () {	
		respawner ();
	}

	void respawner() {
		Vector3 newPosition = transform.position; 
		if (newPosition.z < -zMax - height/2) {
			newPosition.z = zMax+height;
		} 
		transform.position = newPosition;
	}
}
