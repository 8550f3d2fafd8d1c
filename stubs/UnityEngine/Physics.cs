// Stand-in for the Unity engine (UnityEngine): colliders are axis-aligned boxes, and rays test them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// Ignores the transform's rotation, so a rotated box keeps its unrotated extent, unlike
		/// Unity, whose bounds grow to enclose the rotated box.
		/// </summary>
		public override Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale(transform.lossyScale, size);
				return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		internal static IEnumerable<Collider> Colliders()
		{
			return EngineHost.sObjects.Where(o => o.pLive && o.activeInHierarchy)
				.SelectMany(o => o.mComponents.OfType<Collider>()).Where(c => c.enabled && !c.mDestroyed).ToList();
		}

		/// <summary>All boxes the ray enters, nearest first; a box the ray starts inside is not hit.</summary>
		static List<RaycastHit> Hits(Ray inRay)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider collider in Colliders())
			{
				Bounds b = collider.bounds;
				float enter = float.MinValue, exit = float.MaxValue;
				bool missed = false;
				for (int axis = 0; axis < 3 && !missed; axis++)
				{
					float o = Get(inRay.origin, axis), d = Get(inRay.direction, axis), min = Get(b.min, axis), max = Get(b.max, axis);
					if (Math.Abs(d) < 1e-8f)
					{
						missed = o < min || o > max;
						continue;
					}
					float t1 = (min - o) / d, t2 = (max - o) / d;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (!missed && enter <= exit && enter >= 0)
					hits.Add(new RaycastHit { point = inRay.GetPoint(enter), distance = enter, collider = collider });
			}
			return hits.OrderBy(h => h.distance).ToList();
		}

		internal static HashSet<(Collider, Collider)> sTouching = new HashSet<(Collider, Collider)>();

		/// <summary>Sends OnTriggerEnter and OnTriggerExit to both objects as a trigger's box starts or stops overlapping another box.</summary>
		internal static void UpdateTriggers()
		{
			List<Collider> colliders = Colliders().ToList();
			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if ((colliders[i].isTrigger || colliders[j].isTrigger) && Overlap(colliders[i].bounds, colliders[j].bounds))
						touching.Add((colliders[i], colliders[j]));
			foreach ((Collider a, Collider b) in touching.Except(sTouching).ToList()) Send("OnTriggerEnter", a, b);
			foreach ((Collider a, Collider b) in sTouching.Except(touching).ToList())
				if (!a.mDestroyed && !b.mDestroyed) Send("OnTriggerExit", a, b);
			sTouching = touching;
		}

		static bool Overlap(Bounds inA, Bounds inB)
		{
			for (int axis = 0; axis < 3; axis++)
				if (Get(inA.max, axis) <= Get(inB.min, axis) || Get(inB.max, axis) <= Get(inA.min, axis)) return false;
			return true;
		}

		static void Send(string inMessage, Collider inA, Collider inB)
		{
			inA.gameObject.SendMessage(inMessage, inB, SendMessageOptions.DontRequireReceiver);
			inB.gameObject.SendMessage(inMessage, inA, SendMessageOptions.DontRequireReceiver);
		}

		static float Get(Vector3 inVector, int inAxis) { return inAxis == 0 ? inVector.x : inAxis == 1 ? inVector.y : inVector.z; }

		/// <summary>
		/// Every enabled collider is tested regardless of layer, unlike Unity, whose default mask
		/// skips the Ignore Raycast layer.
		/// </summary>
		public static bool Raycast(Ray inRay, out RaycastHit outHit)
		{
			List<RaycastHit> hits = Hits(inRay);
			outHit = hits.FirstOrDefault();
			return hits.Count > 0;
		}

		public static RaycastHit[] RaycastAll(Vector3 inOrigin, Vector3 inDirection) { return Hits(new Ray(inOrigin, inDirection)).ToArray(); }
	}
}
