using UnityEngine;

/// <summary>
/// Plays the effects, the menu music and the ride music, each only while the player has it on.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager instance;

	public AudioSource musicAudioSource;
	public AudioSource ingameAudioSource;
	public AudioSource fxAudioSource;

	void Awake(){
		instance = this;
	}

	public void PlaySound(AudioClip clip){
		PlaySound(clip, 1);
	}

	public void PlaySound(AudioClip clip, float volume){
		if(!GameController.instance.userInfo.HasFxs) return;
		fxAudioSource.PlayOneShot(clip, volume);
	}

	public void PlayMusic(AudioClip clip){
		musicAudioSource.clip = clip;
		if(GameController.instance.userInfo.HasMusic)
			musicAudioSource.Play();
	}

	public void PlayInGameMusic(){
		if(GameController.instance.userInfo.HasMusic)
			ingameAudioSource.Play();
	}
}
