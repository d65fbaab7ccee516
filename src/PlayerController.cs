/*
 * Steers the player sideways each physics step from device tilt and the A/D keys, wrapping it
 * across the screen edges, and runs coroutines that lift it upward for boosts or shrink it into a
 * black hole. The bust flag gates the boosts, so a StartFrom* call only begins a lift when none is
 * running. BlackHoleGameOver sets gameOverBlackHole, which stops FixedUpdate from moving the
 * player. Once the player's scale reaches zero, it shows the game-over window through
 * CameraController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{


	/// <summary>
	/// Static handle assigned in Awake; if several instances wake, the last one to run Awake is
	/// kept.
	/// </summary>
	public static PlayerController Instance;

	public Transform player;
	public Transform bullet;
	public Vector3 newPosition;
	float topY;

	/// <summary>
	/// True while a lift coroutine runs; the StartFrom* methods start nothing while it is set.
	/// </summary>
	public bool bust;
	public bool lerp;
	public bool bustRock;
	/// <summary>
	/// Once set, FixedUpdate skips both movement and the speed check.
	/// </summary>
	public bool gameOverBlackHole;
	float deltaX;
	

	Transform _transform;
	PlatformController platCont;
	ObjectsController objectController;
	GameObject spawnBallPosition;
	Rigidbody2D rigi;
	Vector3 jumpPosition;
	Vector3 start, finish;
	Time time;

	private float horizontal;

    private bool fire = false;

	void Awake()
	{
       
        Instance = this;
		_transform = transform;
		newPosition = new Vector3(0, 0, 0);
		spawnBallPosition = GameObject.Find("BulletSpawnPoint");
		platCont = GetComponent<PlatformController>();
	}

    void FixedUpdate()
    {
        if (!gameOverBlackHole)
        {
            PlayerMove();
            CheckSpeed();
        }
    }

	void PlayerMove()
	{
		// Found by tag only while the field is still unassigned.
		if (player == null)
		{
			player = GameObject.FindWithTag("Player").transform;

			
		}

		horizontal = Input.acceleration.x;

		// Together with the next check, this zeroes tilt in the open range (-0.05, 0.05): 0.03 is
		// caught here and -0.03 by the next check, so small jitter neither moves nor flips the
		// player.
		if (horizontal < 0.05f && horizontal > -0.01f)
		{
			horizontal = 0;

		}

		if (horizontal > -0.05f && horizontal < 0.01f)
		{
			horizontal = 0;
		}


		// Each step the player moves 5*deltaTime of the way toward a point one unit left; with a
		// 0.02 step that is 0.1 units.
		if (Input.GetKey(KeyCode.A))
		{
			player.localScale = new Vector3(-1, 1, 1);

			newPosition = new Vector3(player.transform.position.x - 1, player.transform.position.y, player.transform.position.z);

			player.transform.position = Vector3.Lerp(player.transform.position, newPosition, 5 * Time.deltaTime);
		}

		if (Input.GetKey(KeyCode.D))
		{
			player.localScale = new Vector3(1, 1, 1);

			newPosition = new Vector3(player.transform.position.x + 1, player.transform.position.y, player.transform.position.z);

			player.transform.position = Vector3.Lerp(player.transform.position, newPosition, 5 * Time.deltaTime);
		}

		// Facing follows the tilt sign through the x scale; zero tilt keeps the current facing.
		if (horizontal < 0)
		{

			player.localScale = new Vector3(-1, 1, 1);
			
		}
		else if (horizontal > 0)
		{
			player.localScale = new Vector3(1, 1, 1);
		}

		
		// The tilt target lies horizontal*5 units away, and the player covers 3*deltaTime of that
		// gap. For example, tilt 0.2 with a 0.02 step gives a target 1 unit away and a 0.06-unit
		// move. This runs after any key move, so keys and tilt add up.
		newPosition = new Vector3(player.transform.position.x + horizontal * 5, player.transform.position.y, player.transform.position.z);

        player.transform.position = Vector3.Lerp(player.transform.position, newPosition, 3 * Time.deltaTime);

        CheckMove();

    }

	/// <summary>
	/// Crossing x 4.1 jumps the player to -4.08 and the reverse. The targets sit just inside the
	/// opposite limit, so the next step does not wrap it straight back.
	/// </summary>
	void CheckMove()
    {
		
		if (player.transform.position.x >= 4.1f)
		{
            player.transform.position = new Vector3(-4.08f, player.transform.position.y, player.transform.position.z);
		}
		if (player.transform.position.x <= -4.1f)
		{
            player.transform.position = new Vector3(4.08f, player.transform.position.y, player.transform.position.z);
		}
    }

	/// <summary>
	/// While falling faster than 0.01 units per second, the main sprite is shown and the
	/// transform's second child is deactivated.
	/// </summary>
	public void CheckSpeed()
	{

		if (player.GetComponent<Rigidbody2D>().velocity.y < -0.01f)
		{
			player.transform.GetComponent<SpriteRenderer>().enabled = true;
			player.transform.GetChild(1).gameObject.SetActive(false);
		} else if (player.GetComponent<Rigidbody2D>().velocity.y < -0.1f)
		{
			player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -4f);
		}
	}

	public IEnumerator TranslateFromOwl()
	{
		bust = true;
		// The target height is fixed once at the start: 65 units above the current y.
		var newPos = new Vector3(player.transform.position.x, player.transform.position.y + 65, player.transform.position.z);
		Debug.Log("Owl");
		// Each frame the player rises 10*deltaTime along its up axis. Its velocity is overwritten
		// with a small upward 0.1, so physics does not carry it elsewhere meanwhile. At 10 units
		// per second, the 65-unit climb takes about 6.5 seconds.
		while (player.transform.position.y < newPos.y)
		{
			player.GetComponent<SpriteRenderer>().enabled = false;
			PlayerHolder.Instance.owl.SetActive(true);
			player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0.1f);
			player.transform.Translate(player.transform.up * Time.deltaTime * 10);
			// The camera only follows upward, easing toward the player's y with x held at 0 and z
			// at -10.
			if (CameraController.Instance.transform.position.y < player.position.y)
			{
				CameraController.Instance.transform.position = Vector3.Lerp(CameraController.Instance.transform.position, new Vector3(0, player.position.y, -10), 10 * Time.deltaTime);
			}
			yield return new WaitForEndOfFrame();
		}
		// These resets run only if the loop finishes; a coroutine ended by StopAllCoroutines skips
		// them.
		bust = false;
		player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
		player.GetComponent<SpriteRenderer>().enabled = true;
		PlayerHolder.Instance.owl.SetActive(false);
	}

	public IEnumerator TranslateFromBomb()
	{
		bust = true;
		// A 15-unit climb, about 1.5 seconds at 10 units per second, shown with the trail object.
		var newPos = new Vector3(player.transform.position.x, player.transform.position.y + 15, player.transform.position.z);
		PlayerHolder.Instance.trail.SetActive(true);
		while (player.transform.position.y < newPos.y)
		{
			player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0.1f);
			player.transform.Translate(player.transform.up * Time.deltaTime * 10);
			if (CameraController.Instance.transform.position.y < player.position.y)
			{
				CameraController.Instance.transform.position = Vector3.Lerp(CameraController.Instance.transform.position, new Vector3(0, player.position.y, -10), 10 * Time.deltaTime);
			}
			player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0.1f);
			yield return new WaitForEndOfFrame();
		}
		bust = false;
		player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
		PlayerHolder.Instance.trail.SetActive(false);
	}

	public IEnumerator TranslateFromSnake()
	{
		bust = true;
		// A 7.5-unit climb, about 0.75 seconds, with no extra visuals.
		var newPos = new Vector3(player.transform.position.x, player.transform.position.y + 7.5f, player.transform.position.z);
		while (player.transform.position.y < newPos.y)
		{
			player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0.1f);
			player.transform.Translate(player.transform.up * Time.deltaTime * 10);
			if (CameraController.Instance.transform.position.y < player.position.y)
			{
				CameraController.Instance.transform.position = Vector3.Lerp(CameraController.Instance.transform.position, new Vector3(0, player.position.y, -10), 10 * Time.deltaTime);
			}
			yield return new WaitForEndOfFrame();
		}
		bust = false;
		player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
	}

    /// <summary>
    /// A new lift starts only when none is running. StopAllCoroutines first ends any other
    /// coroutine on this component.
    /// </summary>
    public void StartFromOwl()
    {
		if (!bust)
		{
			StopAllCoroutines();
			StartCoroutine(TranslateFromOwl());
		}
    }

    public void StartFromBomb()
    {
		if (!bust)
		{
			StopAllCoroutines();
			StartCoroutine(TranslateFromBomb());
		}
    }

    public void StartFromSnake()
    {
		if (!bust)
		{
			StopAllCoroutines();
			StartCoroutine(TranslateFromSnake());
		}
    }

    /// <summary>
    /// Snaps the player onto the black hole and cancels any lift before the shrink sequence starts.
    /// </summary>
    public void BlackHoleGameOver(Transform blackhole)
    {
        player.transform.position = blackhole.position;
        StopAllCoroutines();
        StartCoroutine(BlackholeGameOverCoroutine(blackhole));
    }

    IEnumerator BlackholeGameOverCoroutine(Transform blackhole)
    {
        // The flag is set before the Rigidbody2D is destroyed, so FixedUpdate stops calling
        // CheckSpeed, which reads that component.
        player.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        gameOverBlackHole = true;
        Destroy(player.GetComponent<Rigidbody2D>());
        // MoveTowards moves the scale vector 2*deltaTime per frame along a straight line to zero.
        // From (±1,1,1), about 1.73 units away, that takes about 0.87 seconds. Meanwhile the
        // player spins 1000 degrees per second.
        while (player.localScale.x!=0)
        {
            player.localScale = Vector3.MoveTowards(player.localScale, new Vector3(0, 0, 0), Time.deltaTime * 2);
            player.Rotate(player.forward*Time.deltaTime*1000);
            yield return new WaitForEndOfFrame();
        }
        CameraController.Instance.recordCheck();
        CameraController.Instance.gameOverWindows.SetActive(true);
    }

    

}
