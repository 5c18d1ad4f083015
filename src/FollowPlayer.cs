using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
	public GameObject player;
	private Vector3 offset;
	// Start is called before the first frame update
	void Start()
	{
		// The offset is taken once, so the camera keeps its starting distance but never rotates
		// with the player.
		offset = transform.position - player.transform.position;
	}

	// Update is called once per frame
	void LateUpdate()
	{
		transform.position = player.transform.position + offset;

	}
}
