// Stand-in for what the game engine itself does (not the engine): scene loading by build index from
// builders that the host registers, waking and starting scripts, the frame (Start, 2D contacts,
// Update, animations, LateUpdate) and messages sent to scripts by method name.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class EngineLoop
	{
		public const float FRAME_TIME = 1f / 60f;

		internal static List<GameObject> objects = new List<GameObject>();

		internal static int iPendingScene = -1;

		/// <summary>
		/// Set by Application.Quit.
		/// </summary>
		public static bool bQuit;

		private static Dictionary<int, Action> scenes = new Dictionary<int, Action>();

		private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		private static Dictionary<CircleCollider2D, List<BoxCollider2D>> contacts = new Dictionary<CircleCollider2D, List<BoxCollider2D>>();

		private static bool bLoading;

		/// <summary>
		/// build makes the objects of that scene with new GameObject(..) and AddComponent.
		/// </summary>
		public static void RegisterScene(int buildIndex, Action build)
		{
			EngineLoop.scenes[buildIndex] = build;
		}

		/// <summary>
		/// Marks a template object: outside the scene, never found, woken or updated.
		/// </summary>
		public static void MakePrefab(GameObject gameObject)
		{
			gameObject.bPrefab = true;
		}

		/// <summary>
		/// Ends every object, kept ones too, and clears the clock, input and contacts.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject gameObject in EngineLoop.objects.ToArray())
			{
				gameObject.DestroyTree();
			}
			EngineLoop.contacts.Clear();
			EngineLoop.iPendingScene = -1;
			EngineLoop.bQuit = false;
			Time.time = 0f;
			Input.touches = new Touch[0];
			Input.keyDown = KeyCode.None;
		}

		public static void RunFrame()
		{
			Time.deltaTime = EngineLoop.FRAME_TIME;
			Time.time += EngineLoop.FRAME_TIME;
			EngineLoop.StartScripts();
			EngineLoop.Contacts();
			EngineLoop.SendToAll("Update");
			foreach (Animation animation in EngineLoop.Active<Animation>())
			{
				if (EngineLoop.IsLive(animation))
				{
					animation.Advance(Time.deltaTime);
				}
			}
			EngineLoop.SendToAll("LateUpdate");
			Input.keyDown = KeyCode.None;
			if (EngineLoop.iPendingScene >= 0)
			{
				EngineLoop.Load(EngineLoop.iPendingScene);
			}
		}

		public static void Pause(bool pause)
		{
			EngineLoop.SendToAll("OnApplicationPause", pause);
		}

		/// <summary>
		/// Start runs once, before a script's first Update.
		/// </summary>
		private static void StartScripts()
		{
			foreach (MonoBehaviour script in EngineLoop.Active<MonoBehaviour>())
			{
				if (!script.bStarted && EngineLoop.IsLive(script))
				{
					script.bStarted = true;
					EngineLoop.Send(script, "Start");
				}
			}
		}

		/// <summary>
		/// Replaces the scene's objects, all but the kept ones, with those of that build index,
		/// wakes and starts them, ready for the next frame's input.
		/// </summary>
		private static void Load(int buildIndex)
		{
			EngineLoop.iPendingScene = -1;
			EngineLoop.contacts.Clear();
			foreach (GameObject gameObject in EngineLoop.objects.ToArray())
			{
				if ((object)gameObject.transform.parent == null && !gameObject.bKept)
				{
					gameObject.DestroyTree();
				}
			}
			EngineLoop.bLoading = true;
			EngineLoop.scenes[buildIndex]();
			EngineLoop.bLoading = false;
			foreach (GameObject gameObject in EngineLoop.objects.ToArray())
			{
				if ((object)gameObject.transform.parent == null && !gameObject.bKept)
				{
					EngineLoop.Enable(gameObject);
				}
			}
			EngineLoop.StartScripts();
		}

		/// <summary>
		/// Wakes the scripts of an object that has become active, plays its animation's own clip,
		/// then does the same for its active children.
		/// </summary>
		internal static void Enable(GameObject gameObject)
		{
			if (EngineLoop.bLoading || !gameObject.activeInHierarchy)
			{
				return;
			}
			foreach (Component component in gameObject.components.ToArray())
			{
				MonoBehaviour script = component as MonoBehaviour;
				if (script != null && !script.bAwoken)
				{
					script.bAwoken = true;
					EngineLoop.Send(script, "Awake");
				}
				Animation animation = component as Animation;
				if (animation != null && animation.clip != null)
				{
					animation.Play(animation.clip);
				}
				if (!gameObject.activeInHierarchy)
				{
					return;
				}
			}
			foreach (Transform child in gameObject.transform.children.ToArray())
			{
				EngineLoop.Enable(child.gameObject);
			}
		}

		private static bool IsLive(Component component)
		{
			return !component.destroyed && component.gameObject.activeInHierarchy;
		}

		private static List<T> Active<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject gameObject in EngineLoop.objects)
			{
				if (gameObject.activeInHierarchy)
				{
					foreach (Component component in gameObject.components)
					{
						if (component is T)
						{
							found.Add((T)component);
						}
					}
				}
			}
			return found;
		}

		private static void SendToAll(string method, params object[] args)
		{
			foreach (MonoBehaviour script in EngineLoop.Active<MonoBehaviour>())
			{
				if (EngineLoop.IsLive(script))
				{
					EngineLoop.Send(script, method, args);
				}
			}
		}

		/// <summary>
		/// Calls the method of that name, public or private, on each script of the object.
		/// </summary>
		internal static void SendMessage(GameObject gameObject, string method, params object[] args)
		{
			foreach (Component component in gameObject.components.ToArray())
			{
				MonoBehaviour script = component as MonoBehaviour;
				if (script != null)
				{
					EngineLoop.Send(script, method, args);
				}
			}
		}

		private static void Send(MonoBehaviour script, string method, params object[] args)
		{
			Type type = script.GetType();
			string key = type.FullName + "." + method;
			MethodInfo info;
			if (!EngineLoop.methods.TryGetValue(key, out info))
			{
				info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				EngineLoop.methods[key] = info;
			}
			if (info == null || info.GetParameters().Length != args.Length)
			{
				return;
			}
			try
			{
				info.Invoke(script, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		/// <summary>
		/// 2D contacts between each circle and the active boxes: Enter, Stay while they touch, Exit
		/// when they part or the box is deactivated. The normal points from the box to the circle.
		/// </summary>
		private static void Contacts()
		{
			List<BoxCollider2D> boxes = EngineLoop.Active<BoxCollider2D>();
			foreach (CircleCollider2D circle in EngineLoop.Active<CircleCollider2D>())
			{
				List<BoxCollider2D> touching;
				if (!EngineLoop.contacts.TryGetValue(circle, out touching))
				{
					touching = new List<BoxCollider2D>();
					EngineLoop.contacts[circle] = touching;
				}
				Vector2 normal = new Vector2(0f, 0f);
				foreach (BoxCollider2D box in touching.ToArray())
				{
					if (!EngineLoop.IsLive(box) || !EngineLoop.Touches(circle, box, out normal))
					{
						touching.Remove(box);
						EngineLoop.SendMessage(circle.gameObject, "OnCollisionExit2D", EngineLoop.Collision(box, normal));
					}
				}
				foreach (BoxCollider2D box in boxes)
				{
					if (!EngineLoop.IsLive(box) || !EngineLoop.IsLive(circle) || !EngineLoop.Touches(circle, box, out normal))
					{
						continue;
					}
					bool bStay = touching.Contains(box);
					if (!bStay)
					{
						touching.Add(box);
					}
					EngineLoop.SendMessage(circle.gameObject, bStay ? "OnCollisionStay2D" : "OnCollisionEnter2D", EngineLoop.Collision(box, normal));
				}
			}
		}

		private static Collision2D Collision(BoxCollider2D box, Vector2 normal)
		{
			Collision2D collision = new Collision2D();
			collision.gameObject = box.gameObject;
			collision.contacts = new ContactPoint2D[1];
			collision.contacts[0].normal = normal;
			return collision;
		}

		private static bool Touches(CircleCollider2D circle, BoxCollider2D box, out Vector2 normal)
		{
			Vector3 center = circle.transform.position;
			Vector3 boxCenter = box.transform.position;
			Vector3 boxScale = box.transform.lossyScale;
			float fRadius = circle.radius * circle.transform.lossyScale.x;
			float fHalfWidth = box.size.x * 0.5f * boxScale.x;
			float fHalfHeight = box.size.y * 0.5f * boxScale.y;
			float dx = center.x - boxCenter.x;
			float dy = center.y - boxCenter.y;
			Vector3 away = new Vector3(dx - Mathf.Clamp(dx, -fHalfWidth, fHalfWidth), dy - Mathf.Clamp(dy, -fHalfHeight, fHalfHeight));
			float fDistance = away.magnitude;
			normal = new Vector2(0f, 0f);
			if (fDistance > fRadius)
			{
				return false;
			}
			if (fDistance > 0f)
			{
				normal = new Vector2(away.x / fDistance, away.y / fDistance);
			}
			else if (fHalfWidth - Mathf.Abs(dx) < fHalfHeight - Mathf.Abs(dy))
			{
				normal = new Vector2(Math.Sign(dx), 0f);
			}
			else
			{
				normal = new Vector2(0f, Math.Sign(dy));
			}
			return true;
		}
	}
}
