/*
 * Swaps the renderer's material between Mats[0] and Mats[1] each second, as IndicatorOn and
 * IndicatorOff schedule each other through Invoke.
 */
using UnityEngine;

public class test : MonoBehaviour {

	public GameObject prefab;
	private GameObject colNew;

	private Vector3 pos;

	public Material[] Mats;

	float x=0;
	int coinZ=0;

	void Start () {
		Invoke("IndicatorOn",0);

	}
	
	void Update () {
	
	}

	void IndicatorOn () {
		renderer.material=Mats[0];
		Invoke("IndicatorOff",1);
	}
	void IndicatorOff () {
		renderer.material=Mats[1];
		Invoke("IndicatorOn",1);
	}

	void StopIndicator () {
	}

	public Vector3 getSinPosition()
	{
		Vector3 pos = Vector3.zero;
		
		// The previous x feeds back in, so repeated calls drift even with equal frame times.
		x = Mathf.Sin( Time.deltaTime * Mathf.Sin(Time.deltaTime *5.0f) *  Mathf.Sin(Time.deltaTime *2) )  + Mathf.Sin( Time.deltaTime + 6 + x );

		pos = new Vector3(x, 0, coinZ);
		Debug.Log("X: "+pos);

		// Each call places the next position one unit further along z.
		coinZ = coinZ + 1;

		return pos;
	}

}
