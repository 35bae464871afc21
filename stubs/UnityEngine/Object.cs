// Stand-in for UnityEngine.Object: Instantiate (clones a whole hierarchy), Destroy; a destroyed object equals null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string m_strName;
		internal bool m_bDestroyed;

		public virtual string name { get { return m_strName; } set { m_strName = value; } }

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original); }

		public static void Destroy(Object obj)
		{
			if (!IsNull(obj) && !EngineLoop.s_listDestroy.Contains(obj))
				EngineLoop.s_listDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

		/// <summary>
		/// allowDestroyingAssets is ignored, so anything is destroyed at once; Unity refuses to
		/// destroy an asset unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (IsNull(obj))
				return;
			obj.DestroyNow();
			EngineLoop.s_bCompact = true;
		}

		public static T FindObjectOfType<T>(bool includeInactive) where T : Object
		{
			foreach (GameObject go in EngineLoop.s_listGameObject)
			{
				if (go.m_bDestroyed || !includeInactive && !go.activeInHierarchy)
					continue;
				T found = go.GetComponent<T>();
				if (found != null)
					return found;
			}
			return null;
		}

		internal virtual void DestroyNow() { m_bDestroyed = true; }

		static bool IsNull(Object obj) { return (object)obj == null || obj.m_bDestroyed; }

		public static bool operator ==(Object x, Object y)
		{
			if (IsNull(x) || IsNull(y))
				return IsNull(x) && IsNull(y);
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public override bool Equals(object other) { return this == other as Object; }

		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		// Instantiate: copies every object of the hierarchy, then the serialized fields, pointing references inside the original at the copies.
		static Object Clone(Object original)
		{
			GameObject goOriginal = original as GameObject;
			if (original is Component)
				goOriginal = ((Component)original).gameObject;
			if (goOriginal == null)
				return (Object)original.MemberwiseClone();

			Dictionary<Object, Object> dicMap = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject goClone = CloneTree(goOriginal, dicMap);
			goClone.name = goOriginal.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in dicMap)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, pair.Key.GetType(), dicMap);
			}
			if (goClone.activeInHierarchy)
				goClone.OnActiveChanged(true);
			return dicMap[original];
		}

		static GameObject CloneTree(GameObject _goOriginal, Dictionary<Object, Object> _dicMap)
		{
			GameObject goClone = new GameObject(_goOriginal.name);
			goClone.m_bActiveSelf = _goOriginal.m_bActiveSelf;
			Transform trOriginal = _goOriginal.transform, trClone = goClone.transform;
			trClone.m_vLocalPosition = trOriginal.m_vLocalPosition;
			trClone.m_qLocalRotation = trOriginal.m_qLocalRotation;
			trClone.m_vLocalScale = trOriginal.m_vLocalScale;
			_dicMap[_goOriginal] = goClone;
			_dicMap[trOriginal] = trClone;
			foreach (Component component in _goOriginal.m_listComponent)
			{
				if (component is Transform)
					continue;
				Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
				if (component is Behaviour)
					((Behaviour)copy).m_bEnabled = ((Behaviour)component).m_bEnabled;
				goClone.Attach(copy);
				_dicMap[component] = copy;
			}
			foreach (Transform child in trOriginal.m_listChild)
			{
				Transform trChild = CloneTree(child.gameObject, _dicMap).transform;
				trChild.m_Parent = trClone;
				trClone.m_listChild.Add(trChild);
			}
			return goClone;
		}

		// The engine's and the UI kit's stand-ins keep all their fields; the game's classes keep what Unity serializes.
		static void CopyFields(object _src, object _dst, Type _type, Dictionary<Object, Object> _dicMap)
		{
			for (Type type = _type; type != null && type != typeof(Behaviour) && type != typeof(Component) && type != typeof(Object); type = type.BaseType)
			{
				bool bStandIn = type.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					if (!bStandIn && (!field.IsPublic && !field.IsDefined(typeof(SerializeField)) || field.IsInitOnly || !IsSerializable(field.FieldType)))
						continue;
					field.SetValue(_dst, CloneValue(field.GetValue(_src), _dicMap));
				}
			}
		}

		static bool IsSerializable(Type _type)
		{
			if (_type.IsPrimitive || _type.IsEnum || _type == typeof(string) || typeof(Object).IsAssignableFrom(_type))
				return true;
			// Nested collections such as int[][] or List<List<int>> pass these recursive checks
			// and are copied, though Unity does not serialize them.
			if (_type.IsArray)
				return _type.GetArrayRank() == 1 && IsSerializable(_type.GetElementType());
			if (_type.IsGenericType)
				return _type.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(_type.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(_type) || _type.IsAbstract || _type.Assembly == typeof(object).Assembly)
				return false;
			return _type.IsValueType && _type.Namespace == "UnityEngine" || _type.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CloneValue(object _value, Dictionary<Object, Object> _dicMap)
		{
			// A null field of a Serializable class type stays null in the copy, whereas Unity's
			// serializer gives such a field a new instance.
			if (_value == null || _value is string || _value.GetType().IsValueType)
				return _value;
			Object obj = _value as Object;
			if ((object)obj != null)
			{
				Object mapped;
				return _dicMap.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			Delegate del = _value as Delegate;
			if (del != null)
			{
				Delegate result = null;
				foreach (Delegate single in del.GetInvocationList())
				{
					Object mapped;
					Object target = single.Target as Object;
					Delegate copy = (object)target != null && _dicMap.TryGetValue(target, out mapped) ? Delegate.CreateDelegate(single.GetType(), mapped, single.Method) : single;
					result = Delegate.Combine(result, copy);
				}
				return result;
			}
			Type type = _value.GetType();
			if (type.IsArray)
			{
				Array arrSrc = (Array)_value;
				Array arrDst = Array.CreateInstance(type.GetElementType(), arrSrc.Length);
				for (int i = 0; i < arrSrc.Length; ++i)
					arrDst.SetValue(CloneValue(arrSrc.GetValue(i), _dicMap), i);
				return arrDst;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList listDst = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)_value)
					listDst.Add(CloneValue(item, _dicMap));
				return listDst;
			}
			if (!IsSerializable(type) && type.Assembly != typeof(Object).Assembly)
				return _value;
			object copyOf = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
			CopyFields(_value, copyOf, type, _dicMap);
			return copyOf;
		}
	}
}
