/*
 * Plays a four-step 1-2-3-Go countdown, showing one tweened label at a time with a matching sound.
 * Enabling the object starts the first step. ActivateLabelTwo, ActivateLabelThree, ActivateLabelGo
 * and DeactiveObject are the later steps, called in that order, and each hides the previous label.
 * The last step starts the game and disables the window so a later enable replays the sequence.
 */
using UnityEngine;

public class CountDownScript : MonoBehaviour {

	public UITweener OneLabelTweener;
	public UITweener TwoLabelTweener;
	public UITweener ThreeLabelTweener;
	public UITweener GoLabelTweener;

	public ClickManager_Control ClickManagerRef;
	public AudiomanagerScript AudiomanagerScriptRef;

	public GameObject PauseButton;

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable()
	{
		// Hides all four labels first, so a re-enable after an interrupted run starts from a clean
		// state.
		GoLabelTweener.gameObject.SetActiveRecursively(false);
		OneLabelTweener.gameObject.SetActiveRecursively(false);
		TwoLabelTweener.gameObject.SetActiveRecursively(false);
		ThreeLabelTweener.gameObject.SetActiveRecursively(false);
		OneLabelTweener.gameObject.SetActiveRecursively(true);
		AudiomanagerScriptRef.Start3();
		OneLabelTweener.Play(true);
		OneLabelTweener.Reset();
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void ActivateLabelTwo()
	{	
		OneLabelTweener.gameObject.SetActiveRecursively(false);
		TwoLabelTweener.gameObject.SetActiveRecursively(true);
		AudiomanagerScriptRef.Start2();
		TwoLabelTweener.Play(true);
		TwoLabelTweener.Reset();

	}

	public void ActivateLabelThree()
	{
		TwoLabelTweener.gameObject.SetActiveRecursively(false);
		ThreeLabelTweener.gameObject.SetActiveRecursively(true);
		AudiomanagerScriptRef.Start1();
		ThreeLabelTweener.Play(true);
		ThreeLabelTweener.Reset();
		
	}

	public void ActivateLabelGo() 
	{
		ThreeLabelTweener.gameObject.SetActiveRecursively(false);
		GoLabelTweener.gameObject.SetActiveRecursively(true);
		AudiomanagerScriptRef.StartGo();
		GoLabelTweener.Play(true);
		GoLabelTweener.Reset();
	}



	public void DeactiveObject()
	{
		Invoke("AfterSomeTime",0.2f);
		// The game is set running right away. The Go label and the window are removed 0.2 s later.
		ClickManagerRef.OnButtonPlayOn();
	}
	void AfterSomeTime()
	{
		GoLabelTweener.gameObject.SetActiveRecursively(false);
		
		PauseButton.SetActiveRecursively(true);
		// Turning this object off means the next enable triggers OnEnable again and replays the
		// countdown.
		this.gameObject.SetActiveRecursively(false);
	}

}
