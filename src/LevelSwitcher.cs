/*
 * Loads sceneName on demand or, when IsAutoLoad is set, time seconds after Start through a
 * coroutine started by name. ExitApplication quits the player.
 */
using UnityEngine;
using System.Collections;

public class LevelSwitcher : MonoBehaviour
{
	public string sceneName;
	public bool IsAutoLoad;
	public float time;
	public void Start()
	{
		if (IsAutoLoad)
		{
			StartCoroutine("FireLoading");
		}
	}

	public void ChangeScene()
	{
		Application.LoadLevel(sceneName);
	}
	
	IEnumerator FireLoading()
	{
		yield return new WaitForSeconds(time);
		this.ChangeScene();
	}

	public void ExitApplication()
	{
		Application.Quit();
	}
}
