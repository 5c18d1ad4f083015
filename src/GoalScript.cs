using UnityEngine;

public class GoalScript : MonoBehaviour
{
	float rotationSpeed = 72f;
	float changeMatTime = 0f;
	public Material[] goalShade;
	public MeshRenderer rend;

	// Start is called before the first frame update
	void Start()
	{
		rend = GetComponent<MeshRenderer>();
		rend.enabled = true;
	}

	// Update is called once per frame
	void Update()
	{
		// Turns rotationSpeed degrees a second.
		transform.Rotate(0, rotationSpeed * Time.deltaTime, 0);
		changeMatTime += Time.deltaTime;
		// The material alternates every 5 seconds across a 10-second cycle, so goalShade needs at
		// least two entries.
		if (changeMatTime < 5f)
		{
			rend.material = goalShade[0];
		}
		if (changeMatTime >= 5f)
		{
			rend.material = goalShade[1];
		}
		if (changeMatTime >= 10f)
		{
			changeMatTime = 0;
		}
	}
}
