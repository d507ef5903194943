/*
 * Serializable record pairing a laugh animation clip with its audio clip and playback pitch, set
 * through one constructor.
 */
using UnityEngine;


[System.Serializable]
public class LaughingAnimation {
	public AnimationClip laughAnim;
	public AudioClip laughAudio;
	public float laughPitch; 

	public LaughingAnimation(AnimationClip laughAnimDef, AudioClip laughAudioDef, float laughPitchDef) {
		this.laughAnim = laughAnimDef;
		this.laughAudio = laughAudioDef;
		this.laughPitch = laughPitchDef;
	}
}
