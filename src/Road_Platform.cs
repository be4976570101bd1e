/*
 * Builds the road ahead as a row of platform prefabs 5.85 units long along z, adding coins, enemy
 * cars and barricades as each platform is made. Two coroutines that restart themselves drop
 * power-ups and bullet pickups at the position of the next platform to be built, with power-up
 * timing taken from the player's NextPowerGenTime. Start also activates one of three car models
 * according to the saved PlayerId.
 */
using UnityEngine;
using System.Collections;

public class Road_Platform : MonoBehaviour {
	public GameObject BarricadeGO;
	public Transform BarricadeSpawnPoint;
	public GameObject[] Platform;
	public GameObject[] EnemyCars;
	public GameObject[] powerupArray;
	public GameObject[] coinAsset;
		
	int PlatformNo;
	int PlatformId;
	float PlatformLength;
	
	public int carPerPlatform=1;
	GameObject Player;
	
	Player_Behaviour PlayerBehaviourRef;
	/// <summary>
	/// x positions of the three lanes used for cars and bullet pickups.
	/// </summary>
	float[] lane={-1f,0,1f};
	/// <summary>
	/// Power-up x offsets, one drawn at random from all five.
	/// </summary>
	float[] powergenrationRoad={-0.1f,0.4f,0.25f,-0.4f,0.1f};
	public GameObject[] PlayersGO;
	
	public GameObject BulletPower;
	public static int i=12;
	float BulletTime;
	
	int pattern;
	void Start()
	{
		PlatformLength=5.85f;
	   Player=GameObject.Find("Player");
		PlayerBehaviourRef=Player.GetComponent<Player_Behaviour>();
		
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		
		// Builds platforms 0 to 10 up front, the last one starting at z 58.5.
		for(int i=0;i<=10;i++)
		{
			GeneratePlatform();
		}
		StartCoroutine(GetPowerUps(10));
		
		StartCoroutine(GetBullets(Random.Range(120,180)));
		
		// Ids other than 0, 1 and 2 match no case and leave the models as they are set in the
		// scene.
		switch(PlayerPrefs.GetInt("PlayerId"))
		{
			case 0:
					PlayersGO[0].SetActiveRecursively(true);
					PlayersGO[1].SetActiveRecursively(false);
					PlayersGO[2].SetActiveRecursively(false);
						break;
			case 1:
					PlayersGO[0].SetActiveRecursively(false);
					PlayersGO[1].SetActiveRecursively(true);
					PlayersGO[2].SetActiveRecursively(false);
						break;
			case 2:
					PlayersGO[0].SetActiveRecursively(false);
					PlayersGO[1].SetActiveRecursively(false);
					PlayersGO[2].SetActiveRecursively(true);
						break;
		}
		
	}
	
	public void GeneratePlatform()
	{
		
		// Platform number PlatformNo sits at z PlatformNo*5.85, e.g. number 4 at 23.4.
		GameObject road=(GameObject)Instantiate(Platform[PlatformId],new Vector3(0,0,PlatformNo*PlatformLength),Quaternion.identity);
		
		// Coins go on platforms 7, 14, 21 and so on.
		if(PlatformNo%7==0 && PlatformNo!=0)
		{
			
			CreateCoins(road.transform.FindChild("ObjectsSpawnPoint").transform.position);
		}
		// Cars go on platforms 4, 8, 12 and so on; platform 0 is excluded by the > 3 test.
		if(PlatformNo>3 && PlatformNo%4==0)
		{
			GetCars();
			
		}
		if(road.transform.FindChild("BarricadeSpawnPoint"))
		{
			GetBarricadeCollider(road);
		}
		
		PlatformNo++;
		if(PlatformNo%10==0)
		{
			// After every tenth platform a new prefab index from 0 to 2 is drawn for the next ten;
			// integer Random.Range excludes 3, so Platform needs at least three entries.
			PlatformId = Random.Range(0,3);	
		}
	}
	
	IEnumerator GetPowerUps(float Delay)
	{
		yield return new WaitForSeconds(Delay);
		
		// z is PlatformNo*PlatformLength, the start of the next platform to be built.
		CreatePowerUp(powerupArray[Random.Range(0,powerupArray.Length)],new Vector3(powergenrationRoad[Random.Range(0,5)],0.3f,PlatformNo*PlatformLength));
			
		// The next delay falls between NextPowerGenTime and 10 s more; e.g. 20 gives 20 to 30 s.
		float PowerUpGenTime=Random.Range(PlayerBehaviourRef.NextPowerGenTime,PlayerBehaviourRef.NextPowerGenTime+10f);
		
		StartCoroutine(GetPowerUps(PowerUpGenTime));
		
	}
	void GetCars()
	{
		 for(int i=0;i<carPerPlatform;i++)
		 {
		 	// Each car is one of the first three EnemyCars entries in a random lane, so two cars
		 	// may share a lane.
		 	Instantiate(EnemyCars[Random.Range(0,3)],new Vector3(lane[Random.Range(0,3)],0,PlatformNo*PlatformLength),Quaternion.identity);
			
		 }
	}
	
	IEnumerator GetBullets(float Delay)
	{
		yield return new WaitForSeconds(Delay);
		
		// A random one of the three lanes.
		Instantiate(BulletPower,new Vector3(lane[Random.Range(0,3)],0,PlatformNo*PlatformLength),Quaternion.identity);
		
		// 40% of the time the next bullet pickup waits 180 to 239 s, otherwise 120 to 179 s.
		if(Random.value>0.6f)
		{
			BulletTime=Random.Range(180,240);
		}else
		{
			BulletTime=Random.Range(120,180);
		}
		
		StartCoroutine(GetBullets(BulletTime));
	}
	
	public void CreateCoins(Vector3 pos)
	{
		pattern=Random.Range(0,coinAsset.Length);
		// Draws again until an inactive pattern comes up, so at least one pattern must be inactive
		// on each call.
		while(coinAsset[pattern].active)
		{
			pattern=Random.Range(0,coinAsset.Length);
		}
		// Placed 1.3 units to the left of the spawn point.
		coinAsset[pattern].transform.position=pos-new Vector3(1.3f,0,0);
	
		coinAsset[pattern].SetActiveRecursively(true);
	}
	public void CreatePowerUp(GameObject powerup,Vector3 position)
	{
		Instantiate(powerup,position, Quaternion.identity);
	}
	
	void GetBarricadeCollider(GameObject LastTrack)
	{
		Vector3 lastPos=LastTrack.transform.FindChild("BarricadeSpawnPoint").transform.position;
		
		Instantiate(BarricadeGO,new Vector3(lastPos.x,lastPos.y,lastPos.z),Quaternion.identity);
	}
	
}
