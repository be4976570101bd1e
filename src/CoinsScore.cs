using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Collectible coin that flies to the player once in range and magnet is active, scores on touch
/// and returns to its start on disable.
/// </summary>
public class CoinsScore : MonoBehaviour
{
    public GameObject player;
    private GameObject GameMangerGO;
   
    private bool IsCoinMove = false;
    private Vector3 _coinInitPos;
    private bool isActivated;
    private ScoreManager scoreManagerReff;
    private GameObject Target;
    public Player_Behaviour player_behaviour;
    private MainScript mainscript;
	private Transform CoinTransform;
	private AudiomanagerScript AudioManagerScriptRef;
	
    /// <summary>
    /// Resetting to the Awake position in its coin set lets a pooled or reactivated coin reappear
    /// where placed instead of where it was pulled.
    /// </summary>
    void OnDisable()
    {
        transform.localPosition = _coinInitPos;
    }

    void Awake()
    {
       

        _coinInitPos = gameObject.transform.localPosition;
		CoinTransform = this.transform;
        GameMangerGO = GameObject.Find("GameManager");
        mainscript = GameMangerGO.GetComponent<MainScript>();
        scoreManagerReff = GameMangerGO.GetComponent<ScoreManager>();
        player_behaviour = GameObject.Find("Player").GetComponent<Player_Behaviour>();
		AudioManagerScriptRef = GameObject.Find("MainCamera").transform.FindChild("AudioManager").transform.GetComponent<AudiomanagerScript>();
        CoinRotAnim = CoinTransform.GetComponent<Animation>();
    }
    // Use this for initialization
    void Start()
    {
        isActivated = true;
		Target = GameObject.FindGameObjectWithTag("Player");
    }
    private Animation CoinRotAnim;
    // Update is called once per frame
    void Update()
    {
        // Both flags are needed: the player's range trigger arms the coin, and magnet must be
        // active for it to move.
        if (mainscript.attractCoins && IsCoinMove)
        {
            if (player_behaviour.EnableNitros) {
                // Pull speed doubles under nitro, 20 against 10 units per second, so coins keep
                // pace with the player.
                CoinTransform.position = Vector3.MoveTowards(CoinTransform.position, Target.transform.position, Time.deltaTime * 20f);
            }
            else {
                CoinTransform.position = Vector3.MoveTowards(CoinTransform.position, Target.transform.position, Time.deltaTime * 10f);
            }
        }
        if (mainscript.gamestate == GameState.None)
        {
            CoinRotAnim.Play("cOINrOT");
        }
		
    }

    void OnTriggerEnter(Collider Col)
    {
        // Triggers outside Running are ignored, so coins are neither armed nor collected in menus.
        if (mainscript.gamestate == GameState.Running)
        {
            if (Col.CompareTag("PlayerRange"))
            {
                IsCoinMove = true;
            }
            if (Col.CompareTag("Player"))
            {
				AudioManagerScriptRef.CoinSound();
                scoreManagerReff.CoinsIncreament(1);//Coins count increment
                // Deactivating runs OnDisable, which puts the coin back at its start position.
                gameObject.SetActiveRecursively(false);

            }
        }
    }
}
