/*
 * Destroys its object once the main camera's z passes 3 units beyond the object's z.
 */
using System;
using UnityEngine;

public class DestroyCoinSet : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
        if (Camera.main.transform.position.z > (base.transform.position.z + 3f))
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }
}
