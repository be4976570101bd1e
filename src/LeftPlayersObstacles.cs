/*
 * When an enemy vehicle collides with this object and the player is not shielded, that vehicle's
 * collider is turned into a trigger, so its later contacts pass through instead of colliding.
 */
using UnityEngine;

public class LeftPlayersObstacles : MonoBehaviour
{
    private Player_Behaviour player_Behaviour;
    private MainScript mainScript;

    private void OnCollisionEnter(Collision Col)
    {
        if (((Col.collider.tag == "EnemyCar") || (Col.collider.tag == "EnemyCar2")) || ((Col.collider.tag == "EnemyBus") || (Col.collider.tag == "PoliceAsset")))
        {
            // With a Shield active the vehicle stays solid.
            if (this.mainScript.playerState != PlayerState.Shield)
            {
                Col.collider.isTrigger = true;
                base.StartCoroutine(this.StartPlayer());
            }
        }
    }

    private System.Collections.IEnumerator StartPlayer()
    {
        yield return new WaitForSeconds(0.2f);
    }

    private void Start()
    {
        this.mainScript = GameObject.Find("GameManager").GetComponent<MainScript>();
        this.player_Behaviour = GameObject.Find("Player").GetComponent<Player_Behaviour>();
    }
}
