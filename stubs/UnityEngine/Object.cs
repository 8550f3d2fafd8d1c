// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and transforms.
// It keeps only the members the game's scripts call; EngineHost runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : System.Attribute {}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public enum Space { World = 0, Self = 1 }

	public class Object
	{
		internal bool mDestroyed;
		string mName = string.Empty;

		public virtual string name { get { return mName; } set { mName = value; } }

		internal static bool IsNull(Object inObject) { return ReferenceEquals(inObject, null) || inObject.mDestroyed; }

		public static bool operator ==(Object inA, Object inB)
		{
			bool aNull = IsNull(inA), bNull = IsNull(inB);
			return aNull || bNull ? aNull && bNull : ReferenceEquals(inA, inB);
		}

		public static bool operator !=(Object inA, Object inB) { return !(inA == inB); }

		public static implicit operator bool(Object inObject) { return !IsNull(inObject); }

		public override bool Equals(object inOther) { return inOther is Object other ? this == other : inOther == null && IsNull(this); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object inObject) { EngineHost.QueueDestroy(inObject); }

		/// <summary>
		/// Marks the root for keeping even when given a child object, unlike Unity, which accepts
		/// only root objects here and logs a warning for others.
		/// </summary>
		public static void DontDestroyOnLoad(Object inObject)
		{
			GameObject go = inObject as GameObject ?? (inObject as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.mKeep = true;
		}

		public static Object Instantiate(Object inOriginal) { return Serializer.Instantiate(inOriginal, null, Quaternion.identity); }

		public static T Instantiate<T>(T inOriginal) where T : Object { return (T)Serializer.Instantiate(inOriginal, null, Quaternion.identity); }

		public static Object Instantiate(Object inOriginal, Vector3 inPosition, Quaternion inRotation) { return Serializer.Instantiate(inOriginal, inPosition, inRotation); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActive = true;
		internal bool mIsAsset;
		internal bool mKeep;
		readonly Transform mTransform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") {}

		public GameObject(string inName)
		{
			name = inName;
			mIsAsset = EngineHost.sBuildingPrefab;
			mTransform = new Transform();
			Attach(mTransform);
			EngineHost.sObjects.Add(this);
		}

		public Transform transform { get { return mTransform; } }

		public Camera camera { get { return GetComponent<Camera>(); } }

		public bool activeSelf { get { return mActive; } }

		public bool activeInHierarchy { get { return mActive && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); } }

		/// <summary>In a scene (not a prefab held by a field or Resources) and not destroyed.</summary>
		internal bool pLive { get { return !mDestroyed && !mTransform.root.gameObject.mIsAsset; } }

		/// <summary>
		/// Deactivating sends no callbacks here, unlike Unity, where SetActive(false) calls
		/// OnDisable on the object's enabled behaviours.
		/// </summary>
		public void SetActive(bool inActive)
		{
			mActive = inActive;
			if (inActive) EngineHost.AwakeAll(this);
		}

		internal void Attach(Component inComponent)
		{
			inComponent.mGameObject = this;
			mComponents.Add(inComponent);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type inType)
		{
			Component component = (Component)Activator.CreateInstance(inType, true);
			Attach(component);
			if (component is MonoBehaviour behaviour) EngineHost.Awake(behaviour);
			return component;
		}

		public Component AddComponent(string inTypeName)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
				.First(t => t.Name == inTypeName && typeof(Component).IsAssignableFrom(t));
			return AddComponent(type);
		}

		public T GetComponent<T>()
		{
			foreach (Component component in mComponents)
				if (!component.mDestroyed && component is T found) return found;
			return default(T);
		}

		public Component GetComponent(Type inType)
		{
			return mComponents.FirstOrDefault(c => !c.mDestroyed && inType.IsInstanceOfType(c));
		}

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool inIncludeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(this, found, inIncludeInactive);
			return found.ToArray();
		}

		static void Collect<T>(GameObject inObject, List<T> inFound, bool inIncludeInactive)
		{
			if (!inIncludeInactive && !inObject.activeInHierarchy) return;
			foreach (Component component in inObject.mComponents.ToArray())
				if (!component.mDestroyed && component is T found) inFound.Add(found);
			foreach (Transform child in inObject.transform.mChildren.ToArray()) Collect(child.gameObject, inFound, inIncludeInactive);
		}

		public void SendMessage(string inMethodName) { SendMessage(inMethodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string inMethodName, object inValue) { SendMessage(inMethodName, inValue, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string inMethodName, SendMessageOptions inOptions) { SendMessage(inMethodName, null, inOptions); }

		public void SendMessage(string inMethodName, object inValue, SendMessageOptions inOptions)
		{
			int receivers = 0;
			foreach (Component component in mComponents.ToArray())
				if (component is MonoBehaviour behaviour && !behaviour.mDestroyed && EngineHost.Call(behaviour, inMethodName, inValue)) receivers++;
			if (receivers == 0 && inOptions == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + inMethodName + " has no receiver!");
		}

		/// <summary>
		/// Compares the whole name only, so a path containing '/' is matched as a plain name here,
		/// unlike Unity, which walks the hierarchy along such a path.
		/// </summary>
		public static GameObject Find(string inName)
		{
			return EngineHost.sObjects.FirstOrDefault(o => o.pLive && o.activeInHierarchy && o.name == inName);
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }

		public Transform transform { get { return mGameObject.transform; } }

		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }

		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }

		public Component GetComponent(Type inType) { return mGameObject.GetComponent(inType); }

		public T[] GetComponentsInChildren<T>(bool inIncludeInactive = false) { return mGameObject.GetComponentsInChildren<T>(inIncludeInactive); }

		public void SendMessage(string inMethodName) { mGameObject.SendMessage(inMethodName); }

		public void SendMessage(string inMethodName, object inValue) { mGameObject.SendMessage(inMethodName, inValue); }

		public void SendMessage(string inMethodName, SendMessageOptions inOptions) { mGameObject.SendMessage(inMethodName, inOptions); }

		public void SendMessage(string inMethodName, object inValue, SendMessageOptions inOptions) { mGameObject.SendMessage(inMethodName, inValue, inOptions); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so changing it calls no OnEnable or OnDisable, unlike Unity, where
		/// setting enabled triggers them.
		/// </summary>
		public bool enabled = true;

		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken;
		internal bool mStarted;
	}

	public class Transform : Component, IEnumerable
	{
		[SerializeField] Vector3 mLocalPosition;
		[SerializeField] Quaternion mLocalRotation = Quaternion.identity;
		[SerializeField] Vector3 mLocalScale = Vector3.one;
		internal Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();

		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }

		public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }

		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }

		public Transform parent { get { return mParent; } set { SetParent(value, true); } }

		public Transform root { get { return mParent == null ? this : mParent.root; } }

		public int childCount { get { return mChildren.Count; } }

		public Transform GetChild(int inIndex) { return mChildren[inIndex]; }

		public void SetParent(Transform inParent, bool inWorldPositionStays)
		{
			Vector3 worldPosition = position, worldScale = lossyScale;
			Quaternion worldRotation = rotation;
			if (mParent != null) mParent.mChildren.Remove(this);
			mParent = inParent;
			if (inParent != null) inParent.mChildren.Add(this);
			if (!inWorldPositionStays) return;
			position = worldPosition;
			rotation = worldRotation;
			Vector3 parentScale = inParent == null ? Vector3.one : inParent.lossyScale;
			mLocalScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
		}

		static float Divide(float inValue, float inBy) { return inBy == 0 ? 0 : inValue / inBy; }

		public Vector3 position
		{
			get { return mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
			set { mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
			set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 lossyScale { get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 inPoint)
		{
			Vector3 point = mLocalPosition + mLocalRotation * Vector3.Scale(mLocalScale, inPoint);
			return mParent == null ? point : mParent.TransformPoint(point);
		}

		public Vector3 InverseTransformPoint(Vector3 inPoint)
		{
			Vector3 point = Quaternion.Inverse(mLocalRotation) * ((mParent == null ? inPoint : mParent.InverseTransformPoint(inPoint)) - mLocalPosition);
			return new Vector3(Divide(point.x, mLocalScale.x), Divide(point.y, mLocalScale.y), Divide(point.z, mLocalScale.z));
		}

		public void Translate(Vector3 inTranslation) { Translate(inTranslation, Space.Self); }

		public void Translate(Vector3 inTranslation, Space inRelativeTo)
		{
			position += inRelativeTo == Space.World ? inTranslation : rotation * inTranslation;
		}

		public Transform FindChild(string inName) { return mChildren.FirstOrDefault(c => c.name == inName); }

		/// <summary>Turns the forward axis toward the point, keeping the up axis as near inUp as it can.</summary>
		public void LookAt(Vector3 inTarget, Vector3 inUp) { rotation = Quaternion.LookRotation(inTarget - position, inUp); }

		public IEnumerator GetEnumerator() { return mChildren.ToList().GetEnumerator(); }
	}
}
