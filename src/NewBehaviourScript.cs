/*
 * Pans this object opposite to the first touch's drag, scaled by speed.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {
	public float speed=0.1f;
	
	void Start () {
	
	}
	
	
	void Update () {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector2 delta = Input.GetTouch(0).deltaPosition;
                // Speed 0.1 turns a 20-pixel rightward drag into a 2-unit move left.
                transform.Translate(-delta.x * speed, -delta.y * speed, 0);
            }
        }
	}
}
