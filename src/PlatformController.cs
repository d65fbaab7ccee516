/*
 * Drives one platform in a vertical jumping game, with its behaviour chosen by `num`: num 1 bobs
 * vertically, num 2 slides sideways, num 3 drops once touched, num 4 drops after repeated bounces,
 * and other values stay still. Update moves the platform through CheckControlPlatform each frame,
 * and once the camera reports game over it destroys platforms that sit below the player.
 * OnTriggerEnter2D reacts only to the "Player" tag and uses `k` either to toggle the parent's
 * collider or, for k == 2, to launch the player and count jumps in PlayerHolder.
 */
using UnityEngine;

public class PlatformController : MonoBehaviour {
	public static PlatformController Instance;
	public PlatformController[] childrens;
	public Vector2 newPosition;
	public Vector2 latePosition;
	public Transform triggerGameOver;
	PlayerController pc;
	CameraController cameraController;
	ObjectsController objectController;
	Vector3 blueMoveRight,blueMoveUp;
	Rigidbody2D rigi;
	float deltaX, deltaY,jumpPosY,bluePlatY;
	public int k,num,crashCount;
	int jumpCountInt;
	public bool jump,entTrigg,bustersCheck,canAdd;
	bool drope;
	public Sprite brownCrash;
	int rnd;
	bool jumpCount,jumpCountUpdate,playSound;


	void Awake()
	{
		
	}
	void Start () {

		// Sliding platforms first head toward x = -3, and CheckControlPlatform then flips this
		// target between -3 and 3.
		blueMoveRight = new Vector3 (-3f,gameObject.transform.position.y,gameObject.transform.position.z);
		bluePlatY = gameObject.transform.position.y;
		blueMoveUp = new Vector3 (gameObject.transform.position.x,gameObject.transform.position.y + 3f,gameObject.transform.position.z);

		// Every platform assigns itself in Start, so Instance refers to whichever platform started
		// last.
		Instance = this;
		objectController = ObjectsController.Instance;
		pc = PlayerController.Instance;
		// Random.Range with ints excludes the upper bound, so this always yields 0.
		rnd = Random.Range (0, 1);
		if (num == 1) {
			CheckPositionOtherPlat ();
		}



	}


	// Update is called once per frame
	void Update () {
		CheckControlPlatform (num);

		if (CameraController.Instance.gameOver) {
			// At game over, any platform lower than the player is removed.
			if (transform.position.y < PlayerController.Instance.player.position.y) {
				Destroy (gameObject);
			}
		}
	}

	public void OnTriggerEnter2D (Collider2D coll)
	{
		if (coll.gameObject.tag == "Player") {
			entTrigg = true;
			// For k == 1 and k == 0, the parent's collider is switched on or off only if the
			// parent has a BoxCollider2D.
			if (k == 1 && num != 3) {
				bustersCheck = true;
				if (transform.parent.GetComponent<BoxCollider2D> ()!= null) {
					transform.parent.GetComponent<Collider2D> ().enabled = true;
					entTrigg = false;
				}

			} else if (k == 0 && num != 3) {
				if (transform.parent.GetComponent<BoxCollider2D> ()!= null) {
					transform.parent.GetComponent<Collider2D> ().enabled = false;
					entTrigg = false;
					bustersCheck = false;
				}
				
			}else if (k ==2 && num !=3 ){


				if (num == 4 ) {
					gameObject.GetComponent<SpriteRenderer>().sprite = brownCrash;
					// Trace for num 4: the first contact takes jumpCountInt from 0 to 2 and the
					// second from 2 to 4, and both launch the player; the third contact finds 4 >=
					// 4, disables the collider and sets jumpCountUpdate, which skips the launch
					// below.
					if (jumpCountInt >= 4) {
						if (!playSound) {
							GetComponent<AudioSource>().Play();
							playSound = true;

						}

						gameObject.GetComponent<BoxCollider2D>().enabled = false;
						jumpCountUpdate = true;

					} else {
						gameObject.GetComponent<SpriteRenderer> ().sprite = brownCrash;
						jumpCountInt += 2;
					}

				}
					if(!jumpCountUpdate){
				jumpPosY = coll.transform.position.y;
				// The result is an upward velocity of (0, 12.1), and horizontal speed is cleared.
				coll.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 11f) * 1.1f;
				jump = true;
				newPosition = new Vector2(coll.transform.position.x , coll.transform.position.y);
				CameraController.Instance.plPosPC = newPosition;
				// The sound plays while the count is below 7; at 7, JumpPlay runs instead and the
				// count resets, so every eighth bounce uses JumpPlay.
				if(PlayerHolder.Instance.jumpsCount < 7)
				{
					GetComponent<AudioSource>().Play();
					PlayerHolder.Instance.jumpsCount++;
				}else{
					PlayerHolder.Instance.JumpPlay();	
					PlayerHolder.Instance.jumpsCount = 0;
				}
					}
				entTrigg = false;
			}
		}
	}







	void CheckControlPlatform(int num){
		if (num == 0) {
			

		}
		if (num == 1) {
			// Lerp uses a small per-frame fraction, so it eases toward a target beyond the ±0.7
			// band; crossing either edge moves the target past the opposite edge (+0.7 → -3.9,
			// -0.7 → +3.3).
			gameObject.transform.position = Vector3.Lerp (gameObject.transform.position, blueMoveUp, 0.3f * Time.deltaTime);
			if (gameObject.transform.position.y >= bluePlatY + 0.7f) {
				blueMoveUp.y = bluePlatY - 3.9f;
			} else if (gameObject.transform.position.y <= bluePlatY - 0.7f) {
				blueMoveUp.y = bluePlatY + 3.3f;
			}
		}
		if (num == 2) {
			gameObject.transform.position = Vector3.MoveTowards (gameObject.transform.position, blueMoveRight, 2f * Time.deltaTime);
			// Reversal happens at ±2.8, before the ±3 target is reached.
			if (gameObject.transform.position.x <= -2.8f) {
				blueMoveRight.x = 3f;
			} else if (gameObject.transform.position.x >= 2.8f) {
				blueMoveRight.x = -3f;
			}

		}
		// For num 3, no branch of OnTriggerEnter2D clears entTrigg, so the fall continues once the
		// player has touched the platform.
		if (num == 3 && entTrigg) {
			if (!playSound) {

				GetComponent<AudioSource>().Play();
				playSound = true;
			}
			if (GetComponent<BoxCollider2D> () != null) {
				gameObject.GetComponent<BoxCollider2D>().enabled = false;
				// Each frame the platform moves 0.5·dt of the way toward a point 10 below it, so
				// it sinks about 5 units per second.
				gameObject.transform.position = Vector3.Lerp (gameObject.transform.position, new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y - 10f, gameObject.transform.position.z), 0.5f * Time.deltaTime);

			}
		}
		if (num == 4 && jumpCountUpdate) {

			if (GetComponent<BoxCollider2D> () != null) {

				gameObject.GetComponent<BoxCollider2D>().enabled = false;
				gameObject.transform.position = Vector3.Lerp (gameObject.transform.position, new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y - 10f, gameObject.transform.position.z), 0.5f * Time.deltaTime);

			}
		}

	}
	void CheckPositionOtherPlat()
	{
		// The ray starts half a unit below centre and points up; if it hits a "Platform", that
		// platform moves to a random x from GameController.mass.
		Vector2 origin = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y -0.5f);
		Vector2 direction = new Vector2(0f, 1f);
		RaycastHit2D hit =  Physics2D.Raycast(origin,direction);
		if (hit.collider != null && hit.collider.tag =="Platform") {
			rnd = Random.Range(0,GameController.Instance.mass.Length);
			hit.collider.gameObject.transform.position = new Vector3 (GameController.Instance.mass[rnd], hit.collider.gameObject.transform.position.y, hit.collider.gameObject.transform.position.z);
		}
	}
}
