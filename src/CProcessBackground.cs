/*
 * Scrolls a repeating background behind the rising camera, using three tiles 1270 units apart. A
 * tile moves to the top once the camera is more than 1270 above it.
 */
using System;
using UnityEngine;

public class CProcessBackground : MonoBehaviour
{
	private GameObject[] bgs;

	private GameObject[] bgeffects;

	private UICamera nguiCamera;

	private float fLastPosition;

	public void Awake()
	{
		this.bgs = new GameObject[3];
		this.bgeffects = new GameObject[4];
		this.bgs[0] = GameObject.Find("bg1");
		this.bgs[1] = GameObject.Find("bg2");
		this.bgs[2] = GameObject.Find("bg3");
		this.bgeffects[0] = GameObject.Find("1");
		this.bgeffects[1] = GameObject.Find("2");
		this.bgeffects[2] = GameObject.Find("3");
		this.bgeffects[3] = GameObject.Find("4");
		this.nguiCamera = GameObject.Find("Camera").GetComponent<UICamera>();
		this.init();
	}

	public void init()
	{
		this.bgs[0].transform.localPosition = new Vector2(0f, 0f);
		this.bgs[1].transform.localPosition = new Vector2(0f, 1270f);
		this.bgs[2].transform.localPosition = new Vector2(0f, 2540f);
		this.fLastPosition = this.bgs[2].transform.localPosition.y;
		// One of three sprite names is picked at random and used on all three tiles.
		int iBackground = UnityEngine.Random.Range(0, 3);
		string spriteName = "bg";
		if (iBackground == 0)
		{
			spriteName = "bg";
		}
		else if (iBackground == 1)
		{
			spriteName = "bg1";
		}
		else
		{
			spriteName = "bg2";
		}
		float alpha = 0.7058824f;
		for (int i = 0; i < this.bgs.Length; i++)
		{
			this.bgs[i].GetComponent<UISprite>().spriteName = spriteName;
		}
		for (int j = 0; j < this.bgeffects.Length; j++)
		{
			this.bgeffects[j].GetComponent<UISprite>().alpha = alpha;
		}
	}

	private void Update()
	{
		float fDistance = 0f;
		float fCameraOffset = 0f;
		if (MultiPlayMenuManager.Instance.b18_9)
		{
			fCameraOffset = 76f;
		}
		// The b18_9 offset of 76 is taken off first. For example, camera y 1300 against the first
		// tile at 0 gives 1300 > 1270, so that tile moves to 2540 + 1270 = 3810.
		float y = this.nguiCamera.transform.localPosition.y - fCameraOffset;
		for (int i = 0; i < 3; i++)
		{
			fDistance = y - this.bgs[i].transform.localPosition.y;
			if (fDistance > 1270f)
			{
				// fLastPosition tracks the highest tile, so the tiles leapfrog in turn.
				this.fLastPosition += 1270f;
				this.bgs[i].transform.localPosition = new Vector3(0f, this.fLastPosition, 0f);
			}
		}
	}
}
