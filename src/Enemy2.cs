/*
 * Drives a wandering animal that picks a random target point, think time and animation whenever
 * its think timer runs out, then turns toward the target and moves at walk or run speed depending
 * on the current animation. Once FindPlayer has set a player, FixedUpdate checks that player's
 * distance every 0.1 seconds: a lion attacks a player who is not in a car, and any other animal
 * flees. ApplyDamage loosens the body's physics at zero hp. GetAnimal rewards the player, sends
 * the game controller a Resurrection message and disables the animal. Resurrection moves it to a
 * far spawn point and restores its physics.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Values after have count up from 0, so lion is 6.
/// </summary>
public enum Animal { have=0 , cow, deer, pig, chicken, goat, lion }

public class Enemy2 : MonoBehaviour
{
    public Animal animal;

    public Transform Myself;

    public float walkSpeed = 3;
    public float runSpeed = 5;

    public Vector3 targetPosition;
    public float timethink;
    public float timethinkShootPanic = 10;
    public float timethinkClosePanic = 6;

    public AudioClip[] hitsound;

    public int hp = 100;
    public int maxRange = 20;
    public int attackRange;
    /// <summary>
    /// The int overload of Random.Range excludes its maximum, so random targets fall between 0 and
    /// 999 on X and Z.
    /// </summary>
    int maxWorldX = 1000;
    int minWorldX=0;
    int maxWorldZ = 1000;
    int minWorldZ=0;
    public int moneyAward = 10000;

    string currentAnimation;
    public string[] anims;
    public string idle1AnimName;
    public string idle2AnimName;
    public string walkAnimName;
    public string runAnimName;
    public string deathAnimName = "death"; 
    public string attackAnimName;

    GameObject player;
    GameController gameCtrl;
    Transform myTransform;
    Transform playerTransform;

    /// <summary>
    /// Squared ranges let FixedUpdate compare sqrMagnitude without a square root, for example a
    /// maxRange of 20 gives 400.
    /// </summary>
    float sqrMaxRange;
    float sqrAttackRange;

    bool panic;
    bool attack;
	bool closerAttack;

	float timeToCalcDistance=.1f;

    public CapsuleCollider body;
    Rigidbody rb;

    bool started;

    void Awake ()
    {
        gameCtrl = GameObject.FindGameObjectWithTag ("MAIN").GetComponent<GameController> ();

        myTransform = transform;
        rb = GetComponent <Rigidbody>();

		// The Animation component is read from Myself, so Myself must be assigned before Awake
		// runs.
		m_Animation = Myself.GetComponent<Animation>();
    }
	
    IEnumerator Start ()
    {
        sqrMaxRange = maxRange * maxRange;
        sqrAttackRange = attackRange * attackRange;

        // During these five seconds started is false, so idle animations leave the rigidbody
        // non-kinematic.
        yield return new WaitForSeconds(5);
        started = true;


    }

    Animation m_Animation;

    void Update ()
    {
        if (hp <= 0)
            return;

        // All behaviour halts while timeScale is near zero.
        if (Time.timeScale < 0.01f)
        return;
        
        
            if (timethink <= 0) {
                // The y of 50 is replaced by the animal's own height before it turns and moves.
                targetPosition = new Vector3 (Random.Range(minWorldX, maxWorldX), 50, Random.Range(minWorldZ, maxWorldZ));
                // The float overload gives a think time between 2.1 and 10 seconds.
                timethink = Random.Range (2.1f, 10);
                currentAnimation = anims [Random.Range (0, anims.Length)];
                m_Animation.CrossFade (currentAnimation);
                panic = false;
            } else
                timethink -= Time.deltaTime;
       
       
        // Restarts a clip that has finished, so the current state keeps animating.
        if (!m_Animation.isPlaying)
        m_Animation.CrossFade(currentAnimation);

        if (currentAnimation.Equals(idle1AnimName))
        {
            if(started)
                rb.isKinematic = true;
            return;
        }

        if (currentAnimation.Equals(idle2AnimName))
        {
            if (started)
                rb.isKinematic = true;
            return;
        }

        rb.isKinematic = false;

        targetPosition.y = myTransform.position.y;


        var q = Quaternion.LookRotation((targetPosition - myTransform.position).normalized);
        // A factor of deltaTime times 5 turns the animal gradually rather than snapping it to face
        // the target.
        myTransform.rotation = Quaternion.Lerp (myTransform.rotation, q, Time.deltaTime * 5);


        if (currentAnimation.Equals(walkAnimName))
        {
            // MoveTowards never overshoots the target. Animations other than walk and run turn the
            // animal but do not move it.
            myTransform.position = Vector3.MoveTowards(myTransform.position, targetPosition, Time.deltaTime * walkSpeed);
        }
        else if (currentAnimation.Equals(runAnimName))
        {
            myTransform.position = Vector3.MoveTowards(myTransform.position, targetPosition, Time.deltaTime * runSpeed);
        }

    }

    void FixedUpdate ()
    {
        if (hp <= 0)
            return;

        // Nothing reacts to distance until FindPlayer has set a player.
        if (!player)
            return;

        timeToCalcDistance -= Time.deltaTime;

        if (timeToCalcDistance > 0)
            return;

        timeToCalcDistance = .1f;

        Vector3 diff = myTransform.position - playerTransform.position;

        // A player 15 units away gives 225, which is under 400, so the animal reacts.
        if (diff.sqrMagnitude < sqrMaxRange)
        {

            if (animal == Animal.lion && !gameCtrl.PlayerInCar)
            {
                if (diff.sqrMagnitude <= sqrAttackRange)
                {
                    // Inside attack range, every 0.1-second check plays the attack and calls
                    // PlayerDamaged again.
                    CloserAttack(timethinkClosePanic);
                }
                else
                {
                    // Outside attack range, the lion runs to where the player stands at each
                    // check.
                    Attack(timethinkClosePanic);
                }
            }
            else
            {

                // Panic does nothing while panic is already set, so repeated checks keep the first
                // escape target until the think timer clears panic.
                Panic(timethinkClosePanic);
            }
        }

    }

    public void ApplyDamage (int damage, Vector3 velosity)
    {
        // Ignoring damage at zero hp keeps the death steps from running twice.
        if (hp <= 0)
            return;

        hp -= damage;
        if (hp <= 0)
        {
            m_Animation.CrossFade(deathAnimName);
            FindObjectOfType<Trial>().KillAnimal();
            rb.isKinematic = false;
            body.isTrigger = true;
            // The radius grows by half on death and Resurrection divides it back, for example 0.5
            // to 0.75 and back to 0.5; an animal collected alive keeps its radius.
            body.radius = body.radius * 1.5f;
            rb.drag = 10;
			rb.constraints = RigidbodyConstraints.None;
        }
    }

    void Shoot ()
    {
        if (hp <= 0)
            return;

        // Uses the shoot panic time, which defaults to 10 rather than 6.
        Panic (timethinkShootPanic);
    }



    void Panic (float _timethink)
    {
        if (!panic)
        {
            panic = true;
            targetPosition = new Vector3(Random.Range(minWorldX, maxWorldX), 50, Random.Range(minWorldZ, maxWorldZ));
            timethink = _timethink;
            currentAnimation = runAnimName;
            m_Animation.CrossFade(currentAnimation);
        }

    }

    void Attack (float _timethink)
    {
        targetPosition = playerTransform.position;

        timethink = _timethink;
        currentAnimation = runAnimName;
        m_Animation.CrossFade(currentAnimation);
    }

    void CloserAttack (float _timethink)
    {
        targetPosition = playerTransform.position;

        timethink = _timethink;
        currentAnimation = attackAnimName;
        m_Animation.CrossFade(currentAnimation);
        gameCtrl.PlayerDamaged();
    }

    void FindPlayer (GameObject _player)
    {
        player = _player;
        playerTransform = player.transform;
    }

    public void GetAnimal ()
    {
        gameCtrl.PlayerReward (moneyAward);

        gameCtrl.SendMessage ("Resurrection", this.gameObject);

        FindObjectOfType<Stats>().GetAnimal (animal);

		gameObject.SetActive(false);
    }

    public void Resurrection()
    {
        Vector3 resPoint =  FindObjectOfType<SpawnPoints>().GetFarSpawnPoint(playerTransform);
        transform.position = resPoint;
        // The radius shrinks back only if the animal died.
        if (hp <= 0)
            body.radius = body.radius / 1.5f;
        hp = 100;
        rb.isKinematic = false;

        body.isTrigger = false;
        rb.drag = 1;
		// Refreezing X and Z rotation keeps the animal upright again after death released all
		// constraints.
		rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;

        currentAnimation = anims[Random.Range(0, anims.Length)];
        m_Animation.CrossFade(currentAnimation);

        // Clearing panic lets the next close encounter send the animal fleeing to a new point.
        panic = false;
        attack = false;
       

    }
}
