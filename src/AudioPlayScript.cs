/*
 * Plays each effect on a new AudioSource added to this object, so effects can overlap. The current
 * pitch applies to live sources and later ones, and Update destroys sources once they stop.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioPlayScript : MonoBehaviour {


	private List<AudioSource> effectSources = new List<AudioSource>();
	private float pitch = 1.0f; 

	public void PlayEffect(AudioClip _clip)
	{
		AudioSource source = gameObject.AddComponent<AudioSource> ();
		source.clip = _clip;
		source.pitch = pitch;
		source.Play ();
		effectSources.Add (source);
	} 

	public void SetPlayEffectSpeed(float _speed)
	{
		pitch = _speed;
		for (int i = 0; i < effectSources.Count; i++) {
			effectSources[i].pitch = pitch;
		}
	}
	
	// Update is called once per frame
	void Update () { 
		//refresh,if play end, remove
		for (int i = effectSources.Count - 1; i > -1; i--) {
			// Walking backward keeps RemoveAt from shifting entries that have not been checked
			// yet. A paused source also reports not playing, so it is destroyed.
			if(effectSources[i].isPlaying == false)
			{
				Destroy(effectSources[i]);
				effectSources.RemoveAt(i);
			}
 		} 
	}

}
