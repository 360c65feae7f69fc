/*
 * Reacts to physics contacts on either the character's body or another body once the game has
 * started, telling layers apart through the LayerManager taken from GameController in Start.
 * OnCollisionEnter plays hit, explosion and scream sounds, turns on bullet time and launches the
 * ragdoll through RagdollSystem. OnTriggerEnter handles dynamite and TNT launches, animation
 * triggers, pickups and the upward obstacle. OnTriggerExit recycles track tiles through
 * TileManager, with canRecycle and a delayed AllowRecycle keeping recycles at least two seconds
 * apart.
 */
using UnityEngine;

public class Collisions : MonoBehaviour {

	public RagdollSystem rSystem;
	public bool isCharacter;
	public GameController gController;
	private LayerManager lManager;
	public ParticleSystem pSystemCins;
	public Character charScript;

	public AudioClip[] screamsAudio;
	public AudioClip explosionAudio;
	public AudioClip hitSound;

	/// <summary>
	/// Cleared after a recycle and set back by AllowRecycle two seconds later, so only one trigger
	/// exit per window creates a tile.
	/// </summary>
	private bool canRecycle = true;
	public GameObject headDust;


	void Start () {
		gController = GameController.instance;
		lManager = gController.lManager;
	}
	
	private void OnCollisionEnter(Collision c)
	{

        // Start assigns gController and then reads lManager from it, so a null controller stops
        // every layer lookup below.
        if(gController == null)
            return;

		if (!gController.isGameStarted)
			return;

		// The character's body reacts to floor and bottom explosions; other bodies react to bottom
		// explosions only while charScript is alive.
		if (isCharacter) {
			SoundManager.instance.PlaySound(hitSound);
			if(c.gameObject.layer == lManager.FLOOR)
			{
				// Floor contact stops tilting and spawns dust at the head's position.
				charScript.canTilt = false;
				Instantiate(headDust, charScript.characterHead.transform.position, Quaternion.identity);
			}
			if(c.gameObject.layer == lManager.DOWNEXPLO_LAYER)
			{
				SoundManager.instance.PlaySound(explosionAudio);
				// Integer Random.Range excludes the upper bound, so rand runs from 0 to Length-1,
				// and the clip array must not be empty.
				int rand = Random.Range (0,screamsAudio.Length);
				SoundManager.instance.PlaySound(screamsAudio[rand] , 0.3f);

				StartBulletTime();

				rSystem.FlyFoward();
				rSystem.characterExplosion.Invoke();
				charScript.horseGo.animation.Play("Idle");
				ParticleManager.instance.SetExplosionparticle(c.gameObject.transform.position);
            }
        }
        else if (!charScript.isDead)
        {
            if (c.gameObject.layer == lManager.DOWNEXPLO_LAYER) {
                StartBulletTime();
                SoundManager.instance.PlaySound(explosionAudio);
                int rand = Random.Range(0, screamsAudio.Length);
                SoundManager.instance.PlaySound(screamsAudio[rand], 0.4f);
                rSystem.FlyFoward();
                charScript.horseGo.animation.Play("Idle");
                ParticleManager.instance.SetExplosionparticle(c.gameObject.transform.position);
            }
		}

		// Checked after the explosion branches and read from the shared CharacterReference, not
		// from charScript, so a bottom obstacle launches only a living character.
		if (CharacterReference.characterReference.isDead)
			return;


		// A bottom obstacle plays its scream at volume 1, against 0.3 or 0.4 for the explosion
		// screams.
		if(c.gameObject.layer == lManager.DOWNO_LAYER)
		{

			int rand = Random.Range (0,screamsAudio.Length);
			SoundManager.instance.PlaySound(screamsAudio[rand] , 1);

            StartBulletTime();
			charScript.horseGo.animation.Play("Idle");
			rSystem.FlyFoward();
        }
	}

	
	/// <summary>
	/// Called by name through Invoke 0.4 seconds after an upward obstacle hit, so renaming it
	/// breaks that call.
	/// </summary>
	private void StopHorse(){
		charScript.horseGo.animation.Play("Idle");
		charScript.horseAuto.speed = 0;
	}


	void StartBulletTime()
	{
		GameController.instance.BulletTime(true);
	}

	private void OnTriggerEnter(Collider c)
	{

		if (gController == null || !gController.isGameStarted)
			return;
		

		// Dynamite and TNT launch only an already dead character; disabling the hit collider keeps
		// one barrel from firing twice.
		if (isCharacter && CharacterReference.characterReference.isDead) {

			if(c.gameObject.layer == lManager.DINAMYTE)
			{
				SoundManager.instance.PlaySound(explosionAudio);
				ParticleManager.instance.SetExplosionparticle(c.gameObject.transform.position);
				rSystem.DinamiteFly();
				c.collider.enabled = false;
			}

			if(c.gameObject.layer == lManager.TNT_BARREL)
			{
				SoundManager.instance.PlaySound(explosionAudio);
				ParticleManager.instance.SetExplosionparticle(c.gameObject.transform.position);
				rSystem.TntFly();
				c.collider.enabled = false;
			}
		}


		if(isCharacter && c.gameObject.layer == lManager.TRIGGERANIM)
		{
			c.gameObject.GetComponent<AnimationEventListener>().ExecuteParticles();
		}
		




		// Pickups are collected by a dead character's body or by any non-character body, and each
		// pickup returns so the obstacle checks are skipped.
		if (isCharacter && CharacterReference.characterReference.isDead) {
			if (c.gameObject.layer == lManager.COIN_LAYER) {
				Recollectable.instance.AddCoin (1);
				c.gameObject.SetActive (false);
				ParticleManager.instance.SetCoinParticle(c.gameObject.transform.position);
				return;
			} else if (c.gameObject.layer == lManager.SHERRIF_LAYER) {
				Recollectable.instance.AddSheriffStar ();
				c.gameObject.SetActive (false);
				return;
			}
			else if (c.gameObject.layer == lManager.GOLD_LAYER) {
				Recollectable.instance.AddCoin (5);
				c.gameObject.SetActive (false);
				ParticleManager.instance.SetGoldparticle(c.gameObject.transform.position);
				return;
			}
		}
		

		if (!isCharacter) {
			if (c.gameObject.layer == lManager.COIN_LAYER) {
				Recollectable.instance.AddCoin (1);
				c.gameObject.SetActive (false);
				ParticleManager.instance.SetCoinParticle(c.gameObject.transform.position);
				return;
			} else if (c.gameObject.layer == lManager.SHERRIF_LAYER) {
				Recollectable.instance.AddSheriffStar ();
				c.gameObject.SetActive (false);	
				return;
			}
			else if (c.gameObject.layer == lManager.GOLD_LAYER) {
				Recollectable.instance.AddCoin (5);
				c.gameObject.SetActive (false);
				ParticleManager.instance.SetGoldparticle(c.gameObject.transform.position);
				return;
			}
		}



		// The upward obstacle is ignored while dead or during the speed power-up.
		if (CharacterReference.characterReference.isDead)
			return;
		if (CharacterReference.characterReference.isSpedPu)
			return;
			

		if(c.gameObject.layer == lManager.UPO_LAYER)
		{

			StartBulletTime();
			// FlyBackward starts at once, and the horse is stopped 0.4 seconds later.
			Invoke("StopHorse",.4f);
			rSystem.FlyBackward();
		}
	}

	private void OnTriggerExit(Collider c)
	{

		if (gController == null || !gController.isGameStarted)
			return;
				

		// Leaving a tile's recycle trigger recycles one tile and creates the next.
		if(isCharacter && canRecycle && c.gameObject.layer == lManager.RECYCLETILE_LAYER)
		{
			TileManager.instance.Recycle();
			TileManager.instance.CreateTile();
			// Disabling the trigger keeps a second exit from the same tile from recycling again.
			c.enabled = false;
			canRecycle = false;

			Invoke("AllowRecycle",2);
		}
	}

	private void AllowRecycle()
	{
		canRecycle = true;
	}
}
