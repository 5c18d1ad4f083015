/*
 * Ends the running application when Quit is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitOnClick : MonoBehaviour
{
	public void Quit()
	{
		Application.Quit();
	}
}
