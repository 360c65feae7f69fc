/*
 * Keeps one coin and one gold particle object. Each is moved to wherever it is needed and later
 * parked far away at poolPos instead of being created again. Explosions are cloned fresh on every
 * call. instance is set in Awake.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour {
	public static ParticleManager instance;
	public GameObject coinParticle;
	public GameObject explosionParticle;
	public GameObject goldParticle;
	Vector3 poolPos = new Vector3(1000, 1000, 1000);

	void Awake() {
		instance = this;
	}

	public void SetCoinParticle(Vector3 pos){
		coinParticle.transform.position = pos;
	}

	public void SetExplosionparticle(Vector3 pos){
		GameObject go = Instantiate(explosionParticle.gameObject) as GameObject;
		go.transform.position = pos;
	}

	public void SetGoldparticle(Vector3 pos){
		goldParticle.transform.position = pos;
	}

	public void SendToPool(){
		SendToPool(coinParticle);
		SendToPool(goldParticle);
	}

	void SendToPool(GameObject go){
		go.transform.position = poolPos;
	}
}
