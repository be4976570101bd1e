/*
 * Looks up the Road_Platform component on the GameManager object when it starts.
 */
using UnityEngine;

public class Platform_Behaviour : MonoBehaviour
{
    private Road_Platform roadPlatform;

    private void Start()
    {
        this.roadPlatform = GameObject.Find("GameManager").GetComponent<Road_Platform>();
    }
}
