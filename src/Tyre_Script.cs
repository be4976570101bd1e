/*
 * Turns the object to a yaw of up to 35 degrees either way, following the horizontal input axis.
 */
using UnityEngine;

public class Tyre_Script : MonoBehaviour {
	
	Player_Behaviour player_Behaviour;
	void Start () {
		player_Behaviour=GameObject.Find("Player").GetComponent<Player_Behaviour>();
	}
	
	void Update () {
		float dir=Input.GetAxis("Horizontal");
		transform.eulerAngles=new Vector3(0,dir*35,0);
	}
}
