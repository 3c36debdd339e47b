/*
 * Steers one AI car through a linked chain of AIChecks. Start takes the first goal. Each Update
 * passes the goal to AIMoveToPoint.go, which returns the remaining distance. Once that distance is
 * within the checkpoint's minDistanceOK, the car moves to nextId or finishes and notifies
 * whichever mission component was found. isFinnish is the shared stop flag: finishing, CarDestroy,
 * ForceFinnish and PlayerHitAI all set it, and afterwards Update and triggers do nothing.
 */
using UnityEngine;

public class AIMain : MonoBehaviour{
	
	Vector3 vGoal;
	public AIChecks firstCheck;
	private AIChecks currentCheck;
	public AIMoveToPoint myAIMove;

	public bool isFinnish = false;
	public bool isGoal = false;
	public int modeCourse = 1;
	public float waitBegin = 0;
	private float countBegin;
	public bool WaitPlayerStart = true;
	public bool inOUT = false;
	public int nbTour = -1;

	private NoescapeMain myNoEscape;
    private NoEscapeRocket myEscapeRocket;
    private NoEscapeMagnet myEscapeMagnet;
    public bool canExplose = false;
	public ParticleEmitter Smoke;
	public Transform balloonExplode;


	private Transform myPlayer;
	public float waitBeginDist=0f;
	public float AnglePlayer=0f;

	private float countArreter;
	public bool DontHit;
	
	private void Awake(){
		
		myAIMove = (AIMoveToPoint)GetComponent (typeof(AIMoveToPoint));

		inOUT = false;

		onceKinematic=false;

		// GameObject.Find returns null when no object is named "Player", and reading .transform on
		// null then throws.
		myPlayer = GameObject.Find("Player").transform;

	}
	
	
	private void Start () {
		// Only the component matching the mission type is looked up, and the other two stay null.
		// The later null checks then notify exactly one mission script, or none.
		if (Config.currentMISSION.Type == Config.typeNoEscape){
			myNoEscape = (NoescapeMain)GameObject.Find ("Mission").GetComponent(typeof(NoescapeMain));
		}
        else if (Config.currentMISSION.Type == Config.typeNoEscapeRocket)
        {
            myEscapeRocket = (NoEscapeRocket)GameObject.Find("Mission").GetComponent(typeof(NoEscapeRocket));
        }
        else if (Config.currentMISSION.Type == Config.typeNoEscapeMagnet)
        {
            myEscapeMagnet = (NoEscapeMagnet)GameObject.Find("Mission").GetComponent(typeof(NoEscapeMagnet));
        }
        currentCheck = firstCheck;
		// The car's own position serves as lastGoal, so in mode 1 the first goal is the child
		// nearest to where the car stands.
		vGoal = currentCheck.getGoal(modeCourse,transform.position);

		isFinnish = false;
		isGoal = false;
		countArreter = 0f;
	}
	
	bool onceKinematic=false;
	
	private void Update () {

		if (isFinnish){
			return;
		}

		// When WaitPlayerStart is true, the car stays idle outside these four phases. When it is
		// false, every phase passes.
		if (Config.Step != Config.stepInGame && Config.Step != Config.stepFin && Config.Step != Config.stepFinFailed && Config.Step != Config.stepWinMission && WaitPlayerStart){
			return;
		}

		// Kinematic is cleared only once, so later code can set it again without this undoing it.
		if (!onceKinematic && GetComponent<Rigidbody>().isKinematic){
			onceKinematic = true;
			GetComponent<Rigidbody>().isKinematic = false;
		}
			
		
		// Delays the start by waitBegin seconds of stepInGame. For example, with waitBegin 3 the
		// method returns every frame until countBegin passes 3. It is then clamped to exactly 3,
		// so this test stays false afterwards.
		if (waitBegin != 0 && countBegin != waitBegin && Config.Step == Config.stepInGame) {
			countBegin += Time.deltaTime;
			
			if (countBegin > waitBegin) {
				countBegin = waitBegin;
			}
			else {
				return;
			}
		}

		if (waitBeginDist>0){
			// The angle between the player's forward direction and the direction to this car on
			// the XZ plane, from 0 to 180 degrees. It is computed only when waitBeginDist is
			// positive.
			AnglePlayer = Vector2.Angle(new Vector2(myPlayer.forward.x,myPlayer.forward.z),new Vector2(transform.position.x - myPlayer.transform.position.x,transform.position.z - myPlayer.transform.position.z));
		}
		
		float dist = myAIMove.go(vGoal);

        // The forward component of velocity, which is negative when reversing. Any frame under 1
        // adds to countArreter, and more than 4 seconds counted in total destroys the car.
        Speed = Vector3.Dot(GetComponent<Rigidbody>().velocity, transform.forward);
        if (Speed < 1f)
        {
            countArreter += Time.deltaTime;
            if (countArreter > 4f)
            {
                CarDestroy();
                return;
            }
        }
		// The radius used belongs to the current checkpoint, so each checkpoint can set its own
		// tolerance.
		if (dist < currentCheck.minDistanceOK) {
			
			if (currentCheck.nextId != null) {
				currentCheck = currentCheck.nextId;
				vGoal = currentCheck.getGoal(modeCourse,transform.position);
			}
			else {
				// With no nextId this was the last checkpoint, and the car has finished the
				// course.
				isFinnish = true; 
				if (myNoEscape != null){
					myNoEscape.finishOK ();
				}
                else if (myEscapeRocket != null)
                {
                    myEscapeRocket.finishOK();
                }
                else if (myEscapeMagnet != null)
                {
                    myEscapeMagnet.finishOK();
                }
                myAIMove.Stop();
			}

			
		}//if vect OK
	}//fin update


	public float Speed;

	public void ForceFinnish(){
		isFinnish = true;
		myAIMove.Stop();
	}
	
	public void passGoal() {	
		// nbTour starts at -1. With opt1 3, the calls see nbTour -1, 0 and 1 without effect, and
		// the fourth call (nbTour 2) sets isGoal.
		if(nbTour >= Config.currentMISSION.opt1-1) {
			isGoal = true;
		}
		
		nbTour++;
	}

    private void OnTriggerEnter (Collider check)
	{
		// This reads as (not inGame and not inGameButNotReady) or isFinnish. The && binds tighter.
		if (Config.Step != Config.stepInGame && Config.Step != Config.stepInGameButNotReady || isFinnish) {
			
			return;
		}

		// && binds tighter than ||, so layer 4 always destroys the car, while layer 11 destroys it
		// only when canExplose is set.
		if (check.gameObject.layer == 4 || check.gameObject.layer == 11 && canExplose) 
		{
		    CarDestroy ();
		}

	}
	

    public void CarDestroy ()
	{
		// Setting isFinnish first stops Update and makes further triggers return early. A second
		// call would still report isOUT again.
		isFinnish = true;
		
		inOUT=true;
		if (myNoEscape != null){
			myNoEscape.isOUT(true);
		}
        else if (myEscapeRocket != null)
        {
            myEscapeRocket.isOUT(true);
        }
        else if (myEscapeMagnet != null)
        {
            myEscapeMagnet.isOUT(true);
        }

        if (Smoke)
        {
            Smoke.emit = true;
        }
        if (balloonExplode) {
			// The explosion spawns two units above the car with the car's rotation.
			Instantiate(balloonExplode,transform.position+Vector3.up*2,transform.rotation);
		}

		
		myAIMove.Stop();
	}

    /// <summary>
    /// Unlike CarDestroy, this leaves inOUT false and notifies no mission script.
    /// </summary>
    public void PlayerHitAI() {
        isFinnish = true;
        if (Smoke)
        {
            Smoke.emit = true;
        }
        myAIMove.Stop();
    }
}
