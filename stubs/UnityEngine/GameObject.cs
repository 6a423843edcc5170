// Stand-in for the game engine (not the engine): GameObject, a named node of the scene with
// components, a tag and an active flag. Prefabs are templates outside the scene: never found, woken
// or updated.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		internal bool bActive = true;

		internal bool bKept;

		internal bool bPrefab;

		public string tag = "Untagged";

		private Transform mTransform;

		public GameObject(string name)
		{
			this.name = name;
			this.mTransform = this.AddComponent<Transform>();
			EngineLoop.objects.Add(this);
		}

		public Transform transform
		{
			get { return this.mTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return this.bActive; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!this.bActive || this.bDestroyed)
				{
					return false;
				}
				Transform parent = this.mTransform.parent;
				return (parent == null) ? !this.bPrefab : parent.gameObject.activeInHierarchy;
			}
		}

		/// <summary>
		/// Activating an object wakes it and its active children when they become active in the
		/// hierarchy; a deactivated object stops updating and leaves its contacts.
		/// </summary>
		public void SetActive(bool value)
		{
			bool bWasActive = this.activeInHierarchy;
			this.bActive = value;
			if (!bWasActive && this.activeInHierarchy)
			{
				EngineLoop.Enable(this);
			}
		}

		public T GetComponent<T>()
		{
			foreach (Component component in this.components)
			{
				if (component is T)
				{
					return (T)(object)component;
				}
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.mGameObject = this;
			this.components.Add(component);
			return component;
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		/// <summary>
		/// The first object of that name that is active in the loaded scenes, or null.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject gameObject in EngineLoop.objects)
			{
				if (gameObject.name == name && gameObject.activeInHierarchy)
				{
					return gameObject;
				}
			}
			return null;
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject clone = new GameObject(this.name);
			clone.tag = this.tag;
			clone.bActive = this.bActive;
			clone.mTransform.SetParent(parent);
			clone.mTransform.localPosition = this.mTransform.localPosition;
			clone.mTransform.localScale = this.mTransform.localScale;
			clone.mTransform.localRotation = this.mTransform.localRotation;
			for (int i = 1; i < this.components.Count; i++)
			{
				clone.components.Add(this.components[i].CloneFor(clone));
			}
			foreach (Transform child in this.mTransform.children)
			{
				child.gameObject.Clone(clone.mTransform);
			}
			return clone;
		}

		internal void DestroyTree()
		{
			foreach (Transform child in this.mTransform.children.ToArray())
			{
				child.gameObject.DestroyTree();
			}
			this.mTransform.SetParent(null);
			this.bDestroyed = true;
			EngineLoop.objects.Remove(this);
		}

		internal void Collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !this.bActive)
			{
				return;
			}
			foreach (Component component in this.components)
			{
				if (component is T)
				{
					found.Add((T)(object)component);
				}
			}
			foreach (Transform child in this.mTransform.children)
			{
				child.gameObject.Collect<T>(found, includeInactive);
			}
		}
	}
}
