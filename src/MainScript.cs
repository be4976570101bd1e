using UnityEngine;

/// <summary>
/// Holds the shared game and power-up state that other scripts read from the GameManager object.
/// </summary>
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
    /// Once the wait ends, this resets the next power-up timer to 20 and clears whichever power-up
    /// is active at that moment. A power-up picked up during the wait is the one that gets cleared.
    /// </summary>
    private System.Collections.IEnumerator ResetPowerUpCoroutine(float wait)
    {
        yield return new WaitForSeconds(wait);
        this.Player_BehaviourRef.NextPowerGenTime = 20f;
        if (this.playerState == PlayerState.Magnet)
        {
            this.attractCoins = false;
            this.playerState = PlayerState.None;
        }
        if (this.playerState == PlayerState.Shield)
        {
            this.CarShield.SetActiveRecursively(false);
            NGUIDebug.Log("SDDD");
            // Turns collisions between layers 8 and 9 back on, since the shield disables them.
            Physics.IgnoreLayerCollision(8, 9, false);
            this.playerState = PlayerState.None;
        }
        if (this.playerState == PlayerState.Bullet)
        {
            this.BulletActive = false;
            this.playerState = PlayerState.None;
            // The player object needs a child named WeponsStore; the lookup is by name.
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
