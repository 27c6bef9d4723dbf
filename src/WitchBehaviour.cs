/*
 * Runs one enemy as a set of state coroutines. NextState turns the State value into a method name
 * such as IdleState, finds that private method by reflection and starts it. Each coroutine loops
 * once per frame while state stays the same, then clears its animation flag and calls NextState
 * for whatever state was set. Update supplies what the loops read (playerX, onLevel, the facing
 * scale and provokeTimer), while OnCollisionEnter2D and TakeDamage change state or isHit from
 * outside the loops. HP starts at 1, so a hit of 1 or more ends in Death once the stagger is over.
 */
using UnityEngine;
using System.Collections;

public class WitchBehaviour : MonoBehaviour
{

	GameObject player;
	PlayerBehaviour playerScript;
	float playerX;
	bool onLevel;
	Vector3 initialPos;
	public enum State
	{
		Idle,
		Provoke,
		Stagger,
		Aggro,
		Return,
		Attack,
		Death
	}

	int HP;
	bool isHit;
	bool facingLeft;
	float provokeTimer;
	float aggroTimer;
	float staggerTimer;
	float attackTimer;

	public State state;
	Animator animator;
	ParticleSystem leftEye;
	ParticleSystem rightEye;
	float idleGroanLoop;

	public AudioClip groan1;
	public AudioClip groan2;
	public AudioClip groan3;
	public AudioClip aggro;
	public AudioClip attack;
	public AudioClip stagger;
	public AudioClip dead;

	bool DEBUG_MODE = false;

	//gravestones should all be exported off the 0 position so we know when theyre on the same level as the player.
	float levelBuffer = 0.5f;
	float moveSpeed = 5f;
	float provokeDist = 5f;
	float aggroDist = 3f;
	float loseAggroDist = 5f;
	float staggerDuration = 1f;
	float attackDuration = 1.5f;

	public int witchDamage = -3;
	
	float returnToIdleDist = 0.2f;
	// Use this for initialization
	void Start()
	{
		HP = 1;
		isHit = false;
		initialPos = transform.position;
		AudioController.AddObject(gameObject);
		animator = GetComponent<Animator>();

		leftEye = transform.FindChild("RedGlow1").GetComponent<ParticleSystem>();
		leftEye.renderer.sortingLayerName = "Foreground";
		rightEye = transform.FindChild("RedGlow2").GetComponent<ParticleSystem>();
		rightEye.renderer.sortingLayerName = "Foreground";

		state = State.Idle;


		facingLeft = true;

		NextState();
	}
	void Update()
	{

		// IdleState resets this on entry, so Provoke needs at least 2 seconds spent in Idle first.
		provokeTimer += Time.deltaTime;

		if ( ! player)
		{
			player = GameObject.FindGameObjectWithTag("Player");		
		}
		if (player && ! playerScript)
		{
			playerScript = player.GetComponent<PlayerBehaviour>();
		}


		// Scale x is +1 when facingLeft and -1 otherwise, which mirrors the sprite.
		if(facingLeft == true) {
			Vector3 spriteScale = transform.localScale;
			spriteScale.x = 1f;
			transform.localScale = spriteScale;
		}
		else {
			Vector3 spriteScale = transform.localScale;
			spriteScale.x = -1f;
			transform.localScale = spriteScale;
		}

		playerX = player.transform.position.x;
		
		//these conditions unfortunately only works if the object is plain or spawned from prefab at the same position
		//if an object is set up with a positive or negative offset, provokeDist and aggroDis conditions must change as well
		if ( player.transform.position.y >= (transform.position.y - levelBuffer) 
		    && player.transform.position.y <= (transform.position.y + levelBuffer) )
		{ 
		    // Example: a witch at y 0 counts the player as on its level for any y from -0.5 to 0.5
		    // inclusive.
		    onLevel = true;						
		}
		
		else
			onLevel = false;

	}

	void OnCollisionEnter2D(Collision2D col)
		{
		// The touch deals damage in every state except Stagger and Death, even to a paused player;
		// only the switch to Attack is skipped while the player is paused.
		if (col.gameObject.tag == "Player" && state != State.Stagger && state != State.Death )
			{
			if(!col.gameObject.GetComponent<PlayerBehaviour>().paused)
			{
				state = State.Attack;
			}
			col.gameObject.GetComponent<HealthBar>().ChangeHealth(witchDamage);
			}
		}


	void NextState()
	{
		// Each State member needs a private instance method with its name plus "State"; if none
		// exists, GetMethod returns null and Invoke throws, so renaming either side breaks the
		// link.
		string methodName = state.ToString() + "State";
		System.Reflection.MethodInfo info = GetType().GetMethod(methodName,
			System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		StartCoroutine((IEnumerator)info.Invoke(this, null));


	}

	IEnumerator IdleState()
	{
		provokeTimer = 0;

		//logic for facing
		if (gameObject.transform.position.x - playerX <= 0)
		{
			// A player at the same x or to the right makes the witch face right.
			facingLeft = false;
		}
		else
		{
			facingLeft = true;
		}

		if (DEBUG_MODE)
			Debug.Log("Idle: Enter");
		//repeated check to see if need to provoke
		idleGroanLoop = Random.Range(2f, 6f);
		while (state == State.Idle)
		{
			idleGroanLoop -= Time.deltaTime;
			if (idleGroanLoop <= 0)
				{
				Groaning();
				}
			//if the player is close enough, provoke (go into an attack stance)
			if (Mathf.Abs(gameObject.transform.position.x - playerX) <= provokeDist
				&& onLevel
			    && ! playerScript.dead
				&& provokeTimer >= 2f)
			{
				state = State.Provoke;
			}
			if (isHit)
				state = State.Stagger;

			// isHit is checked after the provoke test, so a hit in the same frame wins.
			yield return 0;
		}

		if (DEBUG_MODE)
			Debug.Log("Idle: Exit");

		//logic for facing
		if (gameObject.transform.position.x - playerX <= 0)
		{
			facingLeft = false;
		}
		else
		{
			facingLeft = true;
		}


		NextState();
	}

	IEnumerator ProvokeState()
	{
		if (DEBUG_MODE)
			Debug.Log("Provoke: Enter");

		//logic for facing
		if (gameObject.transform.position.x - playerX <= 0)
		{
			facingLeft = false;
		}
		else
		{
			facingLeft = true;
		}
		animator.SetBool("isProvoked", true);
		leftEye.Play();
		rightEye.Play();
		


		while (state == State.Provoke)
		{
			//keep checking to see if player is in aggro range
			idleGroanLoop -= Time.deltaTime;
			if (idleGroanLoop <= 0)
				{
				Groaning();
				}
			if (Mathf.Abs(gameObject.transform.position.x - playerX) <= aggroDist
			    && onLevel
			    && ! playerScript.dead)
			{
				state = State.Aggro;
			}

			// The witch drops back to Idle only when the player is beyond 5 and on its level, so a
			// player who leaves the level keeps it provoked.
			if (Mathf.Abs(gameObject.transform.position.x - playerX) > provokeDist
			    && onLevel)
			{
				state = State.Idle;
			}

			if (isHit)
				state = State.Stagger;

			yield return 0;
		}

		if (DEBUG_MODE)
			Debug.Log("Provoke: Exit");

		// The eye particles are stopped and cleared on every exit from Provoke, including the exit
		// to Stagger.
		animator.SetBool("isProvoked", false);
		leftEye.Stop();
		rightEye.Stop();
		leftEye.Clear();
		rightEye.Clear();
		NextState();
	}

	IEnumerator AggroState()
	{
		if(DEBUG_MODE)
			Debug.Log("Aggro: Enter");
		animator.SetBool("isRunning", true);

		audio.PlayOneShot(aggro);

		while (state == State.Aggro)
		{
			//move towards the player
			//logic for facing
			if (gameObject.transform.position.x - playerX <= 0)
			{
				facingLeft = false;
			}
			else
			{
				facingLeft = true;
			}

			Vector3 witchPos = transform.position;
			// The witch moves toward playerX at 5 units per second; the chase ends only through
			// the leash below, a hit, or a collision that sets Attack.
			if (witchPos.x >= playerX)
			{
				witchPos.x -= moveSpeed * Time.deltaTime;
			}
			else
			{
				witchPos.x += moveSpeed * Time.deltaTime;
			}
			transform.position = witchPos;
			//if the witch gets too far from his staring point, return home
			if (Mathf.Abs(gameObject.transform.position.x - initialPos.x) >= loseAggroDist)
			{
				// Example: starting at x 10 and running left, the witch reaches x 5 after 1
				// second, 5 from home, and turns back.
				state = State.Return;

			}
			if (isHit)
				state = State.Stagger;

			yield return 0;
		}

		if (DEBUG_MODE)
			Debug.Log("Aggro: Exit");
		animator.SetBool("isRunning", false);
		NextState();
	}

	IEnumerator ReturnState()
	{
		if (DEBUG_MODE)
			Debug.Log("Return: Enter");
		animator.SetBool("isRunning", true);
		Groaning();

		//logic for facing
		if (gameObject.transform.position.x - initialPos.x <= 0)
		{
			facingLeft = false;
		}
		else
		{
			facingLeft = true;
		}
		
		// Facing is set once on entry and is not updated during the walk home.
		while (state == State.Return)
		{
			//move twards the initial position
			
			Vector3 witchPos = transform.position;
			// At 60 frames a second each step is about 0.08, less than the 0.4-wide stop band
			// around initialPos, so the walk lands inside the band instead of stepping past it.
			if (witchPos.x <= initialPos.x)
			{
				witchPos.x += moveSpeed * Time.deltaTime;
			}
			else
			{
				witchPos.x -= moveSpeed * Time.deltaTime;
			}
			transform.position = witchPos;
			
			//once back in position, return to idle
			if (Mathf.Abs(gameObject.transform.position.x - initialPos.x) <= returnToIdleDist)

			{
				state = State.Idle;
				
			}
			if (isHit)
				state = State.Stagger;

			yield return 0;
		}

		if (DEBUG_MODE)
			Debug.Log("Return: Exit");
		animator.SetBool("isRunning", false);
		NextState();
	}

	IEnumerator AttackState()
	{
		if (DEBUG_MODE)
			Debug.Log("Attack: Enter");
		animator.SetBool("isAttacking", true);

		audio.PlayOneShot(attack);

		// The witch holds for attackDuration, 1.5 seconds, then goes Return; TakeDamage ignores
		// hits during this time.
		attackTimer = attackDuration;

		//logic for facing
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
			//stay put and "attack" for set time
			attackTimer -= Time.deltaTime;

			if (attackTimer <= 0)
				state = State.Return;
			yield return 0;
		}

		if (DEBUG_MODE)
			Debug.Log("Attack: Exit");
		animator.SetBool("isAttacking", false);
		NextState();
	}


	IEnumerator StaggerState()
	{
		if (DEBUG_MODE)
			Debug.Log("Stagger: Enter");
		animator.SetBool("isStaggering", true);

		audio.PlayOneShot(stagger);

		// isHit is cleared on entry, so one hit causes one stagger.
		isHit = false;
		staggerTimer = staggerDuration;

		while (state == State.Stagger)
		{
			//die if out of HP once the stagger ends

			staggerTimer -= Time.deltaTime;

			// HP is judged only when the 1-second stagger ends: at 0 or below the witch dies,
			// otherwise it attacks.
			if (staggerTimer <= 0 && HP <= 0)
			{
				state = State.Death;
			}
			else if(staggerTimer <= 0)
			{
				state = State.Attack;
			}
			yield return 0;
		}

		if (DEBUG_MODE)
			Debug.Log("Stagger: Exit");
		animator.SetBool("isStaggering", false);
		NextState();
	}

	IEnumerator DeathState()
	{
		if (DEBUG_MODE)
			Debug.Log("Death: Enter");

		animator.SetBool("isDead", true);
		gameObject.layer = LayerMask.NameToLayer("BGobjects");
		audio.PlayOneShot(dead);
		AudioController.RemoveObject(gameObject);
		gameObject.AddComponent<FadeOut>();
		gameObject.GetComponent<FadeOut>().Init(180, 60, true);
		
		// No code in this class moves state out of Death, so this loop waits every frame unless
		// the public state is set from elsewhere.
		while (state == State.Death)
		{
			
			yield return 0;
		}

		if (DEBUG_MODE)
			Debug.Log("Death: Exit");
		animator.SetBool("isDead", false);
		NextState();
	}


	public void TakeDamage(int dmg)
	{
		// Hits count only in Return, Idle, Aggro and Provoke, and Blinking is added only for hits
		// that count.
		if (state == State.Return || state == State.Idle || state == State.Aggro || state == State.Provoke)
		{
			HP -= dmg;
			isHit = true;
			
			gameObject.AddComponent<Blinking>();
			GetComponent<Blinking>().Initialize(15, 0.05f);
		}
		
	}

	void Groaning()

	{
		float groanNoise = Random.Range(0.0f, 1f);

		// One uniform draw picks among three clips with roughly equal odds: above 0.66, above
		// 0.33, or the rest.
		if (groanNoise > 0.66f)
		{
			audio.PlayOneShot(groan1);
		}
		else if (groanNoise > 0.33f)
		{
			audio.PlayOneShot(groan2);
		}
		else
		{
			audio.PlayOneShot(groan3);
		}

		idleGroanLoop = Random.Range(2f, 6f);
	}
}
