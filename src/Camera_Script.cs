using UnityEngine;

/// <summary>
/// Follows the player with a smoothed lag only while the game state is Running.
/// </summary>
public class Camera_Script : MonoBehaviour {
	GameObject Player;
	Vector3 offset;
	Player_Behaviour player_Behaviour;
	float speed=8;
	Vector3 ypositionOffset;
    Vector3 vel = Vector3.zero;
	private MainScript MainScriptRef;		
	void Start () {
		Player = GameObject.Find("Player");
		player_Behaviour = Player.GetComponent<Player_Behaviour>();
		MainScriptRef = GameObject.Find("GameManager").transform.GetComponent<MainScript>();
		
	}
	
	// Update is called once per frame
	void Update () {
		if (player_Behaviour.HighSpeed) {
			// Each high-speed signal raises follow speed by 1 for good; the flag is cleared so it
			// counts once.
			speed+=1;
			
			player_Behaviour.HighSpeed = false;
		}
		if(player_Behaviour.isTunnelEnter){
			// The camera moves closer inside tunnels.
			offset = new Vector3(0, 1.0f, -1.0f);
		}else{
			offset = new Vector3(0, 1.4f, -1.8f);	
		}
		if(MainScriptRef.gamestate.Equals(GameState.Running))
		{
        Vector3 TempPosition = Vector3.Lerp(transform.position, Player.transform.position + offset, Time.deltaTime * speed);

        // X is copied exactly so the camera never lags sideways; only height and distance are
        // smoothed.
        TempPosition.x = Player.transform.position.x;

        transform.position = TempPosition;
		}
	}
}
