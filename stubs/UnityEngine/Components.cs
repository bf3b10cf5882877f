// Stand-in for the Unity engine (not Unity's code): renderers, sound, camera, animator, 2D
// colliders and UI graphics. Nothing is drawn or heard; they hold what a screen would show.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				Camera camera = GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
				return camera && camera.enabled ? camera : null;
			}
		}
	}

	/// <summary>
	/// Plays the clips the host gives it: a set trigger starts its clip, and the clip's events are
	/// sent as messages to this object as its time passes them.
	/// </summary>
	public class Animator : Behaviour
	{
		public float speed = 1;
		private List<Clip> clips = new List<Clip>();
		private Clip playing;
		private float time;
		private int nextEvent;

		private class Clip
		{
			public string name;
			public float length;
			public (string name, float time)[] events;
		}

		/// <summary>
		/// The clip playing, for the host's display; not Unity API.
		/// </summary>
		public string clip
		{
			get { return playing?.name; }
		}

		/// <summary>
		/// Gives the animator a clip started by the trigger of that name; length 0 loops. Not
		/// Unity API: the engine takes clips from the animator controller.
		/// </summary>
		public void AddClip(string trigger, float length, params (string name, float time)[] events)
		{
			clips.Add(new Clip { name = trigger, length = length, events = events });
		}

		/// <summary>
		/// A trigger for the clip already playing leaves it playing; any other cuts it.
		/// </summary>
		public void SetTrigger(string name)
		{
			Clip next = clips.Find(c => c.name == name);
			if (next == null || (next == playing && (next.length == 0 || time < next.length)))
			{
				return;
			}
			playing = next;
			time = 0;
			nextEvent = 0;
		}

		public void ResetTrigger(string name)
		{
		}

		internal void Advance()
		{
			Clip current = playing;
			if (current == null)
			{
				return;
			}
			time += Time.deltaTime * speed;
			while (playing == current && nextEvent < current.events.Length && current.events[nextEvent].time <= time)
			{
				Engine.Message(gameObject, current.events[nextEvent++].name, null);
			}
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		internal Vector2 Center
		{
			get { return transform.position + Vector3.Scale(offset, transform.lossyScale); }
		}

		internal Vector2 Half
		{
			get
			{
				Vector2 half = Vector3.Scale(size / 2, transform.lossyScale);
				return new Vector2(Math.Abs(half.x), Math.Abs(half.y));
			}
		}

		internal bool Overlaps(BoxCollider2D other)
		{
			Vector2 distance = Center - other.Center;
			return Math.Abs(distance.x) < Half.x + other.Half.x && Math.Abs(distance.y) < Half.y + other.Half.y;
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];

		public bool OverlapPoint(Vector2 point)
		{
			Vector2 p = point - (Vector2)transform.position;
			bool inside = false;
			for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
			{
				Vector2 a = points[i];
				Vector2 b = points[j];
				if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x)
				{
					inside = !inside;
				}
			}
			return inside;
		}
	}

	public class Collision2D
	{
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public float distance;
	}

	public struct LayerMask
	{
		private int mask;

		public static implicit operator int(LayerMask layerMask)
		{
			return layerMask.mask;
		}

		public static implicit operator LayerMask(int mask)
		{
			return new LayerMask { mask = mask };
		}

		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(Engine.layers, layerName);
		}
	}

	public static class Physics2D
	{
		/// <summary>
		/// The box colliders on the masked layers that the ray crosses, nearest first.
		/// </summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			Vector2 d = direction.normalized;
			foreach (BoxCollider2D box in Engine.Live<BoxCollider2D>().Where(b => (layerMask & (1 << b.gameObject.layer)) != 0))
			{
				Vector2 low = box.Center - box.Half;
				Vector2 high = box.Center + box.Half;
				float enter = 0;
				float exit = distance;
				if (!Slab(origin.x, d.x, low.x, high.x, ref enter, ref exit) || !Slab(origin.y, d.y, low.y, high.y, ref enter, ref exit))
				{
					continue;
				}
				hits.Add(new RaycastHit2D { collider = box, distance = enter });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		private static bool Slab(float origin, float direction, float low, float high, ref float enter, ref float exit)
		{
			if (direction == 0)
			{
				return origin >= low && origin <= high;
			}
			float a = (low - origin) / direction;
			float b = (high - origin) / direction;
			enter = Math.Max(enter, Math.Min(a, b));
			exit = Math.Min(exit, Math.Max(a, b));
			return enter <= exit;
		}
	}
}

namespace UnityEngine.UI
{
	public class MaskableGraphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Image : MaskableGraphic
	{
	}
}
