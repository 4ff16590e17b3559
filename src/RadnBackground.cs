/*
 * Picks one random sprite from skins for this background when the scene starts.
 */
using UnityEngine;

public class RadnBackground : MonoBehaviour {

	public Sprite[] skins;
	private SpriteRenderer spriteRenderer;
	
	void Start () {
		spriteRenderer = GetComponent<SpriteRenderer> ();
		spriteRenderer.sprite = skins[Random.Range(0,skins.Length)];
	}
	
	void Update () {
	}
}
