/*
 * Holds one ball's state: init resets the travel distance, target index and rotation, while
 * setType derives the ball's stats from a type number.
 */
using UnityEngine;

public class CBall : MonoBehaviour
{
	public float distance;
	public int iTarget;

	public int iCoin;
	public int iDamage;
	public int iMagazine;
	public int iStartCount;
	public float fMovespeed;

	public void init ()
	{
		distance = 0;
		iTarget = 0;

		gameObject.transform.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// Every stat is reset to its base value first, so each case changes only one field. For
	/// example, type 14 keeps iStartCount 5, iDamage 1 and iCoin 1 and sets iMagazine to 2. Numbers
	/// outside 0 to 19 fall to the default and act as type 0.
	/// </summary>
	public void setType (int iNumber)
	{
		fMovespeed = 1.0f;
		iDamage = 1;
		iMagazine = 0;
		iStartCount = 5;
		iCoin = 1;

		switch (iNumber) {
		case 0:
		default:
			iStartCount = 5;
			break;
		case 1:
			iStartCount = 10;
			break;
		case 2:
			iStartCount = 15;
			break;
		case 3:
			iStartCount = 20;
			break;
		case 4:
			iStartCount = 25;
			break;
		case 5:
			iStartCount = 30;
			break;
		case 6:
			iStartCount = 35;
			break;
		case 7:
			iStartCount = 40;
			break;
		case 8:
			iStartCount = 50;
			break;
		case 9:
			iStartCount = 60;
			break;
		case 10:
			iStartCount = 70;
			break;
		case 11:
			iStartCount = 80;
			break;
		case 12:
			iCoin = 2;
			break;
		case 13:
			iStartCount = 100;
			break;
		case 14:
			iMagazine = 2;
			break;
		case 15:
			iMagazine = 3;
			break;
		case 16:
			iCoin = 3;
			break;
		case 17:
			iMagazine = 4;
			break;
		case 18:
			iCoin = 4;
			break;
		case 19:
			iDamage = 2;
			break;
		}
	}
}
