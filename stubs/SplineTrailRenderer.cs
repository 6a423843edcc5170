// Stand-in for the spline trail renderer package (not the package, not drawn): the trail object lays a
// knot at its world position each frame that it has moved, and the spline is measured along straight
// lines between the knots.
using System.Collections.Generic;
using UnityEngine;

public class SplineTrailRenderer : MonoBehaviour
{
	public CatmullRomSpline spline = new CatmullRomSpline();

	public float maxLength;

	public void Clear()
	{
		this.spline.knots.Clear();
	}

	private void LateUpdate()
	{
		Vector3 position = base.transform.position;
		List<Vector3> knots = this.spline.knots;
		if (knots.Count == 0 || knots[knots.Count - 1] != position)
		{
			knots.Add(position);
		}
	}
}

public class CatmullRomSpline
{
	/// <summary>
	/// The knots, oldest first.
	/// </summary>
	public List<Vector3> knots = new List<Vector3>();

	public float Length()
	{
		float fLength = 0f;
		for (int i = 1; i < this.knots.Count; i++)
		{
			fLength += (this.knots[i] - this.knots[i - 1]).magnitude;
		}
		return fLength;
	}

	/// <summary>
	/// The point that far along the knots from the oldest, held at both ends.
	/// </summary>
	public Vector3 FindPositionFromDistance(float distance)
	{
		if (this.knots.Count == 0)
		{
			return new Vector3(0f, 0f, 0f);
		}
		for (int i = 1; i < this.knots.Count; i++)
		{
			Vector3 step = this.knots[i] - this.knots[i - 1];
			float fStep = step.magnitude;
			if (distance <= fStep)
			{
				float f = (distance <= 0f) ? 0f : (distance / fStep);
				return this.knots[i - 1] + new Vector3(step.x * f, step.y * f, step.z * f);
			}
			distance -= fStep;
		}
		return this.knots[this.knots.Count - 1];
	}
}
