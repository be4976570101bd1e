using UnityEngine;

/// <summary>
/// Animation calls that reveal the store, then the leaderboard button.
/// </summary>
public class MenuRightBtnAnimScript : MonoBehaviour {
	
	public GameObject SettingButton;
	public GameObject StoreButton;
	public GameObject LeaderBoardButton;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void FirstAnim()
	{
		StoreButton.SetActiveRecursively(true);
	}
	void SecondAnim()
	{
		LeaderBoardButton.SetActiveRecursively(true);
	}
	void ThirdAnim()
	{
	}
}
