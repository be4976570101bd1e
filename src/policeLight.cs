/*
 * Flashes two lights in turn: after 0.2 s the first turns on and the second off, after another 0.2
 * s they swap, and the coroutine starts itself again, so the cycle repeats every 0.4 s; Lights
 * needs at least two entries.
 */
using UnityEngine;
using System.Collections;

public class policeLight : MonoBehaviour {
	public GameObject[] Lights;
	void Start () {
		StartCoroutine(changeLight());
	}
	
	IEnumerator changeLight()
	{
		
		yield return new WaitForSeconds(0.2f);
		
		Lights[0].SetActiveRecursively(true);
		Lights[1].SetActiveRecursively(false);
		
		yield return new WaitForSeconds(0.2f);
		
		Lights[0].SetActiveRecursively(false);
		Lights[1].SetActiveRecursively(true);
		
		StartCoroutine(changeLight());
	}
}
