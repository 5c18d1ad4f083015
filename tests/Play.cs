using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Plays the game through the host, as a player would.
static class Play
{
	// The level after its first frame, with no results left from an earlier game.
	public static PlayerController Level()
	{
		foreach (var key in new[] { "WinTime", "WinScore", "WinLives", "DTime", "DScore" })
		{
			PlayerPrefs.DeleteKey(key);
		}
		Program.Start();
		Do("click Play", "frames 1");
		return Get<PlayerController>("Player");
	}

	public static void Do(params string[] lines)
	{
		foreach (var line in lines)
		{
			Program.Do(line);
		}
	}

	public static T Get<T>(string name) => Program.Find(name).GetComponent<T>();
	public static string Label(string name) => Get<Text>(name).text;
	public static string At(string name) => Program.Find(name).transform.position.ToString();
	public static string Facing(string name) => Program.Find(name).transform.forward.ToString();
	public static int Count(string name) => Engine.objects.Count(o => o.activeSelf && o.name == name);
}
