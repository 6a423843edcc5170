// Stand-in for the NGUI UI kit (not the kit): the widgets the scripts read and write, not drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;

	public Color color = Color.white;

	public float alpha
	{
		get { return this.color.a; }
		set { this.color.a = value; }
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text = "";

	/// <summary>
	/// Sizes the label to its text, 12 units a character.
	/// </summary>
	public void AssumeNaturalSize()
	{
		this.width = this.text.Length * 12;
	}
}

public class UIButton : MonoBehaviour
{
	/// <summary>
	/// The object tinted while the button is pressed; this stand-in does not tint.
	/// </summary>
	public GameObject tweenTarget;
}

public class UIPanel : MonoBehaviour
{
	/// <summary>
	/// The centre of the panel's visible area, in the panel's space.
	/// </summary>
	public Vector2 clipOffset;
}

public class UIScrollView : MonoBehaviour
{
}

public class UICamera : MonoBehaviour
{
}

public class UICenterOnChild : MonoBehaviour
{
	public GameObject centeredObject;

	/// <summary>
	/// Centres the panel above this object on one of its children at once.
	/// </summary>
	public void CenterOn(Transform target)
	{
		this.centeredObject = target.gameObject;
		Transform parent = base.transform.parent;
		while (parent.GetComponent<UIPanel>() == null)
		{
			parent = parent.parent;
		}
		parent.GetComponent<UIPanel>().clipOffset = base.transform.localPosition + target.localPosition;
	}
}
