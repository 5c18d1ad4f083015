using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
	/// <summary>
	/// Static so enemies and the player can add points directly; reset to zero whenever a scene
	/// with this component loads.
	/// </summary>
	public static int score;
	Text scorTxt;
	void Awake()
	{
		scorTxt = GetComponent<Text>();
		score = 0;
	}

	// Update is called once per frame
	void Update()
	{
		scorTxt.text = score.ToString();
	}
}
