/*
 * Shows one ball type as a cell in a horizontally scrolling NGUI panel. setType picks the icon
 * sprite and label text for a type number, and these match the stats CBall.setType gives the same
 * number. Update shrinks the cell the farther it sits from the panel's clip offset, then scales
 * and places the icon and text to fit. Awake caches the children, so it must run before setType.
 */
using UnityEngine;

public class CBallitem : MonoBehaviour
{

	private UIPanel myPanel;
	private UIWidget myWidget;

	private UIWidget abilityiConWidget;

	private GameObject abilityiConObj;
	private GameObject abilityTextObj;

	private float cellWidth;
	private float downScale;
	private float pos;
	private float dist;

	void Awake ()
	{
		// The panel is found by object name, so a scene object named ScrollView with a UIPanel
		// must exist when this item wakes.
		myPanel = GameObject.Find ("ScrollView").GetComponent<UIPanel> ();
		myWidget = GetComponent<UIWidget> ();

		// cellWidth is the distance at which shrinking stops, and downScale is the share of the
		// width lost at that distance.
		cellWidth = 130;
		downScale = 0.5f;

		abilityTextObj = Etc.getChildGameObject (gameObject, "abilityText");
		abilityiConObj = Etc.getChildGameObject (gameObject, "abilityiCon");

		abilityiConWidget = abilityiConObj.GetComponent<UIWidget> ();
	}

	public void setType (int iNumber)
	{
		// Both components are fetched on each call from the children cached in Awake.
		UILabel label = abilityTextObj.GetComponent<UILabel> ();
		UISprite sprite = abilityiConObj.GetComponent<UISprite> ();

		switch (iNumber) {
		case 0:
		default:
			sprite.spriteName = "ball x";
			label.text = "X5";
			break;
		case 1:
			sprite.spriteName = "ball x";
			label.text = "X10";
			break;
		case 2:
			sprite.spriteName = "ball x";
			label.text = "X15";
			break;
		case 3:
			sprite.spriteName = "ball x";
			label.text = "X20";
			break;
		case 4:
			sprite.spriteName = "ball x";
			label.text = "X25";
			break;
		case 5:
			sprite.spriteName = "ball x";
			label.text = "X30";
			break;
		case 6:
			sprite.spriteName = "ball x";
			label.text = "X35";
			break;
		case 7:
			sprite.spriteName = "ball x";
			label.text = "X40";
			break;
		case 8:
			sprite.spriteName = "ball x";
			label.text = "X50";
			break;
		case 9:
			sprite.spriteName = "ball x";
			label.text = "X60";
			break;
		case 10:
			sprite.spriteName = "ball x";
			label.text = "X70";
			break;
		case 11:
			sprite.spriteName = "ball x";
			label.text = "X80";
			break;
		case 12:
			sprite.spriteName = "gold x2";
			label.text = "X2";
			break;
		case 13:
			sprite.spriteName = "ball x";
			label.text = "X100";
			break;
		case 14:
			sprite.spriteName = "magazine x2";
			label.text = "+2";
			break;
		case 15:
			sprite.spriteName = "magazine x2";
			label.text = "+3";
			break;
		case 16:
			sprite.spriteName = "gold x2";
			label.text = "X3";
			break;
		case 17:
			sprite.spriteName = "magazine x2";
			label.text = "+4";
			break;
		case 18:
			sprite.spriteName = "gold x2";
			label.text = "X4";
			break;
		case 19:
			sprite.spriteName = "demage x2";
			label.text = "X2";
			break;
		}
	}

	void Update ()
	{
		// pos is the item's horizontal offset from the centre of the clipped view, and dist clamps
		// its size to 0..cellWidth.
		pos = transform.localPosition.x - myPanel.clipOffset.x;
		dist = Mathf.Clamp (Mathf.Abs (pos), 0, cellWidth);

		// Width falls linearly from 130 at the centre to 65 at one cell away or more. For example,
		// dist 40 gives 130 - 20 = 110. The division and multiplication by cellWidth cancel out.
		myWidget.width = System.Convert.ToInt32 ((cellWidth - dist * downScale) / cellWidth * cellWidth);
		abilityiConWidget.width = (int)(myWidget.width * 0.4f);

		// At a width of 130, scale is about 2.71, text scale about 1.35, and the icon and text sit
		// about 54 units below the item's origin.
		float scale = myWidget.width / 48.0f;

		float fTextScale = scale * 0.5f;

		abilityTextObj.transform.localScale = new Vector3 (fTextScale, fTextScale, 0);

		abilityiConObj.transform.localPosition = new Vector3 (0, -20.0f * scale, 0);
		abilityTextObj.transform.localPosition = new Vector3 (0, -20.0f * scale, 0);

	}
}
