/*
 * Cleans up objects as they leave this trigger. Coin groups are deactivated and passed cars and
 * buses are destroyed. Leaving a tunnel entrance or exit requests a new platform.
 */
using System;
using UnityEngine;

public class PlayerRange : MonoBehaviour
{
    public Road_Platform RoadPlatform_ref;

    private System.Collections.IEnumerator DestroyPlatform(GameObject other)
    {
        yield return new WaitForSeconds(1.8f);
        // Destroys the whole hierarchy that holds the exited object, 1.8 seconds after the new
        // platform was requested.
        UnityEngine.Object.Destroy(other.transform.root.transform.gameObject);
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("CoinDeactive"))
        {
            other.transform.parent.gameObject.SetActiveRecursively(false);
        }
        if ((other.CompareTag("EnemyCar2") || other.CompareTag("EnemyCar")) || other.CompareTag("EnemyBus"))
        {
            UnityEngine.Object.Destroy(other.gameObject);
        }
        if (other.gameObject.CompareTag("TunnelEnter") || other.gameObject.CompareTag("TunnelExit"))
        {
            this.RoadPlatform_ref.GeneratePlatform();
            base.StartCoroutine(this.DestroyPlatform(other.gameObject));
        }
    }
}
