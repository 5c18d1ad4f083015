/*
 * Shows the results of a finished run, read from PlayerPrefs keys that the player script writes
 * before loading this scene, and returns to the main menu when Escape is pressed. The win check
 * comes first and needs all three Win keys. The loss check needs both D keys. Each key is deleted
 * once it is read, so a later visit shows only the newest run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndScreen : MonoBehaviour
{
	public Text messTxt;
	public Text timeTxt;
	public Text scorTxt;
	public Text lifeTxt;
	public Text leaveTxt;
	private float endTime;
	private int finScore;
	private int reLives;
	// Start is called before the first frame update
	void Start()
	{
		gameResults();
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SceneManager.LoadScene("MainMenu");
		}
	}

	private void gameResults()
	{
		// If neither key set is complete, every text keeps the value it was given in the scene.
		if (PlayerPrefs.HasKey("WinTime") && PlayerPrefs.HasKey("WinScore") && PlayerPrefs.HasKey("WinLives"))
		{
			messTxt.text = "Thank You For Playing! Here are you're results:";

			endTime = PlayerPrefs.GetFloat("WinTime");
			// Example: 125.7 seconds gives 2 minutes and floor(5.7) = 5 seconds, so the text shows
			// 02:05.
			int minutes = Mathf.FloorToInt(endTime / 60);
			int seconds = Mathf.FloorToInt(endTime - minutes * 60);
			string formattedTime = string.Format("{0:00}:{1:00}", minutes, seconds);
			timeTxt.text = "Game Time: " + formattedTime;
			PlayerPrefs.DeleteKey("WinTime");

			finScore = PlayerPrefs.GetInt("WinScore");
			scorTxt.text = "Final Score: " + finScore;
			PlayerPrefs.DeleteKey("WinScore");

			reLives = PlayerPrefs.GetInt("WinLives");
			lifeTxt.text = "Remaining Lives: " + reLives;
			PlayerPrefs.DeleteKey("WinLives");

			leaveTxt.text = "Press 'Esc' to return to Main Menu.";
		}
		else if (PlayerPrefs.HasKey("DTime") && PlayerPrefs.HasKey("DScore"))
		{
			// The loss branch does not write lifeTxt.
			messTxt.text = "Sorry! You lost all your lives! Here are you're results:";

			endTime = PlayerPrefs.GetFloat("DTime");
			int minutes = Mathf.FloorToInt(endTime / 60);
			int seconds = Mathf.FloorToInt(endTime - minutes * 60);
			string formattedTime = string.Format("{0:00}:{1:00}", minutes, seconds);
			timeTxt.text = "Game Time: " + formattedTime;
			PlayerPrefs.DeleteKey("DTime");

			finScore = PlayerPrefs.GetInt("DScore");
			scorTxt.text = "Final Score: " + finScore;
			PlayerPrefs.DeleteKey("DScore");

			leaveTxt.text = "Press 'Esc' to return to Main Menu.";

		}
	}
}
