/*
 * Scrolls the material's texture sideways at 0.5 units per second of game time, holding the
 * vertical offset at 0.5.
 */
using UnityEngine;

public class ShieldAnimation : MonoBehaviour {
	private float scrollSpeed = 0.5f;
	
	void Update() {
		float offset = Time.time * scrollSpeed;
		renderer.material.mainTextureOffset = new Vector2( offset, scrollSpeed);
	}
}
