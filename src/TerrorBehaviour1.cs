/*
 * Drives one enemy: once GameManager.isGameStart is set it either stands and shoots at target
 * (enemyLevel 0 or 1), or, above 1, walks one of three waypoint lists, stopping at each waypoint
 * to fire a few rounds before doCommand moves it on. Movement is a per-frame step in Update while
 * moveFlag is set. Shooting is the AttackPlayer coroutine, started and stopped by name, which
 * starts ShotAction for each round and lowers GameManager.PlayerHealth on a ray hit. Public
 * HittedAction and DeadAction start the hit and death reactions, which both read the dominant clip
 * into animName to pick a matching animation.
 */
using UnityEngine;
using System.Collections;

public class TerrorBehaviour1 : MonoBehaviour {
	
    private bool isFirstTime;
    private bool isHide = false;
    /// <summary>
    /// Above 1 the enemy moves between waypoints and leaves after a few shots; at 0 or 1 it stays
    /// put and shoots for as long as target is set.
    /// </summary>
    public int enemyLevel = 0;

    enum State
    {
        Idlle,
        Runawayable,
        Hidable,
        Agressive
    }

    private State currentState;
    int currentPathType = 0;
    int currentPathNo = 0;
    int currentcommandno = 0;
    /// <summary>
    /// The active path, chosen by SetWaypoints; waypointId indexes into it and passes its end when
    /// the path is done.
    /// </summary>
    Transform[] waypoints;
    int waypointId = 0;
    /// <summary>
    /// While true, Update steps the enemy toward waypoints[waypointId]; it is set by the path
    /// branch of doCommand and by CheckingAction, and cleared on arrival, by LookingAround, by
    /// command 5 and by death.
    /// </summary>
    bool moveFlag = false;
    public string IdleactName;

    public Transform[] attackwaypoints1;
    public Transform[] attackwaypoints2;
    public Transform[] attackwaypoints3;
    public bool isMoveable = false;
    /// <summary>
    /// tmpMoveSpeed, pauseT, pauseFlag and setPauseTime hold the speed to restore and the timing of
    /// a SetPauseAnimation freeze.
    /// </summary>
    float tmpMoveSpeed;
    float pauseT = 0;
    bool pauseFlag;
    float setPauseTime;
    public bool autoattackplayerflag;

    public GameObject bullet;
    public Transform shotPos;
    public AudioSource shotAudio;

    public Transform target;
    public string shootStyle = "ShootForward";
    public float rotationSpeed = 5;
    public float moveSpeed = 2.0f;
    public float rotInterpolation = 10.0f;
    public float shotRange = 100;
    public float shotDelay = 0.5f;
    public float shootAccuracy = 1.5f;

    bool startaction = false;


    /// <summary>
    /// shotFlag is true while a ShotAction is in its delay, so only one round is in flight. The two
    /// FirstTime flags make the shoot and idle clips start once per change of range rather than on
    /// every pass.
    /// </summary>
    bool shotFlag = false;
    bool inRange = false;
    bool shotFirstTime = false;
    bool idleFirstTime = false;
    bool isHideEnabled;

    CharacterController characterCtrl;
    Transform myTransform;
    
    public UnityEngine.UI.Slider slider;
    public GameObject blood;

    private Vector3 direction;
    private Vector3 forward;

    private float speedModifier;
    
    private int cnt = 0;
    private float distance;
    /// <summary>
    /// Rounds fired in the current AttackPlayer run; a moving enemy leaves its waypoint once this
    /// passes a random limit.
    /// </summary>
    private int shootcount = 0;
    /// <summary>
    /// Shared by DeathAction and HittedAction1: the name of the clip that was dominant when each
    /// started.
    /// </summary>
    string animName;

    void Start()
    {
        currentState = State.Idlle;
        if (autoattackplayerflag == true)
        {
            autoattackplayerflag = false;
        }

        characterCtrl = GetComponent<CharacterController>();
        myTransform = transform;
        // The four death clips play at ten times normal speed.
        GetComponent<Animation>()["SlowmotionDieShooting"].speed = 10;
        GetComponent<Animation>()["SlowmotionDieSitting"].speed = 10;
        GetComponent<Animation>()["SlowmotionDieStanding"].speed = 10;
        GetComponent<Animation>()["SlowmotionDieWalking"].speed = 10;
		
        isFirstTime = true;
        isHideEnabled = true;
        shotFirstTime = false;
    }

    public void setAttack()
    {

        autoattackplayerflag = true;
    }

    /// <summary>
    /// Starts the idle clip, rewinds the path, and through CheckingAction sets moveFlag and
    /// advances currentPathType eight seconds later.
    /// </summary>
    void IdleAction(string IdleactName)
    {
        GetComponent<Animation>().CrossFade(IdleactName);
        waypointId = 0;
        print(currentPathNo+":"+currentPathType);
        StartCoroutine(CheckingAction());
        
    }
    IEnumerator CheckingAction() {
        
        yield return new WaitForSeconds(8);
        moveFlag = true;
        currentPathType++;
    }
    public int getCurcommandNO()
    {
        return currentcommandno;
    }
    public int getCurpathNO()
    {
        return currentPathNo;
    }
    /// <summary>
    /// Freezes animation and movement for pauseTime seconds; Update checks the elapsed time each
    /// frame. Example: pauseTime 2 set at time 10 is lifted on the first frame after time 12.
    /// </summary>
    public void SetPauseAnimation(float pauseTime)
    {
        pauseT = pauseTime;
        pauseFlag = true;
        setPauseTime = Time.time;
        GetComponent<Animation>().enabled = false;
        tmpMoveSpeed = moveSpeed;
        moveSpeed = 0;

    }
	
    // Update is called once per frame
    void Update()
    {

        // Runs only on the first frame after the game starts, because isFirstTime is then cleared.
        if (GameManager.Instance.isGameStart && isFirstTime)
        {
            if (isMoveable == true)
            {
                // The components that moved the enemy before the game started are removed so they
                // do not fight the waypoint movement.
                Destroy(gameObject.GetComponent<MovePopulation>());
                Destroy(gameObject.GetComponent<iTween>());
            }

        if(enemyLevel > 1)
        {
        	doCommand(0);
        }
        else
        {
			
            // AttackPlayer is started by its name so that StopCoroutine("AttackPlayer") in
            // AttackPlayer and DeathAction can stop it.
            StartCoroutine("AttackPlayer");
        }
	        isFirstTime = false;
        }



        if (pauseFlag && (Time.time - setPauseTime) > pauseT)
        {
            pauseFlag = false;
            GetComponent<Animation>().enabled = true;

            moveSpeed = tmpMoveSpeed;
        }
        if (moveFlag)
        {

        	// The run clip and speed are reset every frame: 2 below 100 hp, otherwise 3.
        	if(transform.GetComponent<Status>().hp < 100)
        	{
				GetComponent<Animation>().CrossFade("InjuryRun");
				moveSpeed = 2.0f;
        	}
        	else
        	{
				GetComponent<Animation>().CrossFade("Run2");
				moveSpeed = 3.0f;
        	}
        	

            // Look at the current waypoint
            gameObject.transform.LookAt(waypoints[waypointId].transform);


            //move towards the waypoint
            transform.Translate(0, 0, moveSpeed * Time.deltaTime);

            // Within 2 units the enemy counts the waypoint as reached, moves the index on, and
            // stops to shoot. shotFirstTime is reset so the shoot clip starts again.
            if (Vector3.Distance(waypoints[waypointId].position, myTransform.position) < 2.0f)
            {
                waypointId++;
                shotFirstTime = false;

                StartCoroutine("AttackPlayer");
                moveFlag = false;
            }
        }  
    }

    IEnumerator ShotAnimChange()
    {
        GetComponent<Animation>().Play("ShootForward");    
		 yield return new WaitForSeconds(0.5f);
    }
    
    IEnumerator IdleAnimChange()
    {
        GetComponent<Animation>().CrossFade("LookAround2");    
        yield return new WaitForEndOfFrame();
    }
    

    
    /// <summary>
    /// One round: a visible bullet is spawned toward the aim point, but in this method damage comes
    /// only from the ray. The ray must hit a collider named "Player" first, so anything in between
    /// blocks the damage.
    /// </summary>
    IEnumerator ShotAction(){
         
        shotAudio.Play();
        // The aim point is jittered within a sphere of radius shootAccuracy (1.5 by default)
        // around the target, so some rays miss.
        Vector3 aimPos = target.position + Random.insideUnitSphere * shootAccuracy;
        Instantiate(bullet, shotPos.position, Quaternion.LookRotation(aimPos - shotPos.position));
        RaycastHit hit;
        if (Physics.Raycast(shotPos.position, (aimPos - shotPos.position).normalized, out hit, shotRange))
        {

            // Health drops by 5 for each hit on the player within shotRange while isAttackPos is
            // set; with 50 starting health that is ten hits to lose.
            if (GameManager.Instance.isAttackPos)
            {
                if(hit.collider.name =="Player")
                {
                    Debug.Log("Player Hitted !");
                    GameManager.Instance.PlayerHealth -= 5;
                    StartCoroutine(showBlood());
                }
            }
        }
        
        // The float Range includes both ends, so with the default shotDelay of 0.5 the next round
        // can start 0.5 to 2.5 seconds later.
        yield return new WaitForSeconds(Random.Range(shotDelay, shotDelay + 2));
        shotFlag = false;
    }

    /// <summary>
    /// Runs until target is null, one pass per physics step. The enemy turns toward the target and
    /// switches between shooting and idle as the target enters or leaves shotRange.
    /// </summary>
    IEnumerator AttackPlayer()
    {
    	shootcount = 0;
        while (target != null)
        {
            // Look at and Attack the target
            Vector3 lookPos = new Vector3(target.position.x, myTransform.position.y, target.position.z);
            // lookPos uses the enemy's own height, so it turns only around the vertical axis,
            // easing toward the target at rotInterpolation times the frame time.
            myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(lookPos - myTransform.position), rotInterpolation * Time.deltaTime);


            //check distance
            distance = Vector3.Distance(target.position, myTransform.position);

            if (distance < shotRange)
            {
                if (!shotFirstTime)
                {
                    StartCoroutine(ShotAnimChange());
                    shotFirstTime = true;
                }
                    inRange = true;
                idleFirstTime = false;

            }
            else
            {
                
                if (!idleFirstTime)
                {
                    
                        StartCoroutine(IdleAnimChange());
                    idleFirstTime = true;
                }
                shotFirstTime = false;
                inRange = false;
            }

            //shoot
            if (inRange)
            {
                if (!shotFlag && target)
                {
                	shootcount ++;
                	// The integer Range gives 4 or 5, drawn again for each shot. So the fifth shot
                	// passes half the time, and the sixth always does.
                	if(shootcount > Random.Range(4,6))
                	{
                		if(enemyLevel > 1)
                		{
							// The rest of this pass still runs, so one more shot still starts
							// before the loop ends at its next yield. doCommand then sets off for
							// the next waypoint.
							StopCoroutine("AttackPlayer");
							GetComponent<Animation>().CrossFade("ShootForward");
				        	Debug.Log("Bullets limit reached !");
				        	doCommand(0);
                		}

                	}
                    StartCoroutine(ShotAction());
                    shotFlag = true;
                }
            }
            yield return new WaitForFixedUpdate();
        }
    }
     
     /// <summary>
     /// Command 4 starts LookingAround, command 5 freezes and disables the enemy, and any other
     /// value continues along a path. Stopping all clips first lets the CrossFade below start
     /// clean.
     /// </summary>
     public	void doCommand(int command)
	{
		GetComponent<Animation>().Stop();
		
		if(command == 4)
		{
			StartCoroutine(LookingAround());

		}
		else if(command == 5)
		{
			GetComponent<Animation>().enabled = false;
			moveFlag = false;
			// A disabled component gets no more Update calls, so the enemy stops moving for good.
			this.enabled = false;
		}
		else
		{
			// A path under way goes on to its next waypoint; once it is done, or before the first,
			// the path is random among the three lists. 80% of the time the enemy runs, else it
			// walks at 1.5 when unhurt.
			if(waypoints == null || waypointId >= waypoints.Length)
			{
				waypointId = 0;
				SetWaypoints(Random.Range(0,3));
			}
			if(Random.Range(0, 10) < 8)
			{
				if(transform.GetComponent<Status>().hp < 100)
				{
		  			GetComponent<Animation>().CrossFade("InjuryRun");
		    		moveSpeed = 2.0f;
				}
				else
				{
		   			GetComponent<Animation>().CrossFade("Run2");
		    		moveSpeed = 3.0f;
				}
			}
			else
			{
				if(transform.GetComponent<Status>().hp < 100)
				{
		  			GetComponent<Animation>().CrossFade("InjuryRun");
		    		moveSpeed = 2.0f;
				}
				else
				{
		    		GetComponent<Animation>().CrossFade("Walking2");
		    		moveSpeed = 1.5f;
				}
			}
		
			moveFlag = true;
		}
	}
	
	/// <summary>
	/// Values outside 0 to 2 leave waypoints as it was.
	/// </summary>
	public void SetWaypoints(int pathNo)
	{
		switch(pathNo)
		{
			case 0:
				waypoints = attackwaypoints1;
				break;
			case 1:
				waypoints = attackwaypoints2;
				break;
			case 2:
				waypoints = attackwaypoints3;
				break;
			default:
				break;
		}
	}

    public void DeadAction()
    {
        StartCoroutine(DeathAction());
    }

    /// <summary>
    /// Stops movement and turns off the controller and every child collider, so no more hits or
    /// rays register on the body. It then picks a death clip matching what the enemy was doing.
    /// </summary>
    IEnumerator DeathAction()
    {
        moveFlag = false;
        GetComponent<CharacterController>().enabled = false;
        Collider[] cols = GetComponentsInChildren<Collider>();
        foreach (Collider col in cols)
        {
            col.enabled = false;
        }
		// Clips above 0.6 weight count as dominant; if several qualify, the last one in the loop
		// wins.
		foreach (AnimationState s in GetComponent<Animation>())
		{
		    	if(s.enabled == true && s.weight > 0.6f)
		    	{
					animName = s.name;		    
		       }
		}
        yield return new WaitForSeconds(0.5f);
		// The half second delay lets the hit play first; then the shooting and a hit under way are
		// stopped, while the blood of a shot that hit runs out.
		StopCoroutine("AttackPlayer");
		StopCoroutine("HittedAction1");
		if(animName == "SitdownLookAround" || animName == "Fishing" || animName == "IdleFishing" || animName == "IdleSitdownOnce" || animName == "Standup" || animName == "StandupSlowly")
		{
			GetComponent<Animation>().CrossFade("SlowmotionDieSitting");
		}
		else if(animName == "Run" || animName == "Run2" || animName == "InjuryRun" || animName == "Walking" || animName == "Walking2")
		{
			GetComponent<Animation>().CrossFade("SlowmotionDieWalking");
		}

		else if(animName == "ShootStand" || animName == "HittedShootPos" || animName == "ShootForward")
		{
			GetComponent<Animation>().CrossFade("SlowmotionDieShooting");
		}	
		else
		{
			GetComponent<Animation>().CrossFade("SlowmotionDieStanding");
		}



		// The wait uses the standing death clip's length in every branch, then animation and the
		// component are turned off so the last pose stays.
		yield return new WaitForSeconds(GetComponent<Animation>().GetClip("SlowmotionDieStanding").length - 0.3f);

		GetComponent<Animation>().enabled = false;
		this.enabled = false;
    }
    
    
    public void HittedAction()
    {
        StartCoroutine("HittedAction1");
    }

    /// <summary>
    /// Started by name through HittedAction, so DeathAction can stop it. It stops the enemy with a
    /// hit clip chosen from the dominant clip, then resumes after the wait below.
    /// </summary>
    IEnumerator HittedAction1()
    {
		foreach (AnimationState s in GetComponent<Animation>())
		{
		    	if(s.enabled == true && s.weight > 0.6f)
		    	{
					animName = s.name;		    
		       }
		}
		
		if(animName == "SitdownLookAround" || animName == "Fishing" || animName == "IdleFishing" || animName == "IdleSitdownOnce" || animName == "Standup" || animName == "StandupSlowly")
		{
       		 GetComponent<Animation>().CrossFade("HittedSitdown");
        	 moveSpeed = 0;
		}
		else if(animName == "ShootStand" || animName == "ShootPos" || animName == "ShootForward")
		{
			
			// Random.Range with ints excludes the upper bound, so this picks 1 or 2: either clip
			// half the time.
			if(Random.Range(1,3) == 1)
			{
        		GetComponent<Animation>().CrossFade("HittedShootPos");
			}
			else
			{
	        	GetComponent<Animation>().CrossFade("HittedStand");
			}
        	 moveSpeed = 0;
		}
		else
		{
	        GetComponent<Animation>().CrossFade("HittedStand");
	        moveSpeed = 0;
	     }


        // The wait uses the HittedShootPos clip's length, less a tenth of a second, for every hit
        // clip.
        yield return new WaitForSeconds(GetComponent<Animation>().GetClip("HittedShootPos").length - 0.1f);

		// An enemy that was running or is on its way along a path resumes as an injured runner at
		// speed 2; others return to their previous clip.
		if(animName == "Run" || animName == "Run2"  || animName == "Walking" || animName == "Walking2"  || animName == "InjuryRun" || moveFlag)
		{
			GetComponent<Animation>().CrossFade("InjuryRun");
		   	moveSpeed = 2.0f;
		}
		else
		{
			GetComponent<Animation>().CrossFade(animName);
		}
    }

	public int getcurPathtype()
    {
        return currentPathType;
    }
    
     /// <summary>
     /// After 0.2 seconds movement stops and an idle clip is picked from 0 to 3: SitdownLookAround
     /// has two of the four values (half the time), and LookAround2 and IdleSitdownOnce a quarter
     /// each.
     /// </summary>
     IEnumerator LookingAround()
    {
        yield return new WaitForSeconds(0.2f);
        moveFlag = false;
        int clipNo = Random.Range(0, 4);
        if (clipNo == 0)
        {
            GetComponent<Animation>().CrossFade("LookAround2");
        }
        else if (clipNo == 1)
        {
            GetComponent<Animation>().CrossFade("SitdownLookAround");
        }
        else if (clipNo == 2)
        {
            GetComponent<Animation>().CrossFade("SitdownLookAround");
        }
        else
        {
            GetComponent<Animation>().CrossFade("IdleSitdownOnce");
        }
        yield return new WaitForSeconds(Random.Range(2f, 3f));
    }
    
        /// <summary>
        /// Shows the blood overlay for half a second and sets the slider to the player's current
        /// health.
        /// </summary>
        IEnumerator showBlood()
    {
        blood.SetActive(true);
        slider.value = GameManager.Instance.PlayerHealth;
        yield return new WaitForSeconds(0.5f);
        blood.SetActive(false);
        Debug.Log("Show Blood false");
        yield return new WaitForSeconds(0.5f);
    }

}
