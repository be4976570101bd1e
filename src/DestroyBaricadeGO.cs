/*
 * Destroys its object once the main camera's z passes 12 units beyond the object's z.
 */
using System;
using UnityEngine;

public class DestroyBaricadeGO : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
        if (Camera.main.transform.position.z > (base.transform.position.z + 12f))
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }
}
