/*
 * Holds a finished flag, cleared in Awake and set by complateAnimation.
 */
using UnityEngine;

public class CTutorial : MonoBehaviour {

	public bool bFinish;

	public void Awake()
	{
		bFinish = false;
	}

	public void complateAnimation()
	{
		bFinish = true;
	}

}//CTutorial
