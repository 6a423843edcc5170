// Stand-in for the game engine (not the engine): Component, Behaviour, MonoBehaviour and Transform.
// Positions are local to the parent; the world position goes through the parents' positions and
// scales (rotation is not applied).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject
		{
			get { return this.mGameObject; }
		}

		public Transform transform
		{
			get { return this.mGameObject.transform; }
		}

		/// <summary>
		/// A component's name is its GameObject's name.
		/// </summary>
		public override string name
		{
			get { return this.mGameObject.name; }
			set { this.mGameObject.name = value; }
		}

		internal override bool destroyed
		{
			get { return this.bDestroyed || this.mGameObject.bDestroyed; }
		}

		public T GetComponent<T>()
		{
			return this.mGameObject.GetComponent<T>();
		}

		/// <summary>
		/// This object's components of type T and its descendants', the root first.
		/// </summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			this.mGameObject.Collect<T>(found, includeInactive);
			return found.ToArray();
		}

		internal Component CloneFor(GameObject gameObject)
		{
			Component clone = (Component)this.MemberwiseClone();
			clone.mGameObject = gameObject;
			return clone;
		}
	}

	public class Behaviour : Component
	{
	}

	/// <summary>
	/// Scripts: the engine calls their Awake, Start, Update, LateUpdate and messages by name.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool bAwoken;

		internal bool bStarted;
	}

	public class Transform : Component
	{
		private Transform mParent;

		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; }

		public Quaternion localRotation { get; set; }

		public Transform()
		{
			this.localScale = new Vector3(1f, 1f, 1f);
		}

		public Transform parent
		{
			get { return this.mParent; }
		}

		/// <summary>
		/// Moves this transform under parent (null: a root), keeping its local values.
		/// </summary>
		public void SetParent(Transform parent)
		{
			if ((object)this.mParent != null)
			{
				this.mParent.children.Remove(this);
			}
			this.mParent = parent;
			if ((object)parent != null)
			{
				parent.children.Add(this);
			}
		}

		internal Vector3 lossyScale
		{
			get
			{
				if ((object)this.mParent == null)
				{
					return this.localScale;
				}
				Vector3 scale = this.mParent.lossyScale;
				return new Vector3(scale.x * this.localScale.x, scale.y * this.localScale.y, scale.z * this.localScale.z);
			}
		}

		public Vector3 position
		{
			get
			{
				if ((object)this.mParent == null)
				{
					return this.localPosition;
				}
				Vector3 origin = this.mParent.position;
				Vector3 scale = this.mParent.lossyScale;
				Vector3 local = this.localPosition;
				return new Vector3(origin.x + local.x * scale.x, origin.y + local.y * scale.y, origin.z + local.z * scale.z);
			}
			set
			{
				if ((object)this.mParent == null)
				{
					this.localPosition = value;
					return;
				}
				Vector3 origin = this.mParent.position;
				Vector3 scale = this.mParent.lossyScale;
				this.localPosition = new Vector3(Transform.Unscale(value.x - origin.x, scale.x), Transform.Unscale(value.y - origin.y, scale.y), Transform.Unscale(value.z - origin.z, scale.z));
			}
		}

		private static float Unscale(float value, float scale)
		{
			return (scale == 0f) ? 0f : (value / scale);
		}
	}
}
