/*
 * Drives one zombie block. create rolls hit points and a sprite, then activates the block, and
 * addHp changes and redraws the hit-point label. playCollisionAnimation starts a bounce that
 * Update steps every 0.02 seconds. Otherwise Update holds the sprite at rest, and the label
 * follows 53 units above it.
 */
using UnityEngine;


public class CBlock : MonoBehaviour
{
	private UISprite sprite;
	private UILabel label;
	public int iHp;

	private bool startCollisionAnimation;
	private int animationIdx;
	private Vector3 spritePos;
	private Vector3 labelPos;

	private float animationTimer;

	public void Awake ()
	{
		sprite = Etc.getChildGameObject (gameObject, "image").GetComponent<UISprite> ();
		label = Etc.getChildGameObject (gameObject, "Label").GetComponent<UILabel> ();
	}

	public void Update ()
	{
		if (startCollisionAnimation) {
			animationTimer += Time.deltaTime;

			if (animationTimer > 0.02f) {
				animationTimer = 0;

				animationIdx++;

				if (animationIdx >= 4) {
					startCollisionAnimation = false;
					return;
				}

				switch (animationIdx) {
				case 0:
					spritePos.Set (0, 5, 0);
					break;
				case 1:
					spritePos.Set (0, 10, 0);
					break;
				case 2:
					spritePos.Set (0, 5, 0);
					break;
				case 3:
					spritePos.Set (0, -5, 0);
					break;
				}

			}

			sprite.transform.localPosition = spritePos;
			labelPos = sprite.transform.localPosition;
			labelPos.y += 53;
			label.transform.localPosition = labelPos;



		} else {
			spritePos.Set (0, 0, 0);
			sprite.transform.localPosition = spritePos;
			labelPos = sprite.transform.localPosition;
			labelPos.y += 53;
			label.transform.localPosition = labelPos;
		}
	}

	public void create (Vector3 pos, int hp_min, int hp_max, int zombieType)
	{
		if (hp_min < 1) {
			hp_min = 1;
		}
		// Int Random.Range excludes hp_max, so (1, 5) yields 1 to 4.
		iHp = Random.Range (hp_min, hp_max);
		label.text = Etc.getStrNumber (iHp);

		// Type numbers from 20 up pick one of 20 sprites at random, and the name suffix is
		// 1-based.
		if (zombieType >= 20) {
			zombieType = Random.Range (0, 20);
		}
		sprite.spriteName = "zombie" + (zombieType + 1);

		gameObject.transform.localPosition = pos;

		gameObject.SetActive (true);
	}

	public void playCollisionAnimation ()
	{
		// A timer above 0.02 makes the first Update step straight to index 1. The sprite then
		// moves to y offsets 10, 5 and -5, and stops at index 4.
		animationTimer = 100;
		animationIdx = 0;
		startCollisionAnimation = true;

		spritePos.Set (0, 0, 0);
		sprite.transform.localPosition = spritePos;
		labelPos = sprite.transform.localPosition;
		labelPos.y += 53;
		label.transform.localPosition = labelPos;
	}

	public void addHp (int add)
	{
		iHp += add;

		// Subtracting more than the current total leaves zero.
		if (iHp < 0) {
			iHp = 0;
		}
		label.text = Etc.getStrNumber (iHp); 
	}

	public string getName (){
		return (sprite.spriteName);
	}
}
