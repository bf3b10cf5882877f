// Stand-in for the Unity engine (not Unity's code): objects, components and the transform
// hierarchy, with only the members that src/, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			return ReferenceEquals(Live(a), Live(b));
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return Live(o) is not null;
		}

		private static Object Live(Object o)
		{
			return o is null || o.destroyed ? null : o;
		}

		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		internal Object Clone()
		{
			return (Object)MemberwiseClone();
		}

		/// <summary>
		/// Unity clones any Object and, given a component, copies its whole GameObject and returns
		/// the copied component; this stub casts to GameObject, so a component throws
		/// InvalidCastException.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Copy((GameObject)original);
			copy.transform.position = position;
			foreach (GameObject g in copy.Tree(true).Where(g => g.activeInHierarchy))
			{
				Engine.Enable(g);
			}
			return copy;
		}

		public static void Destroy(Object o)
		{
			// Unity's Destroy also removes single components; this stub casts to GameObject, so
			// passing a component throws.
			Engine.destroyQueue.Add((GameObject)o);
		}

		public static void DestroyObject(Object o)
		{
			Destroy(o);
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal bool asset;
		internal List<Component> components = new List<Component>();

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			List<GameObject> before = Tree(true).Where(g => g.activeInHierarchy).ToList();
			active = value;
			if (Engine.building || asset || destroyed)
			{
				return;
			}
			foreach (GameObject g in Tree(true))
			{
				if (before.Contains(g) && !g.activeInHierarchy)
				{
					Engine.Disable(g);
				}
				else if (!before.Contains(g) && g.activeInHierarchy)
				{
					Engine.Enable(g);
				}
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return Tree(false).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws a
		/// UnityException.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(g => g.tag == tag && !g.destroyed && g.activeInHierarchy);
		}

		/// <summary>
		/// This object and its descendants; with all false, only the active children are followed.
		/// </summary>
		internal IEnumerable<GameObject> Tree(bool all)
		{
			yield return this;
			foreach (Transform child in transform.children.ToList())
			{
				if (all || child.gameObject.active)
				{
					foreach (GameObject g in child.gameObject.Tree(all))
					{
						yield return g;
					}
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}

		/// <summary>
		/// The options argument is ignored: with RequireReceiver Unity logs an error when no
		/// component receives the message, while this stub does not.
		/// </summary>
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			foreach (GameObject g in gameObject.Tree(false))
			{
				Engine.Message(g, methodName, parameter);
			}
		}
	}

	public class Behaviour : Component
	{
		private bool on = true;

		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value)
				{
					return;
				}
				on = value;
				if (this is MonoBehaviour b && b.awoken && !destroyed && gameObject.activeInHierarchy)
				{
					Engine.Send(b, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		internal bool Live
		{
			get { return awoken && enabled && !destroyed && gameObject.activeInHierarchy; }
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Run(this, routine);
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
		}
	}

	/// <summary>
	/// World position = parent position + parent's lossy scale x local position; no rotation.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 lossyScale
		{
			get { return parent is null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return parent is null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
			set
			{
				if (parent is null)
				{
					localPosition = value;
					return;
				}
				Vector3 scale = parent.lossyScale;
				Vector3 local = value - parent.position;
				localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
			}
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}
}
