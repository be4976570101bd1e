using UnityEngine;

/// <summary>
/// Holds no behaviour; it only attaches to the rate dialog.
/// </summary>
public class RateThisAppScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
