/*
 * Tracks whether the door is open and loads the scene at build index iChangeSceneNumber, clearing
 * the flag first.
 */
using UnityEngine;

public class CDoor : MonoBehaviour
{
	public int iChangeSceneNumber;
	public bool isOpendDoor;

	public void Awake ()
	{
		iChangeSceneNumber = 0;
		isOpendDoor = false;
	}

	public void ChangeSceneToGame ()
	{
		isOpendDoor = false;
		UnityEngine.SceneManagement.SceneManager.LoadScene (iChangeSceneNumber);
	}

	public void doorOpend ()
	{
		isOpendDoor = true;
	}
}
