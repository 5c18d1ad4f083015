using UnityEngine;

public class BulletController : MonoBehaviour
{
	public float speed;

	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
		// Lifetime is fixed at 1.5 seconds after spawning; calling this each frame only
		// re-requests the same destruction.
		Destroy(gameObject, 1.5f);
	}
}
