/*
 * Adds up, in the public Timer field, the seconds of game time passed while the component updates.
 */
using UnityEngine;

public class countdownTimer : MonoBehaviour {
	public GUIStyle LabelStyle;
	public float Timer;
	 Player_Behaviour player_Behaviour;
	void Start () {
		player_Behaviour=GameObject.Find("Player").GetComponent<Player_Behaviour>();
	}
	
	void Update () {
		Timer+=Time.deltaTime;
	}
}
