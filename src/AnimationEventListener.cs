/*
 * Public handlers that play sounds and particle effects, start the game and trigger the summary
 * screen's picture. gController is cached in Start from GameController.instance, so LaunchRide
 * must not run before Start.
 */
using UnityEngine;

public class AnimationEventListener : MonoBehaviour {

	public GameObject objectToAnim;
	public ParticleSystem [] particles;

	GameController gController;
	public Transform particlePos;
	public ParticleSystem explo1;
	public ParticleSystem explo2;

	public AudioClip audio;
	public SummaryScreen smScreen;

	// Use this for initialization
	void Start () {
		gController = GameController.instance;
	}

	public void ExecuteParticle(GameObject go)
	{
		SoundManager.instance.PlaySound(audio);
		GameObject newGo = Instantiate(go) as GameObject;
		newGo.transform.position = particlePos.position;
	}

	public void ExecuteParticles()
	{
		if(objectToAnim != null)
			objectToAnim.animation.Play(objectToAnim.animation.clip.name);

		foreach(ParticleSystem part in particles)
		{
			// With ints, Random.Range excludes the upper bound and gives 0 to 100. num > 50 passes
			// for 51 to 100, which is 50 of 101 values, so each system plays about half the time,
			// and each one that plays also plays the sound.
			int num = Random.Range(0, 101);

			if(num > 50)
			{
				SoundManager.instance.PlaySound(audio);
				part.Play();
			}

		}
	
	}

	public void LaunchRide()
	{

		SoundManager.instance.PlaySound(audio);
		
		// The horse sound plays only when effects are on, and it needs CharacterReference to have
		// been set.
		if(GameController.instance.userInfo.HasFxs)
			CharacterReference.characterReference.horseSource.Play();
		explo1.Play();
		explo2.Play();

		gController.StartGame();
	}

	public void TakePictureAndSend()
	{
		// TakePic is called only while the screen is posting an image.
		if(smScreen.postingImage)
			smScreen.TakePic();
	}
}
