/*
 * Moves a CharacterController-driven animal from an on-screen joystick or the arrow keys, checked
 * once per FixedUpdate. The joystick angle picks one of four movement routines, with the keys as
 * fallback. Each routine plays an animation, starts the walk clip if nothing is playing, and moves
 * the body with gravity applied by hand. The flags fastState, btnAState and attackState are set by
 * the button handlers. They hold back normal walking, switch to the charge in ButtonAFun, and let
 * collisions damage Status components. deathState, set through AnimalDied, stops all input
 * handling.
 */
using UnityEngine;
using System.Collections;

public class PlayerControll : MonoBehaviour
{
	public float maxForwardSpeed = 6.0f; 
	public float maxBackwardSpeed = 3.0f;
	public float maxSidestepSpeed = 4.0f;
	public float maxRunSpeed = 15.0f;
	public JoystickCircle joystickCircle;
	public GameObject[] helpScreenItems;
	

	/// <summary>
	/// Set by a walking routine; when input stops, FixedUpdate uses it to replay Idle and clear the
	/// attack flags once, then resets it.
	/// </summary>
	private bool isFirstTime = false;
	private Camera mainCamera;
	private Camera camera2;
	private CharacterController controller;
	/// <summary>
	/// Kept between frames: the horizontal part is recomputed only while grounded, so in the air
	/// the last velocity carries on and gravity keeps lowering y.
	/// </summary>
	private Vector3 moveDirection = Vector3.zero;
	/// <summary>
	/// Subtracted from moveDirection.y on each move, e.g. a 0.02 s step lowers y by 0.4.
	/// </summary>
	private float gravity = 20.0f;
	private bool fastState = false;
	private bool btnAState = false;
	private bool deathState = false;
	private bool attackState = false;
	private bool idleStateEnable = false;
	public AudioClip runClip;

	public AudioClip walkClip;

	// Use this for initialization
	void Start ()
	{
		mainCamera = GameObject.Find ("Main Camera").GetComponent<Camera> ();
		controller = GetComponent<CharacterController> ();
		idleStateEnable = true;
		GetComponent<Animation>() ["Idle"].wrapMode = WrapMode.Once;
		GetComponent<Animation>().Play ("Idle");
	}

	void AnimalDied(bool diedState)
	{
		deathState = diedState;
	}

	void FixedUpdate()
	{
		// Radians become degrees, e.g. 0.785 rad → 45°. A sector counts only when the stick is
		// pushed past 0.8. Otherwise the arrow keys are tried next.
		float angle = joystickCircle.outputAngleRad * Mathf.Rad2Deg;
		float force = joystickCircle.outputForce;
		if (deathState == false)
		{
			if (angle > -45.0f && angle < 45.0f && force > 0.8f)
			{
				UpOperation ();
			} 
			else if (angle > 45.0f && angle < 135.0f && force > 0.8f)
			{
				RightOperation ();
			} 
			else if (angle > -135.0f && angle < -45.0f && force > 0.8f)
			{
				LeftOperation ();
			} 
			else if ((angle < -135.0f && angle > -180.0f && force > 0.8f) || (angle > 135.0f && angle < 180.0f && force > 0.8f))
			{
				DownOperation ();
			}
			else if (Input.GetKey (KeyCode.UpArrow))
			{
				UpOperation ();
			}
			else if (Input.GetKey (KeyCode.DownArrow))
			{
				DownOperation ();
			}
			else if (Input.GetKey (KeyCode.LeftArrow))
			{
				LeftOperation ();
			}
			else if (Input.GetKey (KeyCode.RightArrow))
			{
				RightOperation ();
			}
			else
			{
				Debug.Log("Else condition !");
				// Reached with no input: if the last frame walked and neither running nor
				// charging, BtnAttackUp replays Idle once.
				if (fastState == false && btnAState == false) 
				{
					if(idleStateEnable && isFirstTime)
					{
						Debug.Log("Inner If condition !");
						BtnAttackUp();
						isFirstTime = false;
					}
				}
				
			}
			
			// While btnAState is set, Up and Down do nothing and Left and Right only steer, so
			// this call drives the charge each frame.
			if(btnAState && !fastState)
			{
				ButtonAFun();
			}
		}

	}

	void UpOperation()
	{
		if(fastState == false && btnAState == false)
		{
			isFirstTime = true;
			if (attackState == false) 
			{
				GetComponent<Animation> ().Play ("Walk");
			}

			if (GetComponent<AudioSource> ().isPlaying == false) 
			{
				GetComponent<AudioSource> ().clip = walkClip;
				GetComponent<AudioSource> ().pitch = 1.0f;
				GetComponent<AudioSource> ().Play ();
			}
			
			if(controller.isGrounded) 
			{
				// Local forward of 0.5 scaled by maxForwardSpeed: 0.5 × 6 = 3 units per second
				// along the character's facing.
				moveDirection = new Vector3(0.0f,0.0f,0.5f);
				moveDirection = transform.TransformDirection(moveDirection);
				moveDirection *= maxForwardSpeed;
			}
			moveDirection.y -= gravity * Time.deltaTime;
			controller.Move(moveDirection * Time.deltaTime); 
		}
	}
	
	void RightOperation()
	{
		if(fastState == false && btnAState == false)
		{
			isFirstTime = true;
			if (attackState == false) 
			{
				GetComponent<Animation> ().Play ("Walk");
			}

			if (GetComponent<AudioSource> ().isPlaying == false) 
			{
				GetComponent<AudioSource> ().clip = walkClip;
				GetComponent<AudioSource> ().pitch = 1.0f;
				GetComponent<AudioSource> ().Play ();
			}
		}
		
		// Unlike Up and Down, this move and turn run even while fastState or btnAState is set, so
		// the stick still steers a charge.
		if(controller.isGrounded) 
		{
			// Local (0.5, 0, 0.2) × 6 gives 3 units per second sideways and 1.2 forward.
			moveDirection = new Vector3(0.5f,0.0f,0.2f);
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= maxForwardSpeed;
		}
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);
		
		RotateCharacter(0.0f,15.0f,0.0f);
	}
	
	void LeftOperation()
	{

		if(fastState == false && btnAState == false)
		{
			isFirstTime = true;
			if (attackState == false) 
			{
				GetComponent<Animation> ().Play ("Walk");
			}

			if (GetComponent<AudioSource> ().isPlaying == false) 
			{
				GetComponent<AudioSource> ().clip = walkClip;
				GetComponent<AudioSource> ().pitch = 1.0f;
				GetComponent<AudioSource> ().Play ();
			}
		}
		
		if(controller.isGrounded) 
		{
			moveDirection = new Vector3(-0.5f,0.0f,0.2f);
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= maxForwardSpeed;
		}
		
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);
		
		RotateCharacter(0.0f,-15.0f,0.0f);
	}
	
	void DownOperation()
	{
		if(fastState == false && btnAState == false)
		{
			isFirstTime = true;
			if (attackState == false) 
			{
				GetComponent<Animation> ().Play ("Backward");
			}

			if (GetComponent<AudioSource> ().isPlaying == false) 
			{
				GetComponent<AudioSource> ().clip = walkClip;
				GetComponent<AudioSource> ().pitch = 1.0f;
				GetComponent<AudioSource> ().Play ();
			}
			
			if(controller.isGrounded) 
			{
				// Scaled by maxForwardSpeed: 0.5 × 6 = 3 units per second backward.
				moveDirection = new Vector3(0.0f,0.0f,-0.5f);
				moveDirection = transform.TransformDirection(moveDirection);
				moveDirection *= maxForwardSpeed;
			}
			
			moveDirection.y -= gravity * Time.deltaTime;
			controller.Move(moveDirection * Time.deltaTime);
		}
	}
	
	
	/// <summary>
	/// Builds a yaw-only facing along the camera-to-player line, with y zeroed so there is no
	/// pitch. It adds the given Euler offset and slerps Time.deltaTime × 3 of the way there, e.g.
	/// 0.06 of the remaining turn at a 0.02 s step. The heading is tied to the camera and does not
	/// build up.
	/// </summary>
	void RotateCharacter(float x, float y, float z)
	{
		
		Vector3 cameraToPlayer = gameObject.transform.position - mainCamera.transform.position;
		cameraToPlayer.y = 0;
		Quaternion rotateTo = Quaternion.LookRotation(cameraToPlayer);
		rotateTo *= Quaternion.Euler (x, y, z);
		
		gameObject.transform.rotation = Quaternion.Slerp(transform.rotation,rotateTo,Time.deltaTime * 3);		
	}
	
	/// <summary>
	/// Ignored while charging, so running cannot start during btnAState.
	/// </summary>
	void RunFastDown()
	{
		if(btnAState == false)
		{
			fastState = true;
		}
	}
	
	void RunFastUp()
	{
		fastState = false;
		GetComponent<Animation>().Play ("Standby");		
	}
	
	/// <summary>
	/// Same run animation and clip as ButtonAFun, moving forward at a fixed 0.8 × 20 = 16 units per
	/// second.
	/// </summary>
	void RunFastAttack()
	{
		GetComponent<Animation>().Play ("Run");

		if (GetComponent<AudioSource> ().isPlaying == false) 
		{
			GetComponent<AudioSource> ().clip = runClip;
			GetComponent<AudioSource> ().pitch = 1.0f;
			GetComponent<AudioSource> ().Play ();
		}
		
		if(controller.isGrounded) 
		{
			moveDirection = new Vector3(0.0f,0.0f,0.8f);
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= 20.0f;
		}
		
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);
	}
	
	/// <summary>
	/// attackState is set even while running, so touches deal damage. btnAState, which starts the
	/// charge, is set only when not running. Each press also starts hiding the help items.
	/// </summary>
	void BtnAttackDown()
	{
		if (fastState == false) 
		{
			btnAState = true;
		}
		attackState = true;

		camerMovement (false);
		StartCoroutine (hideHelpScreenItems ());
	}
	
	/// <summary>
	/// Plays Idle once and clears both attack flags, after which collisions stop dealing damage.
	/// </summary>
	void BtnAttackUp()
	{
		Debug.Log ("Inside BTNAttackUp");
		GetComponent<Animation> () ["Idle"].wrapMode = WrapMode.Once;
		GetComponent<Animation> ().Play ("Idle");
		btnAState = false;
		attackState = false;
	}
	
	/// <summary>
	/// Runs each FixedUpdate while btnAState is set and fastState is clear: plays Run Attack and
	/// pushes forward at 16 units per second.
	/// </summary>
	void ButtonAFun()
	{
		GetComponent<Animation>().Play ("Run Attack");
		
		if (GetComponent<AudioSource> ().isPlaying == false) 
		{
			GetComponent<AudioSource> ().clip = runClip;
			GetComponent<AudioSource> ().pitch = 1.0f;
			GetComponent<AudioSource> ().Play ();
		}
		
		if(controller.isGrounded) 
		{
			moveDirection = new Vector3(0.0f,0.0f,0.8f);
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= 20.0f;
		}
		
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);
	}


	// Sent by the CharacterController on each touch. While charging, a touch costs the enemy 50 hp:
	// it is hit while hp stays above 0, and at 0 it dies and counts as one kill, once.
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		Status status = hit.gameObject.GetComponent<Status>();
		if (attackState && status != null && status.hp > 0)
		{
			// An enemy at 100 hp takes two touches: 100 → 50 (hit), then 50 → 0 (dead).
			status.hp -= 50;
			if (status.hp > 0)
			{
				hit.gameObject.GetComponent<TerrorBehaviour1>().HittedAction();
			}
			else
			{
				hit.gameObject.GetComponent<TerrorBehaviour1>().DeadAction();
				GameManager.Instance.NumOfEnemiesHit++;
			}
		}
	}

	/// <summary>
	/// Plays Attack, then after 2 seconds sets idleStateEnable, which the no-input branch of
	/// FixedUpdate checks.
	/// </summary>
	IEnumerator randomAnimation()
	{
		GetComponent<Animation>().Play ("Attack");		
		yield return new WaitForSeconds(2);	
		idleStateEnable = true;
	}
	private void camerMovement(bool isIdle)
	{
		
	}

	/// <summary>
	/// Activates the items in array order, one second apart.
	/// </summary>
	IEnumerator showHelpScreenItems()
	{
		for(int i=0; i<helpScreenItems.Length; i++)
		{
			helpScreenItems[i].SetActive(true);
			yield return new WaitForSeconds(1);
		}
	}
	
	/// <summary>
	/// Deactivates the items one second apart; BtnAttackDown starts a new copy on each press, so
	/// several can run at once.
	/// </summary>
	IEnumerator hideHelpScreenItems()
	{
		for(int i=0; i<helpScreenItems.Length; i++)
		{
			helpScreenItems[i].SetActive(false);
			yield return new WaitForSeconds(1);
		}
	}
}
