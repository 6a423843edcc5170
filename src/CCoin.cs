/*
 * Places a coin, activates it and rolls its value with int Random.Range, which excludes coin_max,
 * then shows the value.
 */
using UnityEngine;

public class CCoin : MonoBehaviour
{
	private UILabel label;
	public int iValue;

	public void Awake ()
	{
		label = Etc.getChildGameObject (gameObject, "Label").GetComponent<UILabel> ();
	}

	public void create (Vector3 pos, int coin_min, int coin_max)
	{
		gameObject.SetActive (true);

		iValue = Random.Range (coin_min, coin_max);

		gameObject.transform.localPosition = pos;

		label.text = Etc.getStrNumber (iValue);
	}
}
