/*
 * Animation callbacks for the left menu buttons; FirstAnim reveals garageBtn, and the other two
 * steps change nothing.
 */
using UnityEngine;

public class MenuLeftBtnAnimScript : MonoBehaviour {

	public GameObject playBtn;
	public GameObject shareBtn;
	public GameObject moreappBtn;
	public GameObject garageBtn;
	
	void FirstAnim()
	{
		garageBtn.SetActiveRecursively(true);
	}
	void SecondAnim()
	{
	}
	void ThirdAnim()
	{
	}
	
}
