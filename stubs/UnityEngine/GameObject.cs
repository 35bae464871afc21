// Stand-in for UnityEngine.GameObject: name, active flag, components and a place in the Transform tree.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal bool m_bActiveSelf = true;
		internal List<Component> m_listComponent = new List<Component>();
		Transform m_Transform;

		public int layer { get; set; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			Attach(m_Transform);
			EngineLoop.s_listGameObject.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return m_bActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform tr = m_Transform; tr != null; tr = tr.m_Parent)
				{
					if (!tr.m_GameObject.m_bActiveSelf)
						return false;
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_bActiveSelf == value || m_bDestroyed)
				return;
			bool bWasActive = activeInHierarchy;
			m_bActiveSelf = value;
			if (bWasActive != activeInHierarchy)
				OnActiveChanged(!bWasActive);
		}

		// Awake/OnEnable or OnDisable down the hierarchy; deactivation stops the coroutines.
		internal void OnActiveChanged(bool _bActive)
		{
			foreach (Component component in m_listComponent.ToArray())
			{
				Behaviour behaviour = component as Behaviour;
				if (behaviour == null || _bActive != activeInHierarchy)
					continue;
				if (_bActive)
					behaviour.Activate();
				else
				{
					behaviour.SendDisable();
					if (behaviour is MonoBehaviour)
						((MonoBehaviour)behaviour).StopAllCoroutines();
				}
			}
			foreach (Transform child in m_Transform.m_listChild.ToArray())
			{
				if (child.m_GameObject.m_bActiveSelf && _bActive == activeInHierarchy && child.m_Parent == m_Transform)
					child.m_GameObject.OnActiveChanged(_bActive);
			}
		}

		internal void Attach(Component _component)
		{
			_component.m_GameObject = this;
			m_listComponent.Add(_component);
			Behaviour behaviour = _component as Behaviour;
			if (behaviour == null)
				return;
			behaviour.m_actUpdate = EngineLoop.Bind(behaviour, "Update");
			behaviour.m_actLateUpdate = EngineLoop.Bind(behaviour, "LateUpdate");
			EngineLoop.s_listBehaviour.Add(behaviour);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType, true);
			Attach(component);
			if (component is Behaviour && activeInHierarchy)
				((Behaviour)component).Activate();
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in m_listComponent)
			{
				if (component is T)
					return (T)(object)component;
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component component in m_listComponent)
			{
				if (type.IsInstanceOfType(component))
					return component;
			}
			return null;
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] arrFound = GetComponentsInChildren<T>(includeInactive);
			return arrFound.Length > 0 ? arrFound[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> listFound = new List<T>();
			Collect(listFound, includeInactive);
			return listFound.ToArray();
		}

		void Collect<T>(List<T> _listFound, bool _bIncludeInactive)
		{
			if (!_bIncludeInactive && !activeInHierarchy)
				return;
			foreach (Component component in m_listComponent)
			{
				if (component is T)
					_listFound.Add((T)(object)component);
			}
			foreach (Transform child in m_Transform.m_listChild)
				child.m_GameObject.Collect(_listFound, _bIncludeInactive);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform tr = m_Transform; tr != null; tr = tr.m_Parent)
			{
				T found = tr.m_GameObject.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		// Every script of an active object gets it, enabled or not.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy)
				return;
			bool bReceived = false;
			foreach (Component component in m_listComponent.ToArray())
			{
				if (component is MonoBehaviour && EngineLoop.Send((MonoBehaviour)component, methodName, value))
					bReceived = true;
			}
			if (!bReceived && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// A name, or a path of names from a root object; active objects only.
		public static GameObject Find(string name)
		{
			string[] arrPart = name.TrimStart('/').Split(new char[] { '/' }, 2);
			foreach (GameObject go in EngineLoop.s_listGameObject)
			{
				if (go.m_bDestroyed || !go.activeInHierarchy || go.name != arrPart[0])
					continue;
				if (arrPart.Length == 1)
					return go;
				if (go.m_Transform.m_Parent != null)
					continue;
				Transform found = go.m_Transform.Find(arrPart[1]);
				if (found != null && found.m_GameObject.activeInHierarchy)
					return found.m_GameObject;
			}
			return null;
		}

		internal override void DestroyNow()
		{
			if (m_bDestroyed)
				return;
			if (activeInHierarchy)
				OnActiveChanged(false);
			if (m_Transform.m_Parent != null)
				m_Transform.m_Parent.m_listChild.Remove(m_Transform);
			m_Transform.m_Parent = null;
			DestroyTree();
		}

		void DestroyTree()
		{
			foreach (Component component in m_listComponent.ToArray())
			{
				if (component is Behaviour)
					((Behaviour)component).SendDestroy();
				component.m_bDestroyed = true;
			}
			m_bDestroyed = true;
			foreach (Transform child in m_Transform.m_listChild.ToArray())
				child.m_GameObject.DestroyTree();
		}
	}
}
