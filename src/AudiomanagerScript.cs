/*
 * Plays sound effects through the AudioSource on this GameObject, choosing clips from MyAudioClip
 * by fixed index. Short effects use PlayOneShot, which layers over whatever is already playing.
 * The boost and engine methods instead replace the source's own clip and loop it, so starting one
 * cuts off the other, and StopAllSound stops that looping clip.
 */
using UnityEngine;

public class AudiomanagerScript : MonoBehaviour {
   public AudioClip[] MyAudioClip=new AudioClip[7];
	 
	public void CoinSound() {
		
        audio.PlayOneShot(MyAudioClip[3]);
	}
	public void MagnetSound() {
		
        audio.PlayOneShot(MyAudioClip[5]);
	}
	public void SheildSound() {
		
        audio.PlayOneShot(MyAudioClip[4]);
	}
	public void HitSound() {
		
        audio.PlayOneShot(MyAudioClip[2]);
	}
    public void BoostSound()
    {

        audio.clip = MyAudioClip[1];
        audio.loop = true;
        audio.Play();
    }
	public void BikeEngineSound() {
		
        audio.clip = MyAudioClip[0];
        audio.loop = true;
        audio.Play();
	}
	 public void StopAllSound(){
        audio.Stop();
    }
    public void BackgoundSound() {
		
        audio.PlayOneShot(MyAudioClip[7]);
	}
    public void Start1() {      
        audio.PlayOneShot(MyAudioClip[6]);
    }
    public void Start2()
    {
        audio.PlayOneShot(MyAudioClip[7]);
    }
    public void Start3()
    {

        audio.PlayOneShot(MyAudioClip[8]);
    }
    public void StartGo()
    {
        audio.PlayOneShot(MyAudioClip[9]);
    }
   
}
