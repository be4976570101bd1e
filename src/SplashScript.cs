using UnityEngine;
using System.Collections;

/// <summary>
/// Splash scene that moves to the main scene after one frame.
/// </summary>
public class SplashScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		StartCoroutine("NextScene");
			
	
	}
	
	// Update is called once per frame
	void Update()
	{

	}
	 IEnumerator NextScene()
	{
		// Waits one frame so the splash renders before loading.
		yield return null;
    	Application.LoadLevel("CarRacing");
	}

}
