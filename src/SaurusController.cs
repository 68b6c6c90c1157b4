/*
 * Runs the player character of an auto-scrolling level. FixedUpdate copies the rigidbody's
 * position and velocity into static fields, which other code reads, and Update checks them for
 * distance milestones; it also shifts the transform forward by `speed` every physics step.
 * Touching a "Power"-tagged object applies one of three random power-ups, each changing scale,
 * layer, jump force, speed and animation rate. Each power-up starts a countdown, and when it
 * expires powerBasic restores normal values. Jumps from touch, mouse or Space all go through
 * salta, which only adds force while grounded.
 */
using UnityEngine;

public class SaurusController : MonoBehaviour {
	public Transform Magic;
	public static float x_player = 0;
	public static float y_player;
	public static float x_player_speed;
	public static float y_player_speed;
	
	public float speed = 5;
	public Vector3 salting_speed = new Vector3(5, 400,0);

	Animator anim;
	bool grounded = false;
	/// <summary>
	/// A huge value means no power-up is timing out; Update resets it to this after reverting.
	/// </summary>
	float countdown = 10000000000f;
	float superpowerups = 1f;
	public static bool theend = false;
	public bool hempassat = false;
	public static bool hemacabat = false;
	// Use this for initialization
	void Start () 
	{
		theend = false;
		hempassat = false;
		hemacabat = false;
		anim = GetComponent<Animator>();
	}

	void powerPetit()
	{
		transform.localScale = new Vector3(0.1f,0.1f,0);
		Instantiate(Magic, transform.position, transform.rotation);
		// Switching to the "tiles" layer lasts while powered; powerBasic sets the layer back to
		// "player".
		gameObject.layer = LayerMask.NameToLayer("tiles");
		salting_speed = new Vector3(2, 500,0);
		speed = 2;
		anim.speed = 2f;
		// With superpowerups at 1 this is 5, and Update subtracts Time.deltaTime each frame, so
		// powerBasic runs about 5 seconds later.
		countdown = 5f*superpowerups;
		if(hempassat==true){salting_speed = new Vector3(3.8f,500,0);speed=3.8f;anim.speed=2.2f;}
	}

	void powerGran()
	{
		transform.localScale = new Vector3(0.45f,0.45f,0);
		Instantiate(Magic, transform.position, transform.rotation);
		gameObject.layer = LayerMask.NameToLayer("tiles");
		salting_speed = new Vector3(7, 500,0);
		speed = 7;
		anim.speed = 0.5f;
		countdown = 5f*superpowerups;
		// Once the 660 milestone has set hempassat, each power-up uses its faster variant.
		if(hempassat==true){salting_speed = new Vector3(8f,500,0);speed=8;anim.speed=0.6f;}
	}

	void powerDoble()
	{
		transform.localScale = new Vector3(0.2f,0.2f,0);
		Instantiate(Magic, transform.position, transform.rotation);
		gameObject.layer = LayerMask.NameToLayer("tiles");
		salting_speed = new Vector3(7, 500, 0);
		speed = 7;
		anim.speed = 2f;
		countdown = 5*superpowerups;
		if(hempassat==true){salting_speed = new Vector3(8f,500,0);speed=8;anim.speed=2.3f;}
	}

	void powerBasic()
	{
		transform.localScale = new Vector3(0.2f,0.2f,0);
		Instantiate(Magic, transform.position, transform.rotation);
		gameObject.layer = LayerMask.NameToLayer("player");
		salting_speed = new Vector3(3.8f, 450,0);
		speed = 3.8f;
		anim.speed=1f;
		if(hempassat==true){salting_speed = new Vector3(5f,450,0);speed=5;anim.speed=1.5f;}
	}

	void Update () 
	{
		// A band rather than an exact x is tested because the hero moves in steps; powerBasic runs
		// once, when x first enters it.
		if(x_player>=660 && x_player<670 && hempassat==false)
		{
			hempassat=true;
			powerBasic();
		}

		if(x_player>=1650 && x_player<1655)
		{
			hemacabat=true;
		}
		countdown = countdown - Time.deltaTime;
		// Reverting and then pushing the countdown back out makes this fire once per power-up.
		if(countdown<=0)
		{powerBasic();
			countdown = 10000000000f;}

		for(int i = 0; i < Input.touchCount; i++)
		{
			Touch thisTouch = Input.GetTouch(i);
			// Only a touch ending as a single tap jumps, so a second tap in the same sequence does
			// nothing.
			if(thisTouch.phase == TouchPhase.Ended && thisTouch.tapCount == 1)
			{salta();}
		}
		if(Input.GetMouseButtonDown(0)){salta();}
		if(Input.GetKeyDown(KeyCode.Space)){salta();}
		// Clearing the flag right after moving to (332,2,0) makes the jump-to-position happen once
		// per request.
		if(GameController.vincdelnivell2==true){transform.position = new Vector3(332,2,0);GameController.vincdelnivell2=false;}
	}

	void FixedUpdate () 
	{
		x_player = rigidbody2D.position.x;
		y_player = rigidbody2D.position.y;
		x_player_speed = rigidbody2D.velocity.x;
		y_player_speed = rigidbody2D.velocity.y;
		anim.SetFloat("y_speed", y_player_speed);
		// The forward move is applied to the transform directly, at speed units per second, on top
		// of any physics velocity.
		transform.position = transform.position+ new Vector3(speed*Time.deltaTime, 0,0);
		// Grounded is inferred from vertical velocity within [-1,1], so it also holds briefly near
		// the top of a jump.
		if(y_player_speed>=-1 && y_player_speed<=1){grounded = true;} 
		if(y_player_speed>1){grounded = false;}
		if(y_player_speed<-1){grounded = false;}
	}
	void salta()
	{
		if(grounded)
		{
			rigidbody2D.AddForce(new Vector3(salting_speed.x, salting_speed.y, 0));
			audio.Play();
		}
	}
	void OnCollisionEnter2D(Collision2D collP)
	{
		if(collP.gameObject.tag == "Power")
		{
			Destroy(collP.gameObject);
			// The integer overload excludes 4, so rand is 1, 2 or 3, picking petit, gran or doble
			// with equal odds.
			int rand = UnityEngine.Random.Range(1,4);
			if(rand<2)
			{
				powerPetit();
			}
			if(rand>=2 && rand<3)
			{
				powerGran();
			}
			if(rand>=3)
			{
				powerDoble();
			}
		}
	}
	void OnDestroy () {
		print("drestroyed");
		// Other scripts can read theend to learn the player object is gone.
		theend = true;
	}
}
