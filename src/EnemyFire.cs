using UnityEngine;

public class EnemyFire : MonoBehaviour
{
	public bool isAttacking;
	public BulletController bullet;
	public float bulletSpeed;

	public float rateOfFire;
	float shotCounter;
	public Transform firePoint;

	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// A zero counter makes the first shot fire on the first attacking frame, and stopping
		// resets it so the next burst starts at once too.
		if (isAttacking)
		{
			shotCounter -= Time.deltaTime;
			if (shotCounter <= 0)
			{
				shotCounter = rateOfFire;
				BulletController newBullet = Instantiate(bullet, firePoint.position, firePoint.rotation);
				newBullet.speed = bulletSpeed;
			}
		}
		else
		{
			shotCounter = 0;
		}
	}
}
