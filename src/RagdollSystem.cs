/*
 * Turns the animated rider into a physics ragdoll and throws it. Each Fly method and HoleDown
 * first calls ActivateRagdoll, which marks the character dead, stops the horse sound and the
 * animation, raises characterDead, frees the bones and detaches them from the parent. The method
 * then applies random impulses to bones found by name. Half a second later WaitBody lets
 * FixedUpdate watch the first body until it settles; at that point bodyOntheGround fires and
 * DeactivateRagdoll freezes the bones again.
 */
using UnityEngine;
using System;

public class RagdollSystem : MonoBehaviour {
	/// <summary>
	/// Per-axis upper speed limit below which rBodies[0] counts as at rest in FixedUpdate.
	/// </summary>
	public float sleepRigidBody;
	public Rigidbody[] rBodies;
	public RandomsRagdoll rRagdollFloat;
	public Collider horseCollider;
	public HorseAuto hAuto;
	bool bodyStatic;
	public Action characterExplosion;

	public Collider[] colliders;

	public static event Action bodyOntheGround;
	public static event Action characterDead;

	public GameController gController;

	void Start () {
		gController = GameController.instance;
	}
	
	/// <summary>
	/// Min and max pairs set in the Inspector for the random impulses. Each pair feeds
	/// UnityEngine.Random.Range, which includes both ends for floats.
	/// </summary>
	[Serializable]
	public class RandomsRagdoll
	{
		public float minUpMultipler;
		public float maxUpMultipler;

		public float minSpineRagdollImpulse;
		public float maxSpineRagdollImpulse;

		public float minHeadRagdollImpulse;
		public float maxHeadRagdollImpulse;

		public float minPelvisRagdollImpulse;
		public float maxPelvisagdollImpulse;
		
		public float minShoulderRagdollImpulse;
		public float maxShoulderRagdollImpulse;
		
		public float minDinamiteRagdollImpulse;
		public float maxDinamiteRagdollImpulse;
		
		public float minTntRagdollImpulse;
		public float maxTntRagdollImpulse;
	}

	/// <summary>
	/// Head and pelvis each draw their own impulse, pushed forward by that impulse and upward by
	/// impulse times multiplyer. For impulse 10 and multiplyer 1.5, the force is (0, 15, 10). This
	/// is the only launch method that sets the horse speed to 0.
	/// </summary>
	public void FlyFoward(){
		ActivateRagdoll();
		hAuto.speed = 0;
		float multiplyer = UnityEngine.Random.Range(rRagdollFloat.minUpMultipler, 
		                                            rRagdollFloat.maxUpMultipler);
		foreach(Rigidbody rBody in rBodies){

			if(rBody.name == "Bip001 Head"){
					float impulse = UnityEngine.Random.Range(rRagdollFloat.minHeadRagdollImpulse, 
					                                    rRagdollFloat.maxHeadRagdollImpulse);
					rBody.AddForce(Vector3.forward * impulse + Vector3.up * impulse * multiplyer, ForceMode.Impulse);
			}

			// -------------------------------Pelvis
			if(rBody.name == "Bip001 Pelvis"){
				float impulse = UnityEngine.Random.Range(rRagdollFloat.minPelvisRagdollImpulse, 
				                                            rRagdollFloat.maxPelvisagdollImpulse);
				rBody.AddForce(Vector3.forward * impulse + Vector3.up * impulse * multiplyer, ForceMode.Impulse);
			}

		}

	}

	/// <summary>
	/// Only the head is pushed, straight back along -z with no upward part.
	/// </summary>
	public void FlyBackward(){
		ActivateRagdoll();
		foreach(Rigidbody rBody in rBodies){

			if(rBody.name == "Bip001 Head"){
				rBody.collider.isTrigger = false;
				float impulse = UnityEngine.Random.Range(rRagdollFloat.minHeadRagdollImpulse, 
				                                            rRagdollFloat.maxHeadRagdollImpulse);
				rBody.AddForce(Vector3.forward * -impulse, ForceMode.Impulse);
			}
		
		}
	}

	/// <summary>
	/// The upward part here is multiplyer alone, not multiplied by impulse as it is in FlyFoward.
	/// </summary>
	public void HoleDown(){
		ActivateRagdoll();
		float multiplyer = UnityEngine.Random.Range(rRagdollFloat.minUpMultipler, 
		                                            rRagdollFloat.maxUpMultipler);
		foreach(Rigidbody rBody in rBodies){
			
			// -------------------------------Pelvis
						if(rBody.name == "Bip001 Pelvis"){
							float impulse = UnityEngine.Random.Range(rRagdollFloat.minPelvisRagdollImpulse, 
						                                            rRagdollFloat.maxPelvisagdollImpulse);
							rBody.AddForce(Vector3.forward * impulse + Vector3.up * multiplyer, ForceMode.Impulse);
						}
			
		}
	}

	/// <summary>
	/// One impulse and one multiplyer are drawn for the whole call, so pelvis and spine get the
	/// same force, with half the upward share that FlyFoward uses. TntFly does the same with the
	/// TNT range.
	/// </summary>
	public void DinamiteFly(){
		ActivateRagdoll();
		float multiplyer = UnityEngine.Random.Range(rRagdollFloat.minUpMultipler, 
		                                            rRagdollFloat.maxUpMultipler);
		float impulse = UnityEngine.Random.Range(rRagdollFloat.minDinamiteRagdollImpulse, 
		                                            rRagdollFloat.maxDinamiteRagdollImpulse);
		foreach(Rigidbody rBody in rBodies){
			if(rBody.name == "Bip001 Pelvis"){
				rBody.AddForce(Vector3.forward * impulse + Vector3.up * impulse * multiplyer * 0.5f, ForceMode.Impulse);
			}
			
			if(rBody.name == "Bip001 Spine"){
				rBody.AddForce(Vector3.forward * impulse + Vector3.up * impulse * multiplyer * 0.5f, ForceMode.Impulse);
			}
		
		}
	}

	public void TntFly(){
		ActivateRagdoll();
		float multiplyer = UnityEngine.Random.Range(rRagdollFloat.minUpMultipler, 
		                                            rRagdollFloat.maxUpMultipler);
		float impulse = UnityEngine.Random.Range(rRagdollFloat.minTntRagdollImpulse, 
		                                            rRagdollFloat.maxTntRagdollImpulse);
		foreach(Rigidbody rBody in rBodies){
			if(rBody.name == "Bip001 Pelvis"){
				rBody.AddForce(Vector3.forward * impulse + Vector3.up * impulse * multiplyer * 0.5f, ForceMode.Impulse);
			}
			
			if(rBody.name == "Bip001 Spine"){
				rBody.AddForce(Vector3.forward * impulse + Vector3.up * impulse * multiplyer * 0.5f, ForceMode.Impulse);
			}
			
		}
	}

	/// <summary>
	/// Runs through Invoke 0.5 s after ActivateRagdoll, so FixedUpdate does not test for rest while
	/// the thrown body is only starting to move.
	/// </summary>
	void WaitBody(){
		bodyStatic = true;
	}

	void FixedUpdate () {
		// Only rBodies[0] is tested, and each of its velocity components must lie between 0 and
		// sleepRigidBody inclusive. Clearing the flag makes the event fire once per activation.
		if(!bodyStatic) return;
		if(rBodies[0].velocity.x >= 0 && rBodies[0].velocity.x <= sleepRigidBody){
			if(rBodies[0].velocity.y >= 0 && rBodies[0].velocity.y <= sleepRigidBody){
				if(rBodies[0].velocity.z >= 0 && rBodies[0].velocity.z <= sleepRigidBody){
					DispatchBodyEvent();
					DeactivateRagdoll();
					bodyStatic = false;
				}
			}
		}
	}

	void DispatchBodyEvent(){
		if(bodyOntheGround == null) return;
		bodyOntheGround();
	}
	
	/// <summary>
	/// isDead is set before characterDead fires, so listeners and PlaceHolder already see the
	/// character as dead. Setting the parent to null stops the old parent's movement from carrying
	/// the bones.
	/// </summary>
	public void ActivateRagdoll(){
		CharacterReference.characterReference.isDead = true;
		CharacterReference.characterReference.horseSource.Stop();
		if(characterDead != null) characterDead();
		animation.Stop();

		float multiplyer = UnityEngine.Random.Range(rRagdollFloat.minUpMultipler, 
		                                            rRagdollFloat.maxUpMultipler);
		foreach(Rigidbody rBody in rBodies){
			if(rBody.name == "Bip001 Pelvis")
				rBody.constraints = RigidbodyConstraints.None;
			rBody.collider.isTrigger = false;
			rBody.useGravity = true;
			rBody.detectCollisions = true;
			rBody.isKinematic = false;
		}

		transform.parent = null;
		Invoke("WaitBody", 0.5f);
	}

	/// <summary>
	/// Every bone except the head stops colliding and gets sleepVelocity 1, and the pelvis is
	/// frozen. Every bone, the head included, becomes kinematic without gravity.
	/// </summary>
	public void DeactivateRagdoll(){
		foreach(Rigidbody rBody in rBodies){
			if(rBody.name != "Bip001 Head") {
				rBody.sleepVelocity = 1;
			if(rBody.name == "Bip001 Pelvis")
					rBody.constraints = RigidbodyConstraints.FreezeAll;
				rBody.detectCollisions = false;
			}
			rBody.isKinematic = true;
			rBody.useGravity = false;
		}
	}
}
