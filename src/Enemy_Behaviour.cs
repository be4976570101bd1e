/*
 * Drives one traffic vehicle: it moves along its local forward axis at 2 or 3 units per second,
 * kept within x of -1.2 to 1.2. When the score was above 1000 at spawn and the vehicle is near the
 * player, it may drift toward a lane one unit left or right of the player while its indicators
 * blink. Touching the player shakes the camera, may vibrate, knocks the vehicle up and destroys it
 * after a short delay. A bullet trigger sets it on fire and removes it. The score is read once in
 * Start, so later score changes do not affect an existing vehicle.
 */
using System;
using UnityEngine;

public class Enemy_Behaviour : MonoBehaviour
{
    private float Speed;
    private GameObject GameManager;
    private GameObject player;
    private int direction;
    /// <summary>
    /// Yaw values in degrees; a crash picks one of the five as targetRotation.
    /// </summary>
    private float[] variation = new float[] { 91f, 45f, 115f, 70f, 150f };
    /// <summary>
    /// Becomes 1 after the blink loop is first started and is never reset, so the indicators blink
    /// at most one series per vehicle.
    /// </summary>
    private int count;
    private Vector3 targetRotation;
    /// <summary>
    /// Set on any crash with the player; it blocks further lane changes.
    /// </summary>
    private bool isAnimationDone;
    /// <summary>
    /// Rolled once in Start: below 0.33 steers left, 0.33 to 0.66 steers right, anything else never
    /// changes lane.
    /// </summary>
    private float DirectionChangeEnemy;
    private TurnDirection Direction;
    public GameObject fireparticle;
    public GameObject[] LIndicatorLight;
    public GameObject[] RIndicatorLight;
    /// <summary>
    /// Index 0 is the unlit indicator texture and index 1 the lit one.
    /// </summary>
    public Texture2D[] IndicatorTexture;
    private int IndicatorId;
    public GameObject[] PoliceLights;
    private CamShake CamShakeRef;
    private MainScript mainScript;
    private Player_Behaviour player_Behaviour;
    private ScoreManager ScoreManagerRef;
    private float TotalScore;
    private Transform EnemyTransform;

    /// <summary>
    /// Moves one step of Time.deltaTime toward the point Xpos units to the side of the player, in
    /// all three axes; Update starts one such call each qualifying frame, so the drift builds up
    /// over many frames.
    /// </summary>
    private System.Collections.IEnumerator ChangeCarLane(float Delay, float Xpos)
    {
        yield return new WaitForSeconds(Delay);
        this.EnemyTransform.position = Vector3.MoveTowards(this.EnemyTransform.position, this.player.transform.position + new Vector3(Xpos, 0f, 0f), Time.deltaTime * 1f);
    }

    /// <summary>
    /// After Delay the body stops reacting to physics and shows fire; 0.3 seconds later the first
    /// four children and the vehicle are destroyed, so the vehicle needs at least four children.
    /// </summary>
    private System.Collections.IEnumerator CarDestroyAnim(float Delay)
    {
        yield return new WaitForSeconds(Delay);
        base.rigidbody.isKinematic = true;
        this.fireparticle.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.3f);
        UnityEngine.Object.Destroy(base.transform.GetChild(0).gameObject);
        UnityEngine.Object.Destroy(base.transform.GetChild(1).gameObject);
        UnityEngine.Object.Destroy(base.transform.GetChild(2).gameObject);
        UnityEngine.Object.Destroy(base.transform.GetChild(3).gameObject);
        UnityEngine.Object.Destroy(base.gameObject);
    }

    /// <summary>
    /// Zeroing Speed stops the forward motion in Update for the 0.2 seconds before the vehicle is
    /// destroyed.
    /// </summary>
    private System.Collections.IEnumerator FireGeneration()
    {
        this.fireparticle.SetActiveRecursively(true);
        this.Speed = 0f;
        yield return new WaitForSeconds(0.2f);
        UnityEngine.Object.Destroy(base.gameObject);
    }

    /// <summary>
    /// IndicatorOff and IndicatorOn schedule each other through Invoke, so the active side
    /// alternates between lit and unlit every 0.8 seconds until StopIndicator cancels both.
    /// </summary>
    private void IndicatorOff()
    {
        if (this.Direction == TurnDirection.Left)
        {
            this.LIndicatorLight[0].renderer.material.mainTexture = this.IndicatorTexture[0];
            this.LIndicatorLight[1].renderer.material.mainTexture = this.IndicatorTexture[0];
        }
        else if (this.Direction == TurnDirection.Right)
        {
            this.RIndicatorLight[0].renderer.material.mainTexture = this.IndicatorTexture[0];
            this.RIndicatorLight[1].renderer.material.mainTexture = this.IndicatorTexture[0];
        }
        base.Invoke("IndicatorOn", 0.8f);
    }

    private void IndicatorOn()
    {
        if (this.Direction == TurnDirection.Left)
        {
            this.LIndicatorLight[0].renderer.material.mainTexture = this.IndicatorTexture[1];
            this.LIndicatorLight[1].renderer.material.mainTexture = this.IndicatorTexture[1];
        }
        else if (this.Direction == TurnDirection.Right)
        {
            this.RIndicatorLight[0].renderer.material.mainTexture = this.IndicatorTexture[1];
            this.RIndicatorLight[1].renderer.material.mainTexture = this.IndicatorTexture[1];
        }
        base.Invoke("IndicatorOff", 0.8f);
    }

    private void OnCollisionEnter(Collision col)
    {
        if ((col.gameObject.tag == "Player") && (base.gameObject.tag == "EnemyCar2"))
        {
            this.CamShakeRef.SendMessage("Shake");
            this.isAnimationDone = true;
            // 400 times (0, 2, 1) is an impulse-free force of (0, 800, 400): mostly upward, partly
            // forward.
            base.rigidbody.AddForce(400f * new Vector3(0f, 2f, 1f));
            // GetString returns an empty string when the key is unset, so vibration is on by
            // default.
            if (PlayerPrefs.GetString("vibrate").Equals("on") || PlayerPrefs.GetString("vibrate").Equals(string.Empty))
            {
                Handheld.Vibrate();
            }
            this.player_Behaviour.IncreaseSpeed = false;
            if (UnityEngine.Random.value > 0.5)
            {
                this.direction = 1;
            }
            else
            {
                this.direction = -1;
            }
            // Integer Range 0 to 4 covers every index of variation.
            this.targetRotation = new Vector3(0f, this.variation[UnityEngine.Random.Range(0, 5)], 0f);
            base.StartCoroutine(this.CarDestroyAnim(0.8f));
        }
        if ((col.gameObject.tag == "Player") && (base.gameObject.tag == "EnemyCar"))
        {
            this.CamShakeRef.SendMessage("Shake");
            if (PlayerPrefs.GetString("vibrate").Equals("on") || PlayerPrefs.GetString("vibrate").Equals(string.Empty))
            {
                Handheld.Vibrate();
            }
            this.isAnimationDone = true;
            this.player_Behaviour.IncreaseSpeed = false;
            base.rigidbody.AddForce(400f * new Vector3(0f, 2f, 1f));
            if (UnityEngine.Random.value > 0.5)
            {
                this.direction = 1;
            }
            else
            {
                this.direction = -1;
            }
            this.targetRotation = new Vector3(0f, this.variation[UnityEngine.Random.Range(0, 5)], 0f);
            this.player_Behaviour.IncreaseSpeed = false;
            base.StartCoroutine(this.CarDestroyAnim(0.8f));
        }
        if ((col.gameObject.tag == "Player") && (base.gameObject.tag == "PoliceAsset"))
        {
            this.CamShakeRef.SendMessage("Shake");
            if (PlayerPrefs.GetString("vibrate").Equals("on") || PlayerPrefs.GetString("vibrate").Equals(string.Empty))
            {
                Handheld.Vibrate();
            }
            // A police vehicle also switches off its third child and both police lights before it
            // is destroyed.
            base.transform.GetChild(2).transform.gameObject.SetActiveRecursively(false);
            this.isAnimationDone = true;
            base.rigidbody.AddForce(400f * new Vector3(0f, 2f, 1f));
            this.player_Behaviour.IncreaseSpeed = false;
            if (UnityEngine.Random.value > 0.5)
            {
                this.direction = 1;
            }
            else
            {
                this.direction = -1;
            }
            this.targetRotation = new Vector3(0f, this.variation[UnityEngine.Random.Range(0, 5)], 0f);
            this.PoliceLights[0].SetActiveRecursively(false);
            this.PoliceLights[1].SetActiveRecursively(false);
            base.StartCoroutine(this.CarDestroyAnim(0.8f));
        }
        if ((col.gameObject.tag == "Player") && (base.gameObject.tag == "EnemyBus"))
        {
            if (PlayerPrefs.GetString("vibrate").Equals("on") || PlayerPrefs.GetString("vibrate").Equals(string.Empty))
            {
                Handheld.Vibrate();
            }
            this.CamShakeRef.SendMessage("Shake");
            this.isAnimationDone = true;
            // The bus gets a quarter of the other vehicles' force: (0, 200, 100).
            base.rigidbody.AddForce(100f * new Vector3(0f, 2f, 1f));
            this.player_Behaviour.IncreaseSpeed = false;
            if (UnityEngine.Random.value > 0.5)
            {
                this.direction = 1;
            }
            else
            {
                this.direction = -1;
            }
            this.targetRotation = new Vector3(0f, this.variation[UnityEngine.Random.Range(0, 5)], 0f);
            base.StartCoroutine(this.CarDestroyAnim(0.8f));
        }
    }

    private void OnTriggerEnter(Collider Col)
    {
        if (Col.collider.tag == "Bullet")
        {
            UnityEngine.Object.Destroy(Col.gameObject);
            // The bullet is removed first, then the fire sequence starts.
            base.StartCoroutine(this.FireGeneration());
        }
    }

    /// <summary>
    /// Update restarts this by name on every qualifying frame, so the indicators go dark only 3.5
    /// seconds after the last frame that steered the vehicle.
    /// </summary>
    private System.Collections.IEnumerator StopIndicator()
    {
        yield return new WaitForSeconds(3.5f);
        base.CancelInvoke("IndicatorOff");
        base.CancelInvoke("IndicatorOn");
        this.LIndicatorLight[0].renderer.material.mainTexture = this.IndicatorTexture[0];
        this.LIndicatorLight[1].renderer.material.mainTexture = this.IndicatorTexture[0];
        this.RIndicatorLight[0].renderer.material.mainTexture = this.IndicatorTexture[0];
        this.RIndicatorLight[1].renderer.material.mainTexture = this.IndicatorTexture[0];
        this.Direction = TurnDirection.None;
    }

    private void Start()
    {
        this.EnemyTransform = base.transform;
        this.DirectionChangeEnemy = UnityEngine.Random.value;
        this.player = GameObject.Find("Player");
        this.player_Behaviour = this.player.GetComponent<Player_Behaviour>();
        this.GameManager = GameObject.Find("GameManager");
        this.mainScript = this.GameManager.GetComponent<MainScript>();
        this.ScoreManagerRef = this.GameManager.GetComponent<ScoreManager>();
        this.TotalScore = this.ScoreManagerRef.score;
        // Below 2000 points every vehicle faces along +z; from 2000 on, half face the other way,
        // so Translate on local z drives them toward -z.
        if (this.TotalScore < 2000f)
        {
            this.EnemyTransform.eulerAngles = new Vector3(0f, 0f, 0f);
            // Integer Range 2 to 4 gives a speed of 2 or 3.
            this.Speed = UnityEngine.Random.Range(2, 4);
        }
        else if (UnityEngine.Random.value < 0.5f)
        {
            this.EnemyTransform.eulerAngles = new Vector3(0f, 0f, 0f);
            this.Speed = UnityEngine.Random.Range(2, 4);
        }
        else
        {
            this.EnemyTransform.eulerAngles = new Vector3(0f, 180f, 0f);
            this.Speed = UnityEngine.Random.Range(2, 4);
        }
        this.fireparticle.SetActiveRecursively(false);
        this.CamShakeRef = GameObject.Find("MainCamera").GetComponent<CamShake>();
    }

    private void Update()
    {
        if (this.mainScript.gamestate == GameState.Running)
        {
            // Both gap tests use the same difference, so the 10-unit bound decides, and a vehicle
            // behind the player (negative gap) also passes; when allowed, each frame has about a
            // two-in-three chance to steer.
            if ((((this.EnemyTransform.position.z - this.player.transform.position.z) < 10f) && !this.isAnimationDone) && (((this.EnemyTransform.position.z - this.player.transform.position.z) < 30f) && ((this.TotalScore > 1000f) && (UnityEngine.Random.value > 0.33f))))
            {
                if ((this.DirectionChangeEnemy > 0f) && (this.DirectionChangeEnemy < 0.33f))
                {
                    // Exact float comparison: only a vehicle sitting exactly at x = 1 is skipped.
                    if (base.transform.position.x != 1f)
                    {
                        this.Direction = TurnDirection.Left;
                        if (this.count == 0)
                        {
                            base.Invoke("IndicatorOn", 0f);
                            this.count = 1;
                        }
                        base.StartCoroutine(this.ChangeCarLane(0.2f, 1f));
                        // Stopping and restarting by string name resets the 3.5-second timer.
                        base.StopCoroutine("StopIndicator");
                        base.StartCoroutine("StopIndicator");
                    }
                }
                else if (((this.DirectionChangeEnemy > 0.33f) && (this.DirectionChangeEnemy < 0.66f)) && (base.transform.position.x != -1f))
                {
                    this.Direction = TurnDirection.Right;
                    if (this.count == 0)
                    {
                        base.Invoke("IndicatorOn", 0f);
                        this.count = 1;
                    }
                    base.StartCoroutine(this.ChangeCarLane(0.2f, -1f));
                    base.StopCoroutine("StopIndicator");
                    base.StartCoroutine("StopIndicator");
                }
            }
            // Translate defaults to local space, so a vehicle rotated 180 degrees moves backward
            // in world z.
            this.EnemyTransform.Translate(0f, 0f, Time.deltaTime * this.Speed);
            // The clamp runs after all movement, including ChangeCarLane steps, so x never stays
            // outside -1.2 to 1.2 at the end of a frame.
            this.EnemyTransform.position = new Vector3(Mathf.Clamp(base.transform.position.x, -1.2f, 1.2f), base.transform.position.y, base.transform.position.z);
        }
    }
}
