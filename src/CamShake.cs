/*
 * Shakes this transform around the pose that Shake saves. Each frame while shake_intensity is
 * positive, it offsets the position within a sphere of that radius, jitters the rotation
 * components, and then lowers the intensity by shake_decay.
 */
using UnityEngine;

public class CamShake : MonoBehaviour {
	public float shake_decay;
	public float shake_intensity;
	Vector3 originPosition;
	Quaternion originRotation;
	
	void Update () {
		if (this.shake_intensity > 0){
			transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
			transform.rotation = new Quaternion(
			originRotation.x + Random.Range (-shake_intensity,shake_intensity) * .2f,
			originRotation.y + Random.Range (-shake_intensity,shake_intensity) * .2f,
			originRotation.z + Random.Range (-shake_intensity,shake_intensity) * .4f,
			originRotation.w + Random.Range (-shake_intensity,shake_intensity) * .2f);
			shake_intensity -= shake_decay;
		}
	}
	void Shake()
	{
		originPosition = transform.position;
		originRotation = transform.rotation;
		// With these values the shake lasts about 38 frames, since 0.15 / 0.004 = 37.5.
		shake_intensity = 0.15f;
		shake_decay = 0.004f;
	}
}
