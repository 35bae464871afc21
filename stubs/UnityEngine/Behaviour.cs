// Stand-in for UnityEngine.Behaviour: a component that can be enabled; it gets Awake, OnEnable/OnDisable, Start, Update and OnDestroy.
using System;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool m_bEnabled = true;
		internal bool m_bAwoken;
		internal bool m_bEnableSent;
		internal bool m_bStarted;
		internal Action m_actUpdate;

		public bool enabled
		{
			get { return m_bEnabled; }
			set
			{
				if (m_bEnabled == value)
					return;
				m_bEnabled = value;
				if (m_bAwoken && !m_bDestroyed && gameObject.activeInHierarchy)
				{
					if (value)
						SendEnable();
					else
						SendDisable();
				}
			}
		}

		public bool isActiveAndEnabled { get { return m_bEnabled && gameObject.activeInHierarchy; } }

		// The object became active in the hierarchy (or the behaviour was added to an active one).
		internal void Activate()
		{
			if (!m_bAwoken)
			{
				m_bAwoken = true;
				EngineLoop.Send(this, "Awake");
			}
			if (m_bEnabled && !m_bDestroyed && gameObject.activeInHierarchy)
				SendEnable();
		}

		void SendEnable()
		{
			if (m_bEnableSent)
				return;
			m_bEnableSent = true;
			EngineLoop.Send(this, "OnEnable");
		}

		internal void SendDisable()
		{
			if (!m_bEnableSent)
				return;
			m_bEnableSent = false;
			EngineLoop.Send(this, "OnDisable");
		}

		internal void SendDestroy()
		{
			SendDisable();
			if (this is MonoBehaviour)
				((MonoBehaviour)this).StopAllCoroutines();
			if (m_bAwoken)
				EngineLoop.Send(this, "OnDestroy");
			m_bDestroyed = true;
		}

		internal override void DestroyNow()
		{
			if (m_bDestroyed)
				return;
			m_GameObject.m_listComponent.Remove(this);
			SendDestroy();
		}
	}
}
