// Stand-in for the NerdFlurry analytics plug-in: each call prints one line with what it was given.
using UnityEngine;

public class NerdFlurry
{
	public void StartSession(string apiKey) { Debug.Log("NerdFlurry.StartSession " + apiKey); }
	public void LogEvent(string eventName, bool timed) { Debug.Log("NerdFlurry.LogEvent " + eventName + " timed=" + timed); }
	public void EndTimedEvent(string eventName) { Debug.Log("NerdFlurry.EndTimedEvent " + eventName); }
	public void EndSession() { Debug.Log("NerdFlurry.EndSession"); }
}
