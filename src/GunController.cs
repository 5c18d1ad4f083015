using UnityEngine;

public class GunController : MonoBehaviour
{
	public bool isFiring;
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
		// Same cooldown as the enemy blaster: releasing fire resets it so the next press shoots
		// immediately.
		if (isFiring)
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
