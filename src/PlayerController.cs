/*
 * Moves the player body in one of three camera modes, chosen with keys 1, 2 and 3. Side-scrolling
 * translates the transform and pins z at 100. Top-down and first-person set a horizontal velocity
 * in Update, and FixedUpdate applies it while keeping the vertical speed. Collisions handle
 * grounding, checkpoints, coins, enemy shots and the winning end. A fall to y 22 or below, or an
 * enemy shot, costs a life and respawns the body at the last checkpoint. At zero lives, or on
 * reaching the end, time and score go to PlayerPrefs for the end screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
	public Rigidbody soldier;
	public float moveSpeed, jumpStrength;
	private Vector3 moveInput;
	private Vector3 moveVelocity;
	private float minimumX = -35f, maximumX = 35f;
	private float minimumY = -360f, maximumY = 360f;
	private float sensitivityX = 5f, sensitivityY = 5f;
	private float rotationX = 0f, rotationY = 90f;
	public int lives;
	public Text livesTxt;
	public float timer;
	public Text timerText;
	public Transform respawnPoint;
	public GunController gun;
	public CapsuleCollider playerCollide;
	public bool isGrounded;
	public Camera sideScroll, topDown, firstPerson;
	// Start is called before the first frame update
	void Start()
	{
		soldier = GetComponent<Rigidbody>();
		playerCollide = GetComponent<CapsuleCollider>();
		sideScroll.enabled = true;
		topDown.enabled = false;
		firstPerson.enabled = false;
		// Lives always start at 3 here, whatever value the inspector holds.
		lives = 3;
		SetLivesCounter();
	}

	// Update is called once per frame
	void Update()
	{
		// The text shows the time before this frame's delta is added.
		SetTimer();
		timer += Time.deltaTime;

		if (Input.GetKeyDown(KeyCode.Alpha1))
		{
			sideScroll.enabled = true;
			topDown.enabled = false;
			firstPerson.enabled = false;
		}
		if (Input.GetKeyDown(KeyCode.Alpha2))
		{
			sideScroll.enabled = false;
			topDown.enabled = true;
			firstPerson.enabled = false;
		}
		if (Input.GetKeyDown(KeyCode.Alpha3))
		{
			sideScroll.enabled = false;
			topDown.enabled = false;
			firstPerson.enabled = true;
		}
		// Only one branch runs each frame, tested in side, top-down, first-person order.
		if (sideScroll.enabled)
		{
			Cursor.lockState = CursorLockMode.None;
			// Pinning z at 100 keeps the side view on a single plane.
			soldier.position = new Vector3(soldier.position.x, soldier.position.y, 100);
			if (Input.GetKey(KeyCode.RightArrow))
			{
				// Yaw of 90 or 270 degrees makes forward translation move along +x or -x. Zeroing
				// angular velocity stops physics from turning the body away from that facing.
				transform.eulerAngles = new Vector3(soldier.rotation.eulerAngles.x, 90f, soldier.rotation.eulerAngles.z);
				soldier.angularVelocity = Vector3.zero;
				transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
			}
			else if (Input.GetKey(KeyCode.LeftArrow))
			{
				transform.eulerAngles = new Vector3(soldier.rotation.eulerAngles.x, 270f, soldier.rotation.eulerAngles.z);
				soldier.angularVelocity = Vector3.zero;
				transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);

			}
			if (Input.GetKeyDown(KeyCode.UpArrow) && isGrounded)
			{
				soldier.velocity = new Vector3(soldier.velocity.x, jumpStrength, soldier.velocity.z);
			}
			if (Input.GetKeyDown(KeyCode.Space))
			{
				gun.isFiring = true;
			}
			if (Input.GetKeyUp(KeyCode.Space))
			{
				gun.isFiring = false;
			}
		}
		else if (topDown.enabled)
		{
			Cursor.lockState = CursorLockMode.None;
			// Vertical input maps to world x, and horizontal input maps to negative z.
			moveInput = new Vector3(Input.GetAxisRaw("Vertical"), 0.0f, -Input.GetAxisRaw("Horizontal"));
			moveVelocity = moveInput * moveSpeed;

			Ray cameraRay = topDown.ScreenPointToRay(Input.mousePosition);
			// The mouse ray is intersected with the horizontal plane through the world origin. The
			// body turns toward the hit point at its own height, so it only yaws. If the ray
			// misses the plane, the facing stays unchanged.
			Plane groundPlane = new Plane(Vector3.up, Vector3.zero);
			float rayLength;
			if (groundPlane.Raycast(cameraRay, out rayLength))
			{
				Vector3 pointToLook = cameraRay.GetPoint(rayLength);
				Debug.DrawLine(cameraRay.origin, pointToLook, Color.blue);
				transform.LookAt(new Vector3(pointToLook.x, soldier.position.y, pointToLook.z));
			}

			if (Input.GetKeyDown(KeyCode.Space) && isGrounded)
			{
				soldier.velocity = new Vector3(soldier.velocity.x, jumpStrength, soldier.velocity.z);
			}
			if (Input.GetMouseButtonDown(0))
			{
				gun.isFiring = true;
			}
			else if (Input.GetMouseButtonUp(0))
			{
				gun.isFiring = false;
			}
		}
		else if (firstPerson.enabled)
		{
			Cursor.lockState = CursorLockMode.Confined;
			// Yaw turns by each mouse step; the clamp keeps the total pitch within minimumX and
			// maximumX.
			rotationY = Input.GetAxis("Mouse X") * sensitivityY;
			rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
			transform.Rotate(0f, rotationY, 0.0f, Space.World);

			float lastX = rotationX;
			// Example: rotationX of 30 with a mouse step of 2 gives 30 + 10 = 40, which is clamped
			// to 35, so the camera pitches by 30 − 35 = −5 degrees.
			rotationX = Mathf.Clamp(rotationX + Input.GetAxis("Mouse Y") * sensitivityX, minimumX, maximumX);
			firstPerson.transform.Rotate(lastX - rotationX, 0.0f, 0.0f);

			moveInput = new Vector3(Input.GetAxisRaw("Horizontal"), 0.0f, Input.GetAxisRaw("Vertical"));
			// The input turned to the body's facing; it is scaled by moveSpeed in FixedUpdate.
			moveVelocity = transform.rotation * moveInput;
			soldier.angularVelocity = Vector3.zero;
			
			if (Input.GetKeyDown(KeyCode.Space) && isGrounded)
			{
				soldier.velocity = new Vector3(soldier.velocity.x, jumpStrength, soldier.velocity.z);
			}
			if (Input.GetMouseButtonDown(0))
			{
				gun.isFiring = true;
			}
			else if (Input.GetMouseButtonUp(0))
			{
				gun.isFiring = false;
			}
		}
		Fall();
		if (lives <= 0)
		{
			PlayerPrefs.SetFloat("DTime", timer);
			PlayerPrefs.SetInt("DScore", ScoreManager.score);
			SceneManager.LoadScene("EndScreen");
		}
	}
	void FixedUpdate()
	{
		if (topDown.enabled)
		{
			// Vertical speed is kept from physics, so gravity and jumps survive the horizontal
			// overwrite.
			Vector3 ySpeed = new Vector3(0.0f, soldier.velocity.y, 0.0f);
			soldier.velocity = moveVelocity;
			soldier.velocity += ySpeed;
		}
		if (firstPerson.enabled)
		{
			Vector3 ySpeed = new Vector3(0.0f, soldier.velocity.y, 0.0f);
			// First-person velocity was not scaled in Update, so moveSpeed is applied here; the
			// top-down velocity was already scaled.
			soldier.velocity = moveVelocity * moveSpeed;
			soldier.velocity += ySpeed;

		}
	}
	void SetTimer()
	{
		int minutes = Mathf.FloorToInt(timer / 60);
		int seconds = Mathf.FloorToInt(timer - minutes * 60);
		string formattedTime = string.Format("{0:00}:{1:00}", minutes, seconds);
		timerText.text = formattedTime;
	}
	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.CompareTag("Platform") || collision.gameObject.CompareTag("Checkpoint") || collision.gameObject.CompareTag("MovingPlatform"))
		{
			isGrounded = true;
		}
		if (collision.gameObject.CompareTag("Checkpoint"))
		{
			// The checkpoint turns green and becomes the respawn target for both falls and enemy
			// hits.
			collision.gameObject.GetComponent<Renderer>().material.color = Color.green;
			respawnPoint = collision.gameObject.transform;
			Debug.Log(respawnPoint.position);
		}
		if (collision.gameObject.CompareTag("Coin"))
		{
			soldier.angularVelocity = Vector3.zero;
			collision.gameObject.SetActive(false);
			ScoreManager.score++;
		}
		if (collision.gameObject.CompareTag("MovingPlatform"))
		{
			// Parenting to a moving platform carries the player along with it until
			// OnCollisionExit clears the parent.
			transform.parent = collision.transform;
		}
		if (collision.gameObject.tag == "EnemyShot")
		{
			lives--;
			// An enemy shot respawns the body one unit above the checkpoint, while Fall uses the
			// checkpoint's exact position.
			soldier.transform.position = new Vector3(respawnPoint.position.x, respawnPoint.position.y + 1, respawnPoint.position.z);
			SetLivesCounter();
		}
		if (collision.gameObject.tag == "Ending")
		{
			// The end screen's win branch reads and then deletes these keys.
			PlayerPrefs.SetFloat("WinTime", timer);
			PlayerPrefs.SetInt("WinScore", ScoreManager.score);
			PlayerPrefs.SetInt("WinLives", lives);
			SceneManager.LoadScene("EndScreen");
		}
	}
	void OnCollisionExit(Collision collision)
	{
		// Leaving any platform or checkpoint ungrounds; leaving a moving platform also unparents.
		if (collision.gameObject.CompareTag("Platform") || collision.gameObject.CompareTag("Checkpoint") || collision.gameObject.CompareTag("MovingPlatform"))
		{
			isGrounded = false;
		}

		if (collision.gameObject.CompareTag("MovingPlatform"))
		{
			transform.parent = null;
		}
	}
	void Fall()
	{
		// Any y at or below 22, such as 21.9, costs one life and moves the body to respawnPoint's
		// position.
		if (soldier.position.y <= 22)
		{
			lives--;
			soldier.transform.position = respawnPoint.position;
			SetLivesCounter();
		}
	}
	void SetLivesCounter()
	{
		livesTxt.text = lives.ToString();
	}
}
