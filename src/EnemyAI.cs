/*
 * Turns an enemy toward the object tagged Player every frame and switches its EnemyFire on while
 * that object is closer than 7 units. A hit from an object tagged PBullet hides the bullet, adds
 * point to the shared score and destroys the enemy.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
	public Transform player;
	public int point = 2;
	public EnemyFire blaster;
	public BoxCollider enemyCollide;
	public PlayerController play;
	// Start is called before the first frame update
	void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player").transform;
		enemyCollide = GetComponent<BoxCollider>();
		play = GetComponent<PlayerController>();
	}

	// Update is called once per frame
	void Update()
	{
		transform.LookAt(player);

		float dist = Vector3.Distance(gameObject.transform.position, player.transform.position);
		if (dist < 7f)
		{
			blaster.isAttacking = true;
		}
		else
		{
			blaster.isAttacking = false;
		}

	}

	private void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "PBullet")
		{
			collision.gameObject.SetActive(false);
			ScoreManager.score += point;
			Destroy(gameObject);
		}
	}
}
