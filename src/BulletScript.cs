/*
 * Moves a projectile forward each frame at 40 units per second while the player's nitro is on and
 * 20 otherwise. It destroys itself two seconds after Start, or sooner once it is more than 20
 * units ahead of the player on z.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {
	
	GameObject Player;
	Vector3 distance;
	GameObject fireparticle;
	Player_Behaviour PlayerBehaviourRef;

	
	// Use this for initialization
	void Start () {
        Player = GameObject.Find("Player");
        PlayerBehaviourRef = Player.GetComponent<Player_Behaviour>();
		// Invoke looks the method up by name, so DestroyBullet must keep that exact name.
		Invoke("DestroyBullet", 2f);
	}
	
	// Update is called once per frame
	void Update () {
        if (PlayerBehaviourRef.EnableNitros)
        {
            gameObject.transform.Translate(Vector3.forward * 40 * Time.deltaTime);
        }
        else {
            gameObject.transform.Translate(Vector3.forward * 20 * Time.deltaTime); 
        }
		distance = transform.position - Player.transform.position;
		if((transform.position.z-Player.transform.position.z)>20){
			Destroy(this.gameObject);
		}
		
	}
	
	void OnTriggerEnter(Collider Col)
	{
		if(Col.collider.tag == "CarObstacle")
		{
		}
	}
	void DestroyBullet()
	{
		Destroy(this.gameObject);
	}
}
