/*
 * Holds game and player state that the other scripts read and write. It also ends timed power-ups:
 * ResetPowerUp starts a coroutine that waits, then restores the player's power timer and undoes
 * the power-up that was active when it was called.
 */
using UnityEngine;

public class MainScript : MonoBehaviour
{
    private GameObject PlayerRef;
    private Player_Behaviour Player_BehaviourRef;
    public bool attractCoins;
    public PlayerState playerState;
    public GameState gamestate;
    public int CountDead;
    public bool BulletActive;
    public GameObject CarShield;
    /// <summary>
    /// One pickup counter per PlayerState value, indexed by the enum's integer value, so those
    /// values must lie in 0 to 4.
    /// </summary>
    private int[] pickups = new int[5];

    /// <summary>
    /// Once the wait ends, this resets the next power-up timer to 20 and clears the power-up picked up
    /// as it started, unless that one was picked up again during the wait: the later timer clears it.
    /// </summary>
    private System.Collections.IEnumerator ResetPowerUpCoroutine(float wait)
    {
        PlayerState powerUp = this.playerState;
        // Example: Magnet with wait 10 at t=0 stores 1; another Magnet at t=5 stores 2; at t=10
        // the first sees 1 ≠ 2 and exits, and the second clears Magnet at t=15.
        int pickup = ++this.pickups[(int)powerUp];
        yield return new WaitForSeconds(wait);
        if (pickup != this.pickups[(int)powerUp])
        {
            yield break;
        }
        this.Player_BehaviourRef.NextPowerGenTime = 20f;
        if (powerUp == PlayerState.Magnet)
        {
            this.attractCoins = false;
            // Clears the state only if it is still this power-up, so a different one picked up
            // meanwhile is kept.
            this.playerState = (this.playerState == powerUp) ? PlayerState.None : this.playerState;
        }
        if (powerUp == PlayerState.Shield)
        {
            this.CarShield.SetActiveRecursively(false);
            NGUIDebug.Log("SDDD");
            // Turns collisions between layers 8 and 9 back on.
            Physics.IgnoreLayerCollision(8, 9, false);
            this.playerState = (this.playerState == powerUp) ? PlayerState.None : this.playerState;
        }
        // Tests the current state rather than the captured one, so any coroutine that passes the
        // counter check ends an active Bullet.
        if (this.playerState == PlayerState.Bullet)
        {
            this.BulletActive = false;
            this.playerState = PlayerState.None;
            this.PlayerRef.transform.FindChild("WeponsStore").gameObject.SetActiveRecursively(false);
        }
    }

    public void ResetPowerUp(float wait)
    {
        base.StartCoroutine(this.ResetPowerUpCoroutine(wait));
    }

    private void Start()
    {
        this.playerState = PlayerState.None;
        this.PlayerRef = GameObject.Find("Player");
        this.Player_BehaviourRef = GameObject.Find("Player").GetComponent<Player_Behaviour>();
    }
}
