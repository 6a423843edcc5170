/*
 * Runs the player's head: a circle collider that rises, steers by touch, and drags up to 30 pooled
 * ball sprites along the SplineTrailRenderer spline. iCount, shown on the label, is the ball
 * count. Coins raise it, and pushing against a BLOCK spends one ball per interval while damaging
 * the block, until zero sets bDie. Awake builds the pools and then calls init, which can run again
 * to restart. PlayerUpdate is called from outside with the wave number and moves the head and
 * camera and resolves hits; LateUpdate then lays the balls along the trail.
 */
using System;
using UnityEngine;

public class CPlayer : MonoBehaviour
{
	/// <summary>
	/// PlayerUpdate moves by this fixed step rather than Time.deltaTime, so the distance per call
	/// is the same at any frame rate.
	/// </summary>
	public float dt = 0.016666668f;

	private int iCount;

	public Camera nguiCam;

	public GameObject prefab_ball;

	public GameObject prefab_boxDestoryEffect;

	public GameObject prefab_ballDestoryEffect;

	public GameObject prefab_ballShootEffect;

	private GameObject trail_obj;

	private SplineTrailRenderer trailReference;

	public CBall _ball;

	/// <summary>
	/// iCount can exceed the pool of 30, but at most 30 balls are shown. A ball's iTarget is its
	/// slot behind the head, where slot 0 sits at the head.
	/// </summary>
	private CBall[] balls;

	private CBlock CollisionBlock;

	private CircleCollider2D circle;

	private ParticleSystem[] boxDestoryEffects;

	private ParticleSystem[] ballDestoryEffects;

	private GameObject shooter;

	private float shootDelay;

	private Vector3 moveSpeed;

	/// <summary>
	/// Holds the Began time for finger indexes 0 and 1, zeroed when the touch ends, so the later of
	/// two touches can steer.
	/// </summary>
	private float[] touchTime;

	private UILabel label;

	private float removeBallTimer;

	private Vector3 cameraPosition;

	private Vector3 cameraShaking;

	private bool bMove;

	private bool bLeft;

	private bool bRight;

	private bool rightShaking;

	private bool bShoot;

	private bool bShootBallAnimation;

	public bool bDie;

	public int iLastBallCount;

	/// <summary>
	/// Seconds between ball spends while on a block: 0.1 on contact, then shorter with each hit. It
	/// also sets the trail's catch-up step.
	/// </summary>
	private float fCollisionSpeed;

	/// <summary>
	/// Multiplies the rise speed. It drops to 0 on death or pause and recovers by 0.3 per second in
	/// PlayerUpdate, so it takes about 3.3 s to get back to 1.
	/// </summary>
	private float fSlow;

	private void Awake()
	{
		this.label = Etc.getChildGameObject(base.gameObject, "Label").GetComponent<UILabel>();
		this.balls = new CBall[30];
		this.touchTime = new float[2];
		this.boxDestoryEffects = new ParticleSystem[5];
		this.ballDestoryEffects = new ParticleSystem[30];
		this.shooter = GameObject.Find("Shooter");
		GameObject uiRoot = GameObject.Find("UI Root");
		this.circle = base.GetComponent<CircleCollider2D>();
		this.trail_obj = GameObject.Find("trail");
		this.trailReference = this.trail_obj.GetComponent<SplineTrailRenderer>();
		this.prefab_ball.GetComponent<UISprite>().spriteName = "bullet" + MultiPlayMenuManager.Instance.mProgress.data.iBallSkinIdx;
		this._ball = this.prefab_ball.GetComponent<CBall>();
		this._ball.setType(MultiPlayMenuManager.Instance.mProgress.data.iBallSkinIdx);
		for (int i = 0; i < this.balls.Length; i++)
		{
			this.balls[i] = Instantiate(this.prefab_ball, uiRoot.transform).GetComponent<CBall>();
			this.balls[i].transform.localPosition = new Vector3(0f, base.gameObject.transform.localPosition.y, 0f);
			this.balls[i].gameObject.SetActive(false);
		}
		for (int j = 0; j < this.boxDestoryEffects.Length; j++)
		{
			this.boxDestoryEffects[j] = Instantiate(this.prefab_boxDestoryEffect, uiRoot.transform).GetComponent<ParticleSystem>();
			this.boxDestoryEffects[j].Stop();
			this.boxDestoryEffects[j].gameObject.SetActive(false);
		}
		for (int k = 0; k < this.ballDestoryEffects.Length; k++)
		{
			this.ballDestoryEffects[k] = Instantiate(this.prefab_ballDestoryEffect, uiRoot.transform).GetComponent<ParticleSystem>();
			this.ballDestoryEffects[k].Stop();
			this.ballDestoryEffects[k].gameObject.SetActive(false);
		}
		this.init();
	}

	public void init()
	{
		this.CollisionBlock = null;
		this.bMove = true;
		this.bLeft = true;
		this.bRight = true;
		this.bShoot = false;
		this.bShootBallAnimation = false;
		this.fSlow = 1f;
		for (int i = 0; i < this.boxDestoryEffects.Length; i++)
		{
			this.boxDestoryEffects[i].Stop();
			this.boxDestoryEffects[i].gameObject.SetActive(false);
		}
		for (int j = 0; j < this.ballDestoryEffects.Length; j++)
		{
			this.ballDestoryEffects[j].Stop();
			this.ballDestoryEffects[j].gameObject.SetActive(false);
		}
		this.shooter.transform.localPosition = new Vector3(0f, -530f, 0f);
		this.label.transform.localScale = new Vector3(1f, 1f);
		base.transform.localPosition = new Vector2(0f, -442f);
		float fCameraOffset = 0f;
		if (MultiPlayMenuManager.Instance.b18_9)
		{
			fCameraOffset = 80f;
		}
		this.cameraPosition.Set(0f, fCameraOffset, 0f);
		this.nguiCam.transform.localPosition = this.cameraPosition;
		this.shootDelay = 0f;
		this.clearTrail();
		this.setCount(this._ball.iStartCount, true);
		this.bMove = true;
		this.bLeft = true;
		this.bRight = true;
		this.CollisionBlock = null;
		this.bDie = false;
	}

	public void PlayerUpdate(int iWave)
	{
		this.shootAnimation();
		if (this.bDie)
		{
			return;
		}
		if (!this.bShoot)
		{
			return;
		}
		// With dt at 1/60, side speed is about 10.42 × fMovespeed and the base rise is about 8.33
		// units per call.
		float fSideSpeed = 625f * this.dt * this._ball.fMovespeed;
		float fRiseSpeed = 500f * this.dt;
		float fTouchOffset = 0f;
		if (this.fSlow < 1f)
		{
			this.fSlow += Time.deltaTime * 0.3f;
			if (this.fSlow > 1f)
			{
				this.fSlow = 1f;
			}
		}
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (i >= this.touchTime.Length)
			{
				break;
			}
			if (Input.touches[i].phase == TouchPhase.Began)
			{
				this.touchTime[i] = Time.time;
			}
			else if (Input.touches[i].phase == TouchPhase.Canceled || Input.touches[i].phase == TouchPhase.Ended)
			{
				this.touchTime[i] = 0f;
			}
		}
		// One touch steers toward its side of the screen center, as far as bLeft and bRight allow.
		if (Input.touchCount == 1)
		{
			fTouchOffset = Input.touches[0].position.x - Screen.width * 0.5f;
			if (fTouchOffset > 0f)
			{
				if (this.bRight)
				{
					this.moveSpeed.x = fSideSpeed;
				}
			}
			else if (this.bLeft)
			{
				this.moveSpeed.x = -fSideSpeed;
			}
			this.moveSpeed.y = 0f;
			base.gameObject.transform.localPosition += this.moveSpeed;
		}
		else if (Input.touchCount >= 2)
		{
			// When both touches began at the same moment, fTouchOffset stays 0 and the head steers
			// left, if left is allowed.
			if (this.touchTime[0] > this.touchTime[1])
			{
				fTouchOffset = Input.touches[0].position.x - Screen.width * 0.5f;
			}
			else if (this.touchTime[0] < this.touchTime[1])
			{
				fTouchOffset = Input.touches[1].position.x - Screen.width * 0.5f;
			}
			// With two or more touches, only the first two count, and the one that began more
			// recently set fTouchOffset above.
			if (fTouchOffset > 0f)
			{
				if (this.bRight)
				{
					this.moveSpeed.x = fSideSpeed;
				}
			}
			else if (this.bLeft)
			{
				this.moveSpeed.x = -fSideSpeed;
			}
			this.moveSpeed.y = 0f;
			base.gameObject.transform.localPosition += this.moveSpeed;
		}
		else
		{
			this.moveSpeed.x = 0f;
		}
		this.objViewOutCheck();
		if (this.bMove)
		{
			// The wave adds 9.375 per wave, capped at 500 from wave 54 on. At wave 10 and full
			// speed, the rise is (8.33 + 93.75/60) × fSlow ≈ 9.90 per call.
			float fWaveSpeed = iWave * 9.375f;
			if (fWaveSpeed > 500f)
			{
				fWaveSpeed = 500f;
			}
			this.moveSpeed.x = 0f;
			this.moveSpeed.y = (fRiseSpeed + fWaveSpeed * this.dt) * this.fSlow;
			base.transform.localPosition += this.moveSpeed;
		}
		// The camera follows only once the head reaches y = -200, staying 200 above it plus the
		// b18_9 offset. Until then, the shoot sound is requested on each call.
		if (base.transform.localPosition.y >= -200f)
		{
			float fCameraOffset = 0f;
			if (MultiPlayMenuManager.Instance.b18_9)
			{
				fCameraOffset = 80f;
			}
			this.cameraPosition.Set(0f, base.transform.localPosition.y + 200f + fCameraOffset, 0f);
			this.nguiCam.transform.localPosition = this.cameraPosition;
		}
		else
		{
			CSound.Instance.playShootSound();
		}
		this.processCollision();
	}

	public void LateUpdate()
	{
		this.trail();
	}

	private void shootAnimation()
	{
		// Runs only before the shot. Between 0.1 and 0.2 s the shooter dips 10 units to -540;
		// after 0.2 s, bShoot releases the head. init zeroes shootDelay to rerun this.
		if (this.bShoot)
		{
			return;
		}
		this.shootDelay += Time.deltaTime;
		if (this.shootDelay > 0.1f && this.shootDelay < 0.2f)
		{
			this.shooter.transform.localPosition = new Vector3(0f, -540f, 0f);
		}
		else
		{
			this.shooter.transform.localPosition = new Vector3(0f, -530f, 0f);
		}
		if (this.shootDelay > 0.2f)
		{
			this.bShoot = true;
			this.bShootBallAnimation = true;
		}
	}

	private void processCollision()
	{
		this.removeBallTimer += Time.deltaTime;
		// A ball is spent only while the head pushes a block that still has hp, and only once
		// removeBallTimer passes the current interval.
		if (this.CollisionBlock != null && this.CollisionBlock.iHp > 0 && this.removeBallTimer > this.fCollisionSpeed)
		{
			this.setCount(this.iCount, true);
			this.refreshTrail();
			CSound.Instance.playCollisionSound();
			// The interval shrinks by 0.0025 per hit, from 0.1 down to the 0.05 floor, which is
			// reached after 20 hits.
			this.fCollisionSpeed -= 0.0025f;
			if (this.fCollisionSpeed < 0.05f)
			{
				this.fCollisionSpeed = 0.05f;
			}
			this.removeBallTimer = 0f;
			this.label.transform.localScale = new Vector3(2f, 2f);
			this.CollisionBlock.addHp(-this._ball.iDamage);
			// resetBalls false leaves the pool as it is. Every target then moves one slot toward
			// the head, so the head ball's target becomes negative, which trail recycles when the
			// pool is full.
			this.setCount(this.iCount - 1, false);
			this.playBallDestoryEffect(base.gameObject.transform.localPosition);
			if (this.bDie)
			{
				return;
			}
			for (int i = 0; i < this.balls.Length; i++)
			{
				this.balls[i].iTarget--;
			}
			if (this.CollisionBlock.iHp <= 0)
			{
				this.playBoxDestoryEffect(this.CollisionBlock.gameObject.transform.localPosition);
				string name = this.CollisionBlock.getName();
				if (name.Equals("zombie2"))
				{
					MultiPlayMenuManager.Instance.mProgress.data.MummyZombieKillCount++;
				}
				else if (name.Equals("zombie8"))
				{
					MultiPlayMenuManager.Instance.mProgress.data.SkeletonZombieKillCount++;
				}
				else if (name.Equals("zombie9"))
				{
					MultiPlayMenuManager.Instance.mProgress.data.YellowCapZombieKillCount++;
				}
				else if (name.Equals("zombie11"))
				{
					MultiPlayMenuManager.Instance.mProgress.data.RedCapZombieKillCount++;
				}
				this.CollisionBlock.gameObject.SetActive(false);
				this.CollisionBlock = null;
				// Integer Random.Range excludes its max, so the zombie sound index is 4 to 7.
				CSound.Instance.playzombie(UnityEngine.Random.Range(0, 4) + 4);
				this.setCount(this.iCount, true);
				this.refreshTrail();
			}
			else
			{
				this.CollisionBlock.playCollisionAnimation();
				// The shake is 10 to 14 units and flips sign each hit. While the camera follows
				// the head, the next PlayerUpdate puts x back to 0.
				int shakeOffset = UnityEngine.Random.Range(10, 15);
				if (!this.rightShaking)
				{
					shakeOffset *= -1;
					this.rightShaking = true;
				}
				else
				{
					this.rightShaking = false;
				}
				float fCameraOffset = 0f;
				if (MultiPlayMenuManager.Instance.b18_9)
				{
					fCameraOffset = 80f;
				}
				this.cameraShaking.Set(shakeOffset, base.transform.localPosition.y + 200f + fCameraOffset, 0f);
				this.nguiCam.transform.localPosition = this.cameraShaking;
			}
		}
		if (this.label.transform.localScale.x > 1f)
		{
			this.label.transform.localScale = Vector3.MoveTowards(this.label.transform.localScale, new Vector3(1f, 1f, 0f), 20f * Time.fixedDeltaTime);
		}
	}

	/// <summary>
	/// For outside callers: it drops the block the head is pushing and frees all movement. It
	/// returns false when there was no such block.
	/// </summary>
	public bool removeCollisionBlock()
	{
		if (this.CollisionBlock == null)
		{
			return false;
		}
		this.CollisionBlock.gameObject.SetActive(false);
		this.CollisionBlock = null;
		this.bMove = true;
		this.bLeft = true;
		this.bRight = true;
		return true;
	}

	/// <summary>
	/// Balls are parked far off-screen at (-10000, -10000) in world space and the spline is
	/// emptied, so the next trail starts at the head.
	/// </summary>
	public void clearTrail()
	{
		for (int i = 0; i < this.balls.Length; i++)
		{
			this.balls[i].init();
			this.balls[i].transform.position = new Vector3(-10000f, -10000f);
		}
		if (this.trailReference.spline != null)
		{
			this.trailReference.spline.knots.Clear();
		}
		this.trailReference.maxLength = 0f;
		this.trail_obj.transform.localPosition = base.transform.localPosition;
		this.trailReference.Clear();
	}

	private void playBallDestoryEffect(Vector3 position)
	{
		// Finished effects are reclaimed first, then the first free one plays. When all 30 are
		// still playing, this hit shows no effect; the box pool of 5 works the same way.
		for (int i = 0; i < this.ballDestoryEffects.Length; i++)
		{
			if (this.ballDestoryEffects[i].gameObject.activeSelf && !this.ballDestoryEffects[i].IsAlive())
			{
				this.ballDestoryEffects[i].gameObject.SetActive(false);
			}
		}
		position.x += 16f;
		position.y -= 15f;
		for (int j = 0; j < this.ballDestoryEffects.Length; j++)
		{
			if (!this.ballDestoryEffects[j].gameObject.activeSelf)
			{
				this.ballDestoryEffects[j].gameObject.SetActive(true);
				this.ballDestoryEffects[j].gameObject.transform.localPosition = position;
				this.ballDestoryEffects[j].Play();
				break;
			}
		}
	}

	private void playBoxDestoryEffect(Vector3 position)
	{
		for (int i = 0; i < this.boxDestoryEffects.Length; i++)
		{
			if (this.boxDestoryEffects[i].gameObject.activeSelf && !this.boxDestoryEffects[i].IsAlive())
			{
				this.boxDestoryEffects[i].gameObject.SetActive(false);
			}
		}
		for (int j = 0; j < this.boxDestoryEffects.Length; j++)
		{
			if (!this.boxDestoryEffects[j].gameObject.activeSelf)
			{
				this.boxDestoryEffects[j].gameObject.SetActive(true);
				this.boxDestoryEffects[j].gameObject.transform.localPosition = position;
				this.boxDestoryEffects[j].Play();
				break;
			}
		}
	}

	private void objViewOutCheck()
	{
		if (base.gameObject.transform.localPosition.x + this.circle.radius > 360f)
		{
			base.gameObject.transform.localPosition = new Vector3(360f - this.circle.radius, base.gameObject.transform.localPosition.y, base.gameObject.transform.localPosition.z);
		}
		else if (base.gameObject.transform.localPosition.x - this.circle.radius < -360f)
		{
			base.gameObject.transform.localPosition = new Vector3(-360f + this.circle.radius, base.gameObject.transform.localPosition.y, base.gameObject.transform.localPosition.z);
		}
	}

	private void trail()
	{
		CatmullRomSpline spline = this.trailReference.spline;
		this.trail_obj.transform.localPosition = base.transform.localPosition;
		float fLength = spline.Length();
		float fSpeedUp = (0.1f - this.fCollisionSpeed) * 10f;
		// While moving, the step is 100 per frame, so each ball snaps to its slot limit at once.
		// While stopped, it creeps by (2 + (0.1 − fCollisionSpeed) × 10) × 0.01, which is 0.02 at
		// an interval of 0.1 and 0.025 at the floor.
		float fStep = (!this.bMove) ? (2f + fSpeedUp) : 10000f;
		fStep *= 0.01f;
		Vector3 headPosition = spline.FindPositionFromDistance(fLength);
		for (int i = 0; i < this.balls.Length; i++)
		{
			float fDistance = this.balls[i].distance + fStep;
			// Slots are 0.07 apart back from the spline's end, and a negative target counts as
			// slot 0. For example, target 3 goes no further than length − 0.21.
			float fMaxDistance = fLength - ((this.balls[i].iTarget >= 0) ? this.balls[i].iTarget : 0) * 0.07f;
			this.balls[i].distance = Mathf.Clamp(fDistance, 0f, fMaxDistance);
			this.balls[i].transform.position = spline.FindPositionFromDistance(this.balls[i].distance);
			// With a full pool, a ball whose target went negative and whose position equals the
			// head's is sent to the last slot, 29, so spent balls come back at the tail.
			if (this.iCount >= this.balls.Length && this.balls[i].iTarget < 0 && headPosition == this.balls[i].transform.position)
			{
				this.balls[i].iTarget = this.balls.Length - 1;
			}
		}
	}

	private void refreshTrail()
	{
		this.trail_obj.transform.localPosition = base.transform.localPosition;
		float fLength = this.trailReference.spline.Length();
		for (int i = 0; i < this.balls.Length; i++)
		{
			this.balls[i].distance = fLength - this.balls[i].iTarget * 0.07f;
			this.balls[i].transform.position = this.trailReference.spline.FindPositionFromDistance(this.balls[i].distance);
		}
	}

	private void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.CompareTag("COIN"))
		{
			this.addCount(collision.gameObject.GetComponent<CCoin>().iValue + this._ball.iMagazine);
			collision.gameObject.SetActive(false);
			CSound.Instance.play(3);
			this.refreshTrail();
			// At 150 knots the spline is cut to its newest 100; for example, 150 knots drops the
			// oldest 50.
			if (this.trailReference.spline.knots.Count >= 150)
			{
				this.trailReference.spline.knots.RemoveRange(0, this.trailReference.spline.knots.Count - 100);
			}
		}
		if (collision.gameObject.CompareTag("BLOCK"))
		{
			this.CollisionToBlockSideCheck(collision);
			// Records the count at contact and restarts the interval at 0.1. removeBallTimer is
			// reset only on exit or after a spend.
			this.iLastBallCount = this.iCount;
			this.fCollisionSpeed = 0.1f;
		}
		else if (collision.gameObject.CompareTag("WALL"))
		{
			this.CollisionToBlockSideCheck(collision);
		}
	}

	private void OnCollisionStay2D(Collision2D collision)
	{
		// A block is picked up mid-contact only while none is held. Walls are rechecked every
		// frame.
		if (this.CollisionBlock == null && collision.gameObject.CompareTag("BLOCK"))
		{
			this.CollisionToBlockSideCheck(collision);
		}
		if (collision.gameObject.CompareTag("WALL"))
		{
			this.CollisionToBlockSideCheck(collision);
		}
	}

	private void OnCollisionExit2D(Collision2D collision)
	{
		if (collision.gameObject.CompareTag("BLOCK"))
		{
			// Leaving a block frees all movement and rebuilds the balls. Leaving a wall does the
			// same but keeps the interval and the timer.
			this.bMove = true;
			this.bLeft = true;
			this.bRight = true;
			this.CollisionBlock = null;
			this.fCollisionSpeed = 0.1f;
			this.removeBallTimer = 0f;
			this.setCount(this.iCount, true);
			this.refreshTrail();
		}
		if (collision.gameObject.CompareTag("WALL"))
		{
			this.bMove = true;
			this.bLeft = true;
			this.bRight = true;
			this.CollisionBlock = null;
			this.setCount(this.iCount, true);
			this.refreshTrail();
		}
	}

	public void addCount(int val)
	{
		this.setCount(this.iCount + val, true);
	}

	public void setCount(int val, bool resetBalls = true)
	{
		this.iCount = val;
		// At zero or below, the count clamps to 0 and the head dies: bDie is set, fSlow becomes 0,
		// and the ball pool is left as it was.
		if (this.iCount <= 0)
		{
			this.iCount = 0;
			this.label.text = Etc.getStrNumber(this.iCount);
			this.bDie = true;
			this.fSlow = 0f;
			return;
		}
		// Shows the first iCount pooled balls, at most 30, and gives each ball its index as its
		// slot.
		if (resetBalls)
		{
			for (int i = 0; i < this.balls.Length; i++)
			{
				this.balls[i].iTarget = i;
				if (i < this.iCount)
				{
					this.balls[i].gameObject.SetActive(true);
				}
				else
				{
					this.balls[i].gameObject.SetActive(false);
				}
			}
		}
		this.label.text = Etc.getStrNumber(this.iCount);
	}

	private void CollisionToBlockSideCheck(Collision2D collision)
	{
		// Only the first contact's normal is used. Within 45° of down counts as head-on: rising
		// stops, and a block becomes CollisionBlock, while a wall puts the head 50 units to
		// whichever side of it the head is on. Between 45° and 125° is a side hit that blocks
		// steering toward the object. For example, a head at x 100 against an object at x 0 may
		// only move right.
		Vector3 normal = collision.contacts[0].normal;
		float fAngle = Vector3.Angle(normal, Vector3.down);
		if (fAngle <= 45f)
		{
			this.bMove = false;
			if (collision.gameObject.CompareTag("BLOCK"))
			{
				this.CollisionBlock = collision.gameObject.GetComponent<CBlock>();
			}
			else if (collision.gameObject.CompareTag("WALL"))
			{
				if (base.transform.localPosition.x > collision.gameObject.transform.localPosition.x)
				{
					base.transform.localPosition = new Vector3(collision.gameObject.transform.localPosition.x + 50f, base.transform.localPosition.y);
				}
				else
				{
					base.transform.localPosition = new Vector3(collision.gameObject.transform.localPosition.x - 50f, base.transform.localPosition.y);
				}
			}
		}
		else if (fAngle > 45f && fAngle < 125f)
		{
			if (base.gameObject.transform.localPosition.x > collision.gameObject.transform.localPosition.x)
			{
				this.bRight = true;
				this.bLeft = false;
			}
			else
			{
				this.bLeft = true;
				this.bRight = false;
			}
		}
	}

	public void debugButton()
	{
	}

	/// <summary>
	/// Fires on both pause and resume. A living head then restarts from zero rise speed and ramps
	/// back up over about 3.3 s.
	/// </summary>
	public void OnApplicationPause(bool pause)
	{
		if (!this.bDie)
		{
			this.fSlow = 0f;
		}
	}
}
