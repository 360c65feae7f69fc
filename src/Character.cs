/*
 * Controls the rider on three lanes through swipe gestures: up jumps, down ducks, and left and
 * right start a lane change. Swipes only set flags and play animations. Update then moves the
 * transform each frame until it passes the lane's x bound, snaps it to that bound and updates
 * idPos. Invoke calls Ride after a cooldown to end a jump or duck. Once isDead is set, swipes are
 * ignored and Update only lets device tilt push the spine body.
 */
using UnityEngine;

public class Character : MonoBehaviour {

	public HorseAuto horseAuto;

	public GameObject targetToAnim;
	public GameObject camera;

	public bool isAuto;
	public bool isSpedPu;

	public float sideSpeed;
	public GameObject cameraGo;
	public GameObject characterGo;
	public GameObject horseGo;
	public float leftMax;
	public float rightMax;
	public Transform leftPos;
	public Transform rightPos;
	public Transform middlePos;
	public GameObject characterHead;
	public AudioSource horseSource;
	public MiscPOsitioner miscPos;


	public string ridingAnim;
	public string downAnim;
	public string upAnim;

	public float jumpForce;
	public float jumpCoolDown;

	public float downCoolDown;

	public float accSpeed;

	public float accThreshold;
	private float moveX;

	public RagdollSystem  rSystem;

	bool isJumping;
	bool isDown;

	/// <summary>
	/// Current lane: -1 left, 0 middle, 1 right. Left refuses at -1 and Right refuses at 1, which
	/// keeps the value in range.
	/// </summary>
	int idPos;

	/// <summary>
	/// Set while a lane change is moving; Left refuses while goRight is set and Right refuses while
	/// goLeft is set.
	/// </summary>
	bool goLeft;
	bool goRight;

	bool allowRigth = true; 
	bool allowLeft = true;

	public bool canTilt  = true; 

	private float acc;

	public GameObject pjShadowPos;
	public GameObject charShadow;
	public GameObject pjShadow;
	public Rigidbody spineBody;

	private bool _isDead;
	public AudioClip audioSwipe;

	public bool isDead
	{
		get
		{
			return _isDead;
		}
		set
		{
			_isDead = value;
		}
	}

	// Use this for initialization
	void Start () 
	{
		isDead = false;


		rSystem.DeactivateRagdoll();
		// The camera is looked up by the MainCamera tag, which replaces any value set in the
		// inspector.
		camera = GameObject.FindWithTag("MainCamera");

	}

	public void SuscribeEvents()
	{
		// EasyTouch.On_SwipeEnd is static, so it keeps calling OnSwipe until UnsuscribeEevents
		// runs; the two calls must be paired.
		EasyTouch.On_SwipeEnd += OnSwipe;

	}
	
	public void UnsuscribeEevents()
	{
		EasyTouch.On_SwipeEnd -=  OnSwipe;
	}
	
	void OnSwipe(Gesture gest)
	{
		if(isDead)
			return;


		switch(gest.swipe)
		{		
		case EasyTouch.SwipeType.Up:
			Up();
			break;

		case EasyTouch.SwipeType.Left:
			Left();
			break;
			
		case EasyTouch.SwipeType.Right:
			Right();
			break;		


		
		case EasyTouch.SwipeType.Down:
			Down();
			break;
		}

	}
	
	// Update is called once per frame
	void Update () 
	{

					// The ground shadow is placed at a fixed height even before the game starts.
					pjShadow.transform.position = new Vector3(pjShadowPos.transform.position.x, 
		                                          -4.62f, 
		                                          pjShadowPos.transform.position.z);

		if(!GameController.instance.isGameStarted)
			return;


			
				
		charShadow.transform.position = new Vector3(transform.position.x, 
		                                            -4.5f, 
		                                            transform.position.z);

					pjShadow.transform.position = new Vector3(pjShadowPos.transform.position.x, 
		                                          -4.62f, 
		                                          pjShadowPos.transform.position.z);

			if(isDead)
		{	
			if(canTilt)
			{
				// Vector3.left * -1000 points right, so a tilt x of 0.5 pushes with 500 along +x
				// and a tilt of -0.5 pushes with 500 along -x.
				spineBody.AddForce(Vector3.left * -1000 * Input.acceleration.x);
			}

			pjShadow.transform.position = new Vector3(pjShadowPos.transform.position.x, 
		                                          -4.62f, 
		                                          pjShadowPos.transform.position.z);


			// A dead rider skips the lane movement below.
			return;
		}



				// Example from the middle lane: with idPos 0, goLeft moves the rider until
				// localPosition.x drops below leftMax. Then x snaps to leftMax, goLeft clears and
				// idPos becomes -1. From idPos 1 the bound is 0 and idPos becomes 0.
				if(goLeft)
				{
			if(idPos == 0)
			{
				if(transform.localPosition.x >= leftMax)
				{
					// Auto mode moves five times faster: with sideSpeed 2 and a 0.02 s frame, that
					// is 0.2 per frame instead of 0.04.
					if(isAuto)
						transform.Translate(transform.right * -sideSpeed * Time.deltaTime * 5);
					else
						transform.Translate(transform.right * -sideSpeed * Time.deltaTime);
				}
				else
				{
					goLeft = false;
					transform.localPosition = new Vector3(leftMax, 
					                                      transform.localPosition.y, 
					                                      transform.localPosition.z);
					
					idPos--;
				}
			}
			else if(idPos == 1)
			{
				if(transform.localPosition.x >= 0)
				{
					if(isAuto)
						transform.Translate(transform.right * -sideSpeed * Time.deltaTime * 5);
					else
						transform.Translate(transform.right * -sideSpeed * Time.deltaTime);
				}
				else
				{
					goLeft = false;
					transform.localPosition = new Vector3(0, 
					                                      transform.localPosition.y, 
					                                      transform.localPosition.z);
					
					idPos--;
				}
			}

					}

		
		if(goRight)
		{
			
			
			// Mirrors the left case: from -1 the bound is 0 and from 0 it is rightMax, and each
			// case ends with a snap and idPos++.
			if(idPos == -1)
			{

				if(transform.localPosition.x <= 0)
				{
					if(isAuto)
						transform.Translate(transform.right * sideSpeed * Time.deltaTime * 5);
					else
						transform.Translate(transform.right * sideSpeed * Time.deltaTime);
				}
				else
				{
					transform.localPosition = new Vector3(0, 
					                                      transform.localPosition.y, 
					                                      transform.localPosition.z);
					
					goRight = false;
					
					idPos++;
				}
			}
			else if(idPos == 0)
			{
				
				if(transform.localPosition.x <= rightMax)
				{
					if(isAuto)
						transform.Translate(transform.right * sideSpeed * Time.deltaTime * 5);
					else
						transform.Translate(transform.right * sideSpeed * Time.deltaTime);
					
					
				}
				else
				{
					goRight = false;
					
					
					transform.localPosition = new Vector3(rightMax, 
					                                      transform.localPosition.y, 
					                                      transform.localPosition.z);
					
					idPos++;
				}
			}	

						
			
			
		}


		// Keeps targetToAnim's y and z at 0 while the game runs and the rider is alive, and leaves
		// its x free.
		targetToAnim.transform.position = new Vector3(targetToAnim.transform.position.x, 0, 0);

	}

	public void Up()
	{
		if(isJumping)
		{
			return;
		}

		// isJumping blocks further jumps, ducks and lane changes until Ride clears it.
		isJumping = true;

		SoundManager.instance.PlaySound(audioSwipe);

		rigidbody.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);

		characterGo.animation.Play(upAnim);
		horseGo.animation.Play("Up");

		// Ride is called by name after jumpCoolDown seconds, so renaming Ride breaks this call and
		// the one in Down.
		Invoke("Ride", jumpCoolDown);
	}

	public void Down()
	{

		// Ducking does not set isJumping, so swipes during a duck are still accepted and a second
		// Ride may be scheduled.
		if(isJumping)
			return;

		SoundManager.instance.PlaySound(audioSwipe);

		characterGo.animation.CrossFade(downAnim, 0.1f);

		Invoke("Ride", downCoolDown);
	}

	public void Right()
	{
		if(isJumping)
			return;

		if(goLeft)
			return;

		if(idPos == 1)
			return;

		SoundManager.instance.PlaySound(audioSwipe);

		// Only one of these two checks matches; the lane animation and the Update movement both
		// start from the current idPos.
		if(idPos == -1)
		{
			targetToAnim.animation.Play("LtM");
		}
		if(idPos == 0)
		{
			targetToAnim.animation.Play("MtR");
		}

		goRight = true;

		animation.Play("MiddleToRight");
	}

	public void Left()
	{
		if(isJumping)
			return;

		if(goRight)
			return;	

		if(idPos == -1)
			return;
		
		SoundManager.instance.PlaySound(audioSwipe);

		if(idPos == 1)
		{
			targetToAnim.animation.Play("RtM");
		}
		if(idPos == 0)
		{
			targetToAnim.animation.Play("MtL");
		}
		goLeft = true;

		animation.Play("MiddleToLeft");
	}

	public void Ride()
	{
		// isJumping is cleared even when the rider is dead, before the early return.
		isJumping = false;

		if(isDead)
			return;

		characterGo.animation.CrossFade(ridingAnim, 0.1f);
		horseGo.animation.CrossFade("Ride");
	}


}
