/*
 * Drives a patrolling enemy through a coroutine state machine. NextState turns the current State
 * value into a private method name and starts that coroutine. Each state coroutine polls once per
 * frame until something changes state, then cleans up and calls NextState again. Hits from the
 * player, through contact or TakeDamage, only count in Idle or Walk. They set isHit, which sends
 * the enemy to Stagger, and from there to Attack, or to Death once HP is used up.
 */
using UnityEngine;
using System.Collections;

public class OutcastBehavior : MonoBehaviour
{
	private float rcWallDist = 1f;
	private float invulTimer = 0f;
	private float staggerDuration = 1f;
	private float attackDuration = 1.5f;
	private bool DEBUG_MODE = false;

	/// <summary>
	/// Every value here must have a matching private instance method named value + "State" that
	/// returns IEnumerator, for NextState to find.
	/// </summary>
	public State state;
    public float mutantSpeed;
    public int mutantHP = 3;
    public bool facingLeft;
	/// <summary>
	/// Shared flag set by collisions and TakeDamage and read by the Idle and Walk loops;
	/// StaggerState clears it.
	/// </summary>
	private bool isHit;
	private float myTimer;
	private float idleTimer;
	public float minIdleTimer;
	public float maxIdleTimer;
    private Vector3 outcastPos;
    private Vector2 rcGroundDir;
    public LayerMask layerMask;
	private float rcGroundDist;
	private Vector3 rcWallDir;
	/// <summary>
	/// Seconds since the last patrol-marker flip; it limits flips to one per second.
	/// </summary>
	private float triggerDelay = 0f;
	private float walkTimer = 0f;
	public float minWalkTimer;
	public float maxWalkTimer;
	private float staggerTimer;
	private float attackTimer;
    private bool attacked;
    public GameObject outcastHitbox;
    private Vector3 offsetPos;
    private GameObject player;
    private float initGravity;
    private float noGravity = 0f;

    private Animator anim;

    // Sounds
    public AudioClip groan1;
    public AudioClip groan2;
    public AudioClip groan3;
    public AudioClip attack;
    public AudioClip stagger;
    public AudioClip dead;

    public enum State
    {
        Idle, Walk, Stagger, Attack, Death
    }

	void Start() 
    {
        initGravity = rigidbody2D.gravityScale;
        anim = GetComponent<Animator>();
        AudioController.AddObject(gameObject);
        
        state = State.Idle;
		NextState ();
    }

    void Update()
    {
        triggerDelay += Time.deltaTime;
        // Each frame this adds to invulTimer, but nothing shown here reads it.
        invulTimer += Time.deltaTime;

        if (!player)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }

        if (facingLeft)
        {
            Vector3 scale = transform.localScale;
            scale.x = 1;
            transform.localScale = scale;
        }
        else
        {
            Vector3 scale = transform.localScale;
            scale.x = -1;
            transform.localScale = scale;
        }

        outcastPos = transform.position;

        // Velocity is zeroed every frame, so all movement comes from the direct position changes
        // in WalkState.
        transform.rigidbody2D.velocity = Vector2.zero;
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            if (state == State.Idle || state == State.Walk)
            {
                // A paused player still takes the damage below but does not stagger the enemy.
                if(!col.gameObject.GetComponent<PlayerBehaviour>().paused)
                {
                    isHit = true; 
                }
                col.gameObject.GetComponent<HealthBar>().ChangeHealth(-2);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Check for triggers
        if (col.tag == "MutantPatrol" && triggerDelay >= 1f)
        {
            triggerDelay = 0f;
            Flip();
        }
    }

    void Flip()
    {
        facingLeft = !facingLeft;
        Vector3 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;
    }

    void NextState()
    {
        string methodName = state.ToString() + "State";
        
        System.Reflection.MethodInfo info =
            GetType().GetMethod(methodName,
            System.Reflection.BindingFlags.NonPublic |
            System.Reflection.BindingFlags.Instance);

        // If no matching method exists, GetMethod returns null and this line throws.
        StartCoroutine((IEnumerator)info.Invoke(this, null));
    }

    IEnumerator IdleState()
    {
    	if(DEBUG_MODE)
    		Debug.Log ("Idle: Enter");

    	myTimer = 0f;

        // Get random direction for mutant to face
        GetMoveDirection();

    	idleTimer = Random.Range (minIdleTimer, maxIdleTimer);

        Groaning();

    	while (state == State.Idle)
    	{
    		myTimer += Time.deltaTime;

            // Freeze rigidbody when idle so Mutant doesn't rush off the platforms
            rigidbody2D.gravityScale = noGravity;

            // Timer expiry only moves to Walk when no hit is pending; a hit in the same frame goes
            // to Stagger instead.
            if (myTimer >= idleTimer && isHit == false)
                state = State.Walk;
            if (isHit == true)
                state = State.Stagger;

    		yield return 0;
    	}

    	if(DEBUG_MODE)
    		Debug.Log ("Idle: Exit");
        rigidbody2D.gravityScale = initGravity;
    	NextState ();
    }

    void GetMoveDirection()
    {
        // 0 means left, 1 means right
        int dirSelector = Random.Range(0, 2);

        if (dirSelector == 0)
        {
            facingLeft = true;
        }
        else
        {
            facingLeft = false;
        }
    }

    IEnumerator WalkState()
    {
    	if(DEBUG_MODE)
    		Debug.Log ("Walk: Enter");

        anim.SetBool("isWalking", true);

    	myTimer = 0f;

    	walkTimer = Random.Range (minWalkTimer, maxWalkTimer);

        Groaning();

    	while (state == State.Walk)
    	{
    		myTimer += Time.deltaTime;

            // Move left or right
            if (facingLeft)
            {
                Vector3 tempPos = transform.position;
                tempPos.x -= mutantSpeed * Time.deltaTime;
                transform.position = tempPos;
                rcWallDir = transform.TransformDirection(Vector3.left);
            }
            else
            {
                Vector3 tempPos = transform.position;
                tempPos.x += mutantSpeed * Time.deltaTime;
                transform.position = tempPos;
                rcWallDir = transform.TransformDirection(Vector3.right);
            }

            // Wall raycast
            if (Physics2D.Raycast(outcastPos, rcWallDir, rcWallDist, layerMask.value))
            {
                facingLeft = !facingLeft;
            }

            // Switch back to idle when walkTimer is up
            if (myTimer >= walkTimer)
                state = State.Idle;

            if (isHit == true)
                state = State.Stagger;

    		yield return 0;
    	}

    	if(DEBUG_MODE)
    		Debug.Log ("Walk: Exit");
        anim.SetBool("isWalking", false);
    	NextState ();
    }

    IEnumerator StaggerState()
    {
    	if(DEBUG_MODE)
    		Debug.Log ("Stagger: Enter");

        anim.SetBool("isStaggering", true);

        isHit = false;

        staggerTimer = staggerDuration;

        audio.PlayOneShot(stagger);

    	while (state == State.Stagger)
    	{
            staggerTimer -= Time.deltaTime;

            // Example: with staggerDuration 1, after one second the enemy dies if mutantHP is 0 or
            // less, and otherwise counterattacks.
            if (staggerTimer <= 0f && mutantHP <= 0)
            {
                state = State.Death;
            }
            else if (staggerTimer <= 0f)
            {
                state = State.Attack;
            }

            yield return 0;
    	}

    	if(DEBUG_MODE)
    		Debug.Log ("Stagger: Exit");
        anim.SetBool("isStaggering", false);
    	NextState ();
    }

    IEnumerator AttackState()
    {
    	if(DEBUG_MODE)
    		Debug.Log ("Attack: Enter");

        anim.SetBool("isAttacking", true);

        attackTimer = attackDuration;
        attacked = false;
    	audio.PlayOneShot(attack);

        // Faces the player before swinging, regardless of which way the enemy was walking.
        if (player.transform.position.x < transform.position.x)
        {
            facingLeft = true;
        }
        else
        {
            facingLeft = false;
        }

        while (state == State.Attack)
    	{
            attackTimer -= Time.deltaTime;

            // Fires once, when 20% of the attack has passed: with attackDuration 1.5, that is once
            // the timer drops below 1.2, about 0.3 s in.
            if (!attacked && attackTimer < attackDuration * .8f)
            {
                Attack();
                attacked = true;
            }

            if (attackTimer <= 0f)
            {
                // Turns away from the player before walking on.
                facingLeft = !facingLeft;    
                state = State.Walk;
            }

            yield return 0;
    	}

    	if(DEBUG_MODE)
    		Debug.Log ("Attack: Exit");
        anim.SetBool("isAttacking", false);
    	NextState ();
    }

    void Attack()
    {
        // The hitbox is placed half a unit ahead on the facing side, and the sprite scale is set
        // to match.
        offsetPos = transform.position;
        
        if (facingLeft)
        {
            offsetPos.x = transform.position.x - .5f;
            Instantiate(outcastHitbox, offsetPos, Quaternion.identity);
            Vector3 scale = transform.localScale;
            scale.x = 1;
            transform.localScale = scale;
        }
        else
        {
            offsetPos.x = transform.position.x + .5f;
            Instantiate(outcastHitbox, offsetPos, Quaternion.identity);
            Vector3 scale = transform.localScale;
            scale.x = -1;
            transform.localScale = scale;
        }
    }

    IEnumerator DeathState()
    {
    	if(DEBUG_MODE)
    		Debug.Log ("Death: Enter");

        anim.SetBool("isDead", true);

        // Moving to the "BGobjects" layer before fading changes what the corpse can collide with.
        gameObject.layer = LayerMask.NameToLayer("BGobjects");

        audio.PlayOneShot(dead);
        AudioController.RemoveObject(gameObject);

        gameObject.AddComponent<FadeOut>();
        gameObject.GetComponent<FadeOut>().Init(180, 60, true);

    	// Waits here for as long as state remains Death.
    	while (state == State.Death)
    	{
            yield return 0;
    	}

        if (DEBUG_MODE)
            Debug.Log("Death: Exit");
        anim.SetBool("isDead", false);
        NextState();
    }

    void Groaning()
    {
        // Range with int bounds gives 0 to 9: 7 to 9 picks groan1 (3 in 10), 4 to 6 groan2 (3 in
        // 10), 0 to 3 groan3 (4 in 10).
        int randGroan = Random.Range(0, 10);
        if (randGroan > 6)
        {
            audio.PlayOneShot(groan1);
        }
        else if (randGroan > 3)
        {
            audio.PlayOneShot(groan2);
        }
        else
        {
            audio.PlayOneShot(groan3);
        }
    }

    public void TakeDamage(int dmg)
    {
        // Damage in Stagger, Attack or Death is ignored, so one hit cannot be counted twice during
        // the stagger.
        if (state == State.Walk || state == State.Idle)
        {
            mutantHP -= dmg;
            isHit = true;
            gameObject.AddComponent<Blinking>();
            GetComponent<Blinking>().Initialize(15, .05f);
        }
    }
}
