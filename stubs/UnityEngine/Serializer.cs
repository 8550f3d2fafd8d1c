// Stand-in for the Unity engine (UnityEngine): Instantiate copies a game object the way Unity's
// serializer does. Public and [SerializeField] fields are copied, [Serializable] classes, arrays and
// lists deep; references into the copied hierarchy point at the copies; other fields keep their
// initial values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class Serializer
	{
		static readonly Dictionary<Type, FieldInfo[]> sFields = new Dictionary<Type, FieldInfo[]>();

		public static Object Instantiate(Object inOriginal, Vector3? inPosition, Quaternion inRotation)
		{
			GameObject source = inOriginal as GameObject ?? ((Component)inOriginal).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool building = EngineHost.sBuildingPrefab;
			EngineHost.sBuildingPrefab = false;
			EngineHost.sHoldAwake++;
			GameObject copy = CopyTree(source, null, map);
			EngineHost.sBuildingPrefab = building;
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, 0);
			copy.transform.position = inPosition ?? source.transform.position;
			copy.transform.rotation = inPosition.HasValue ? inRotation : source.transform.rotation;
			EngineHost.sHoldAwake--;
			EngineHost.AwakeAll(copy);
			return map[inOriginal];
		}

		static GameObject CopyTree(GameObject inSource, Transform inParent, Dictionary<Object, Object> inMap)
		{
			GameObject copy = new GameObject(inSource.name);
			copy.tag = inSource.tag;
			copy.layer = inSource.layer;
			copy.mActive = inSource.mActive;
			inMap[inSource] = copy;
			inMap[inSource.transform] = copy.transform;
			foreach (Component component in inSource.mComponents)
			{
				if (component is Transform || component.mDestroyed) continue;
				Component created = (Component)Activator.CreateInstance(component.GetType(), true);
				copy.Attach(created);
				inMap[component] = created;
			}
			if (inParent != null)
			{
				copy.transform.mParent = inParent;
				inParent.mChildren.Add(copy.transform);
			}
			foreach (Transform child in inSource.transform.mChildren) CopyTree(child.gameObject, copy.transform, inMap);
			return copy;
		}

		static FieldInfo[] Fields(Type inType)
		{
			if (sFields.TryGetValue(inType, out FieldInfo[] fields)) return fields;
			List<FieldInfo> found = new List<FieldInfo>();
			for (Type type = inType; type != null && type != typeof(Object) && type != typeof(object); type = type.BaseType)
				found.AddRange(type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly
						&& !typeof(Delegate).IsAssignableFrom(f.FieldType)));
			return sFields[inType] = found.ToArray();
		}

		static void CopyFields(object inSource, object inTarget, Dictionary<Object, Object> inMap, int inDepth)
		{
			foreach (FieldInfo field in Fields(inSource.GetType()))
			{
				object value = field.GetValue(inSource);
				if (Copy(ref value, field.FieldType, inMap, inDepth)) field.SetValue(inTarget, value);
			}
		}

		/// <summary>False when Unity would not serialize the value, so the target keeps its initial value.</summary>
		static bool Copy(ref object ioValue, Type inType, Dictionary<Object, Object> inMap, int inDepth)
		{
			if (inDepth > 10) return false;
			if (ioValue == null) return true;
			if (ioValue is Object unityObject)
			{
				if (inMap.TryGetValue(unityObject, out Object mapped)) ioValue = mapped;
				return true;
			}
			Type type = ioValue.GetType();
			if (type.IsValueType || type == typeof(string)) return true;
			if (ioValue is Array array)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					object element = array.GetValue(i);
					if (Copy(ref element, type.GetElementType(), inMap, inDepth + 1)) copy.SetValue(element, i);
				}
				ioValue = copy;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)ioValue)
				{
					object element = item;
					list.Add(Copy(ref element, type.GetGenericArguments()[0], inMap, inDepth + 1) ? element : null);
				}
				ioValue = list;
				return true;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
			{
				object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
					? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
				CopyFields(ioValue, copy, inMap, inDepth + 1);
				ioValue = copy;
				return true;
			}
			return false;
		}
	}
}
