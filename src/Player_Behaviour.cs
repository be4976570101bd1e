/*
 * Moves the player car down the road each frame while MainScript reports Running, with steering
 * from tilt or arrow keys and nitro and shooting from touches or the mouse, chosen by EnableTouch.
 * SetSpeed eases the speed toward NormalSpeed or NitroSpeed, and a coroutine that restarts itself
 * raises both of these over time. Trigger and collision callbacks apply pickups, track tunnels,
 * step the tutorial and end the run by setting the game state to Dead, which stops the Running
 * branch of Update. Bullet counts, sound settings, tutorial progress and upgrade levels are read
 * from and written to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Player car controller: drives forward every frame while the game state is Running, steers by tilt
/// or arrow keys, handles nitro and shooting input, pickups, crashes and the tutorial steps.
/// </summary>
public class Player_Behaviour : MonoBehaviour {
	public Material NormalMat;
	public Material RedMat;
	
	/// <summary>
	/// Smoothed sideways tilt step, averaged with each new reading in MoveByAcceleration.
	/// </summary>
	float AccelX;
	public GameObject TiltTutorialPanel;
	public GameObject BoostTutorialPanel;
	public GameObject BulletPowerTutorial;
	GameObject gameManagerGO;
	float speed;
	
	/// <summary>
	/// Only x is used: a smoothed tilt value that MoveByAcceleration turns into the car's yaw.
	/// </summary>
	Vector3 rotationangle = Vector2.zero;
	bool isGameOverPending=true;
	
	public GameObject Cam;
	public GameObject Bullet;
	public GameObject GunMuzzleFlash;
	GameObject gun_muzzleFlash_GO;
	GameObject nitroFire1;
	GameObject nitroFire2;
	public GameObject weponstore;
	
	private float nitrosValue;
	public bool isTunnelEnter;
	
	public bool IncreaseSpeed;
	
	/// <summary>
	/// Lower bound in seconds for Road_Platform's next power-up delay; starts at 20, and each
	/// magnet or shield pickup adds that upgrade's checkLevel value.
	/// </summary>
	public float NextPowerGenTime;
	
	/// <summary>
	/// Counts tutorial colliders passed; cases 1 to 3 show the three panels in turn.
	/// </summary>
	int StepCount;
	public GameObject TutorialGO;
	
	public AudioSource AudioSourceRef;
	float NormalSpeed;
	float NitroSpeed;
	public bool HighSpeed;
	
	public GameObject CarShield;
	ScoreManager scoreManager;
	public Camera_Script maincameras;
	MainScript mainScript;
	CoinsScore coinsscore;
	VirtualStore virtualstore;
	public ClickManager_Control ClickManagerRef;
	
	AudiomanagerScript AudioManagerScriptRef;
	Road_Platform RoadPlatformRef;
	
	public UILabel BulletCountInGame;
	bool PlayBoostSound;
	int MaxSpeed;
	int MaxNitroSpeed;
	int _PlayerHealth;
	
	public bool EnableTouch;
	
	/// <summary>
	/// Time the car entered the current barricade trigger; OnTriggerStay ends the run 1.7 s after
	/// it.
	/// </summary>
	float BarricadeCollisionTime;
	public bool EnableNitros;
	Renderer playerMesh;
	/// <summary>
	/// Static, so all instances share it and it keeps its value across scene loads for the life of
	/// the process; IncreaseSpeedAfterTime stops rescheduling once it reaches 5.
	/// </summary>
	static int SpeedCount;
	/// <summary>
	/// Lets Update start the speed-ramp coroutine on the first Running frame only.
	/// </summary>
	bool IsGameStart;
	Transform PlayerTransform;
	void Start()
	{
		PlayerTransform=transform;
		_PlayerHealth=3;
		
		// Starting cruise and nitro speeds; IncreaseSpeedAfterTime raises them toward MaxSpeed and
		// MaxNitroSpeed.
		NormalSpeed=13;
		NitroSpeed=24;
		MaxSpeed=30;
		MaxNitroSpeed=35;
		
		// Renderer whose material BlinkCar swaps between NormalMat and RedMat; both child objects
		// must exist under the car.
		playerMesh=PlayerTransform.FindChild("PlayerCar").transform.FindChild("player").transform.renderer;
		
		gameManagerGO=GameObject.Find("GameManager");
		scoreManager=gameManagerGO.GetComponent<ScoreManager>();
		IncreaseSpeed=true;
		Cam=GameObject.Find("MainCamera");
		maincameras=Cam.GetComponent<Camera_Script>();
		mainScript=gameManagerGO.GetComponent<MainScript>();
		virtualstore=gameManagerGO.GetComponent<VirtualStore>();
		nitroFire1=PlayerTransform.FindChild("NitroFire1").gameObject;
		nitroFire2=PlayerTransform.FindChild("NitroFire2").gameObject;
		
		// Flames stay hidden until ShowNitroFire sees EnableNitros set to true.
		nitroFire1.SetActiveRecursively(false);
		nitroFire2.SetActiveRecursively(false);
				
		weponstore=PlayerTransform.FindChild("WeponsStore").gameObject;
		weponstore.SetActiveRecursively(false);
		
		// First power-up delay floor in seconds, read by Road_Platform.GetPowerUps.
		NextPowerGenTime=20f;
		
		// The tutorial runs only until step 3 saves CompleteTut as 1.
		if(PlayerPrefs.GetInt("CompleteTut")==0)
		{
			StartCoroutine(StartTut(5f));
		}
		
		AudioManagerScriptRef=Cam.transform.FindChild("AudioManager").transform.GetComponent<AudiomanagerScript>();
		
		if(PlayerPrefs.GetString("sound")=="off")
		{
			AudioSourceRef.mute=true;
		}
		
		IsGameStart=true;
		
		RoadPlatformRef=gameManagerGO.GetComponent<Road_Platform>();
		
		if(PlayerPrefs.GetInt("BulletCount")>0)
		{
			weponstore.SetActiveRecursively(true);
		}
	}
	void Update()
	{
		// Before play starts, a saved "off" setting mutes the car's audio source; a saved "on"
		// unmutes it only once the state is Running.
		if(mainScript.gamestate==GameState.None)
		{
			if(PlayerPrefs.GetString("sound")=="off")
			{
				AudioSourceRef.mute=true;
			}
		}
		if(mainScript.gamestate==GameState.Running)
		{
			SetSpeed();
			
			if(IsGameStart==true)
			{
				// Only the first Running-state frame launches the speed ramp; IsGameStart then
				// blocks a second chain of coroutines.
				StartCoroutine(IncreaseSpeedAfterTime(Random.Range(60,80)));
				
				IsGameStart=false;
			}
		
			// Three or more simultaneous touches skip all steering and input for the frame, but
			// SetSpeed above still runs.
			if(Input.touchCount<3)
			{
				if(PlayerPrefs.GetString("sound")=="on")
				{
					AudioSourceRef.mute=false;
				}
				
				if(EnableTouch==true)
				{
					MoveByAcceleration();
					TouchControl();
				}
				else
				{
					MoveByArrow();
					MouseControl();
				}
			}
		}
	
	}
	
	void DeactivateGunMuzzle()
	{
		GunMuzzleFlash.SetActiveRecursively(false);
	}
	
//Acceleration function
	void MoveByAcceleration()
	{
		Vector3 dir=Vector3.zero;
		// Device tilt along its y axis, with the sign flipped, becomes the sideways direction.
		dir.x=-Input.acceleration.y;
		
		// Averages the raw reading with the previous value before the clamp below; e.g. 0 followed
		// by a reading of 0.5 gives 0.25, which becomes a yaw of 5 degrees.
		rotationangle.x=(dir.x+rotationangle.x)/2;
		//Clamp Acceleration
			if(dir.sqrMagnitude>1)
			{
				// With only x set, this limits x to -1 or 1.
				dir.Normalize();
			}
			//Multiply By Time
			dir*=Time.deltaTime;
		
		//Move The Object
		AccelX=(AccelX+dir.x)/2;
	
		PlayerTransform.eulerAngles=new Vector3(0,rotationangle.x*20,0);
		
		// Translate works in local space, so forward motion follows the yaw just set; the sideways
		// step is AccelX*speed, e.g. AccelX 0.004 at speed 13 moves about 0.05 units.
		PlayerTransform.Translate(AccelX*speed,0,Time.deltaTime*speed);
		//Clamp Movement boundry
		PlayerTransform.position=new Vector3(Mathf.Clamp(PlayerTransform.position.x,-1.53f,1.53f),PlayerTransform.position.y,PlayerTransform.position.z);
	}
	void MoveByArrow()
	{
		float dir=Input.GetAxis("Horizontal");
		
		// Yaw in degrees grows with speed: full right input at speed 13 turns the car 13 degrees.
		PlayerTransform.eulerAngles=new Vector3(0,dir*speed,0);
		
			// The sideways step is one unit per second at full input, whatever the speed.
			PlayerTransform.Translate(dir*Time.deltaTime*1,0,Time.deltaTime*speed);
			
		// Keeps the car within ±1.53 on x, the same limits that tilt steering uses.
		PlayerTransform.position=new Vector3(Mathf.Clamp(PlayerTransform.position.x,-1.53f,1.53f),PlayerTransform.position.y,PlayerTransform.position.z);
		
	
	}
	
	void OnTriggerExit(Collider Other)
	{
		// Leaving any trigger cancels the barricade blink and restores the normal material.
		Invoke("StopBlinking",0);
	}
	void OnCollisionEnter (Collision Obstacle)
	{
		if(Obstacle.gameObject.layer.Equals(8))//for Enemy Cars
		{
			// Switching nitro off and calling ShowNitroFire hides the flames on the crashed car.
			EnableNitros=false;
			ShowNitroFire();
			
			AudioManagerScriptRef.StopAllSound();
			AudioManagerScriptRef.HitSound();
			mainScript.gamestate=GameState.Dead;
			// Freezing all rigidbody constraints stops the car moving or turning under physics
			// after the crash.
			rigidbody.constraints=RigidbodyConstraints.FreezeAll;
			// The run ends and the coins are paid once, also when a second car hits.
			if(isGameOverPending==true)
			{
				ClickManagerRef.CallGameOverHUD(scoreManager.CoinsScores,(int)scoreManager.score);
				isGameOverPending=false;
				
				virtualstore.AddCoins(scoreManager.CoinsScores);
			}
			
		}
	}
	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.CompareTag("Barricade"))
		{
			BlinkCar();
			
			// Counting from OnTriggerEnter's timestamp, staying inside a barricade for more than
			// 1.7 s ends the run; leaving sooner only stops the blink.
			if(Time.time-BarricadeCollisionTime>1.7f)//WaitTime 1.7
			{
				EnableNitros=false;
				ShowNitroFire();
				mainScript.gamestate=GameState.Dead;
				rigidbody.constraints=RigidbodyConstraints.FreezeAll;
				
				// OnTriggerStay keeps firing after death, so isGameOverPending lets the game-over HUD show
				// and the coins be paid only once; a car crash clears it too.
				if(isGameOverPending==true)
				{
					ClickManagerRef.CallGameOverHUD(scoreManager.CoinsScores,(int)scoreManager.score);
					isGameOverPending=false;
					virtualstore.AddCoins(scoreManager.CoinsScores);
				}
				
				// Resets the material so the dead car is not left red.
				StopBlinking();
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.CompareTag("Barricade"))
		{
			// Starts the 1.7 s grace period that OnTriggerStay checks.
			BarricadeCollisionTime=Time.time;
		}
		if(other.gameObject.tag=="Magnet")
		{
			AudioManagerScriptRef.SheildSound();
			
			ClickManagerRef.CallMagnetProgressbar();
			
			mainScript.playerState=PlayerState.Magnet;
			
			mainScript.attractCoins=true;
			
			// Pushes later power-up spawns back by the magnet's checkLevel value; e.g. level 2
			// adds 13 s, raising the delay floor from 20 to 33.
			NextPowerGenTime=NextPowerGenTime+virtualstore.checkLevel(PlayerPrefs.GetInt("MagnetLevel"));
			
			mainScript.ResetPowerUp(virtualstore.checkLevel(PlayerPrefs.GetInt("MagnetLevel")));
			
			Destroy(other.gameObject);
			
		}if(other.gameObject.tag=="Shield")
		{
			CarShield.SetActiveRecursively(true);
			// Turns off physics collisions between layer 8 (enemy cars) and layer 9 for the whole
			// scene, not only for this car.
			Physics.IgnoreLayerCollision(8,9,true);
			AudioManagerScriptRef.SheildSound();
			ClickManagerRef.CallShieldPrgressbar();
			mainScript.playerState=PlayerState.Shield;
			
			NextPowerGenTime=NextPowerGenTime+virtualstore.checkLevel(PlayerPrefs.GetInt("ShieldLevel"));
			mainScript.ResetPowerUp(virtualstore.checkLevel(PlayerPrefs.GetInt("ShieldLevel")));
			
			Destroy(other.gameObject);
		}
		if(other.gameObject.tag=="BulletPower")
		{
			// Each bullet pickup adds 10 to the saved count, which carries over between runs.
			int BullCount=PlayerPrefs.GetInt("BulletCount")+10;
			PlayerPrefs.SetInt("BulletCount",BullCount);
			
			BulletCountInGame.text=BullCount.ToString();
			
			AudioManagerScriptRef.SheildSound();
			
			Destroy(other.gameObject);
		}
		if(other.gameObject.tag=="TunnelEnter")
		{
			// isTunnelEnter stays true from a TunnelEnter trigger until a TunnelExit trigger.
			isTunnelEnter=true;
		}
		if(other.gameObject.tag=="TunnelExit")
		{
			isTunnelEnter=false;
		}
		
		// Each tutorial collider passed advances one step; a fourth or later hit matches no case.
		if(other.gameObject.tag=="TutCollider" && PlayerPrefs.GetInt("CompleteTut")==0)
		{
			StepCount++;
			
			switch(StepCount)
			{
				case 1:
					TutorialGO.SetActiveRecursively(false);
					TiltTutorialPanel.SetActiveRecursively(true);
					StartCoroutine(DeactiveTutorialObjects(TiltTutorialPanel));
					break;
				case 2:
				TutorialGO.SetActiveRecursively(false);
				BoostTutorialPanel.SetActiveRecursively(true);
				StartCoroutine(DeactiveTutorialObjects(BoostTutorialPanel));
					break;
				case 3:
					TutorialGO.SetActiveRecursively(false);
					BulletPowerTutorial.SetActiveRecursively(true);
					// Saving completion here makes later runs skip StartTut in Start.
					PlayerPrefs.SetInt("CompleteTut",1);
					StartCoroutine(DeactiveTutorialObjects(BulletPowerTutorial));
					break;
			}
		}
	}
	IEnumerator DeactiveTutorialObjects(GameObject TutorialGameObject)
	{
		// Panels stay visible for 3 s.
		yield return new WaitForSeconds(3);
		
		TutorialGameObject.SetActiveRecursively(false);
	}
	/// <summary>
	/// Each call waits, raises NormalSpeed by 3 while it is below 30 and NitroSpeed by 5 while it
	/// is below 35, then reschedules itself 35 to 39 s later until SpeedCount reaches 5. From a
	/// count of 0 that makes five rises: NormalSpeed goes 13, 16 and on to 28, and NitroSpeed goes
	/// 24, 29, 34, 39 and stops there.
	/// </summary>
	IEnumerator IncreaseSpeedAfterTime(float Delay)
	{
		yield return new WaitForSeconds(Delay);
		
		SpeedCount++;
		if(NormalSpeed<MaxSpeed)
		{
			NormalSpeed=NormalSpeed+3;
		}
		
		// Set on the first rise; nothing here clears it.
		HighSpeed=true;
		if(NitroSpeed<MaxNitroSpeed)
		{
			NitroSpeed=NitroSpeed+5;
		}
		
		if(SpeedCount<5)
		{
			StartCoroutine(IncreaseSpeedAfterTime(Random.Range(35,40)));
		}
	}
	/// <summary>
	/// Places the tutorial object 15 units ahead of the car after the first delay and again every 5
	/// s, four times in all; each step case hides it, and the next placement shows it again.
	/// </summary>
	IEnumerator StartTut(float Delay)
	{
		yield return new WaitForSeconds(Delay);
		
			TutorialGO.transform.position=new Vector3(0,0,15)+transform.position;
			TutorialGO.SetActiveRecursively(true);
		
		yield return new WaitForSeconds(5f);
		TutorialGO.transform.position=new Vector3(0,0,15)+transform.position;
			TutorialGO.SetActiveRecursively(true);
		
		yield return new WaitForSeconds(5f);
		TutorialGO.transform.position=new Vector3(0,0,15)+transform.position;
			TutorialGO.SetActiveRecursively(true);
		
		yield return new WaitForSeconds(5f);
		TutorialGO.transform.position=new Vector3(0,0,15)+transform.position;
			TutorialGO.SetActiveRecursively(true);
		
	}
	
	void BlinkCar()
	{
				// Starts a red/normal material toggle every 0.5 s that runs until StopBlinking
				// cancels both invokes; while one runs, OnTriggerStay starts no other.
				if(!IsInvoking("ApplyRedMat") && !IsInvoking("ApplyNormalMat"))
				{
					Invoke("ApplyRedMat",.5f);
				}
	}
	/// <summary>
	/// ApplyNormalMat and ApplyRedMat each schedule the other 0.5 s later, so one red-and-normal
	/// cycle lasts 1 s until StopBlinking cancels both.
	/// </summary>
	void ApplyNormalMat()
	{
		playerMesh.material=NormalMat;
		Invoke("ApplyRedMat",.5f);
	}
	void ApplyRedMat()
	{
		playerMesh.material=RedMat;
		Invoke("ApplyNormalMat",.5f);
	}
	void StopBlinking()
	{
		// Both names are cancelled because either one may be the one pending.
		CancelInvoke("ApplyRedMat");
		CancelInvoke("ApplyNormalMat");
		playerMesh.material=NormalMat;
		
	}
	
	void TouchControl()
	{
				// Each touch is handled separately, so a left-half hold and a right-half tap in
				// the same frame give nitro and a shot together.
				foreach (var touch in Input.touches)
				{
			
			  if( touch.phase==TouchPhase.Began || touch.phase==TouchPhase.Moved)
			  {
			  	
				// Screen.width/2 is integer division; e.g. a width of 1280 splits at x 640, and a
				// touch exactly there counts for neither nitro nor shooting.
				if( touch.position.x < Screen.width/2)
				{
					
					nitrosValue -=1*Time.deltaTime;
					EnableNitros=true;
					ShowNitroFire();
					// PlayBoostSound stops the boost sound restarting every frame while held; a
					// release clears it.
					if(PlayBoostSound==false)
					{
						AudioManagerScriptRef.BoostSound();
						PlayBoostSound=true;
					}
				}
			  }
				// Any touch ending, on either half, turns nitro off and switches back to the
				// engine sound.
				if(touch.phase==TouchPhase.Ended || touch.phase==TouchPhase.Canceled)//End
			    {
				  	EnableNitros=false;
					ShowNitroFire();		
					AudioManagerScriptRef.StopAllSound();
					AudioManagerScriptRef.BikeEngineSound();
					PlayBoostSound=false;
			    }				
			
				// The weapon model's visibility follows the saved bullet count on each touch
				// processed.
				if(PlayerPrefs.GetInt("BulletCount")>0)
				{
					weponstore.SetActiveRecursively(true);
				// Only a new touch on the right half fires, one bullet per tap.
				if(touch.phase==TouchPhase.Began && touch.position.x > Screen.width/2)
			    {
					// The bullet spawns 0.34 above the car; the count drops by one in PlayerPrefs
					// and on the label, and the muzzle flash shows 0.6 ahead for 0.08 s.
					Instantiate(Bullet,transform.position+new Vector3(0,.34f,0),Quaternion.identity);
					int bullet=PlayerPrefs.GetInt("BulletCount");
					bullet=bullet-1;
					BulletCountInGame.text=bullet.ToString();
					PlayerPrefs.SetInt("BulletCount",bullet);
					GunMuzzleFlash.transform.position=transform.position+new Vector3(0,.34f,.6f);
					GunMuzzleFlash.SetActiveRecursively(true);
					Invoke("DeactivateGunMuzzle",.08f);
					
			    }
				}else
				{
					weponstore.SetActiveRecursively(false);
				}
			
			  }
	}
	
	void MouseControl()
	{
		// GetMouseButton is true on every frame the button is held, so holding on the right half
		// fires one bullet per frame until the count reaches 0.
		if(Input.GetMouseButton(0))
		{
				if( Input.mousePosition.x > Screen.width/2 )
			    {
					if(PlayerPrefs.GetInt("BulletCount")>0)
					{
						weponstore.SetActiveRecursively(true);
					
					Instantiate(Bullet,transform.position+new Vector3(0,.34f,0),Quaternion.identity);
					int bullet=PlayerPrefs.GetInt("BulletCount");
					bullet=bullet-1;
					BulletCountInGame.text=bullet.ToString();
					PlayerPrefs.SetInt("BulletCount",bullet);
					GunMuzzleFlash.transform.position=transform.position+new Vector3(0,.34f,.6f);
					GunMuzzleFlash.SetActiveRecursively(true);
					Invoke("DeactivateGunMuzzle",.08f);
					}else
					{
						weponstore.SetActiveRecursively(false);
					}
					
			    }
		}
		if(Input.GetMouseButton(0))
		{
				if( Input.mousePosition.x < Screen.width/2)
				{
					
					nitrosValue -=1*Time.deltaTime;
					EnableNitros=true;
					ShowNitroFire();
					if(PlayBoostSound==false)
					{
						AudioManagerScriptRef.BoostSound();
						PlayBoostSound=true;
					}
					// Returning skips the release check for as long as the left half is held.
					return;
				}
		}
		if(Input.GetMouseButtonUp(0))//End
			    {
					// A release turns nitro off only when the pointer is on the left half.
					if( Input.mousePosition.x < Screen.width/2)
					{
						EnableNitros=false;
						ShowNitroFire();		
						AudioManagerScriptRef.StopAllSound();
						AudioManagerScriptRef.BikeEngineSound();
						PlayBoostSound=false;
					}
			    }
		
	}
	
	void ShowNitroFire()
	{
		// Shows or hides both flame objects to match EnableNitros at the time of the call.
		if(EnableNitros==true)
		{
			nitroFire1.SetActiveRecursively(true);
			nitroFire2.SetActiveRecursively(true);
		}else
		{
			nitroFire1.SetActiveRecursively(false);
			nitroFire2.SetActiveRecursively(false);
		}
		
	}
	/// <summary>
	/// Changes speed by fixed steps per frame, not scaled by deltaTime: +0.05 toward NormalSpeed, a
	/// further +0.1 toward NitroSpeed with nitro on, and -0.1 back down to NormalSpeed with it off.
	/// From rest, reaching 13 takes 260 frames; below NormalSpeed with nitro on, both steps apply
	/// for 0.15 a frame.
	/// </summary>
	void SetSpeed()
	{
		
		
		if(speed < NormalSpeed)
		{
			speed+=0.05f;
		}
		if(EnableNitros==true)
		{
			if(speed < NitroSpeed)
			{
				speed+=0.1f;
			}
		}else
		{
			if(speed>NormalSpeed)
			{
				speed-=0.1f;
			}
		}
		
	}
}
