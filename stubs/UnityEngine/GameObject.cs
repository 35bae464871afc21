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
			// A destroyed object ignores SetActive here; Unity throws MissingReferenceException.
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

		// Every script of an active object gets it, enabled or not; the UI kit's messages need no receiver.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy)
				return;
			foreach (Component component in m_listComponent.ToArray())
			{
				if (component is MonoBehaviour)
					EngineLoop.Send((MonoBehaviour)component, methodName, value);
			}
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
