// Stand-in for the game engine (not the engine): its base Object. Objects are cloned from templates,
// destroyed, or kept across scene loads; a destroyed object compares equal to null, as in the engine.
namespace UnityEngine
{
	public class Object
	{
		internal bool bDestroyed;

		private string mName;

		public virtual string name
		{
			get { return this.mName; }
			set { this.mName = value; }
		}

		internal virtual bool destroyed
		{
			get { return this.bDestroyed; }
		}

		/// <summary>
		/// Clones a GameObject template with its components and children under parent; the clone
		/// wakes at once when the parent is active.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			GameObject clone = ((GameObject)(Object)original).Clone(parent);
			clone.name += "(Clone)";
			EngineLoop.Enable(clone);
			return (T)(Object)clone;
		}

		public static void Destroy(Object obj)
		{
			GameObject gameObject = obj as GameObject;
			if (gameObject != null)
			{
				gameObject.DestroyTree();
			}
			else
			{
				obj.bDestroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).bKept = true;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool bNullA = (object)a == null || a.destroyed;
			bool bNullB = (object)b == null || b.destroyed;
			if (bNullA || bNullB)
			{
				return bNullA && bNullB;
			}
			return (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return (object)this == other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
