// Stand-in for UnityEngine.Component: a part of a GameObject.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }

		public override string name { get { return m_GameObject.name; } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }

		internal override void DestroyNow()
		{
			// A Transform is silently kept here; Unity logs an error instead.
			if (this is Transform)
				return;
			m_GameObject.m_listComponent.Remove(this);
			m_bDestroyed = true;
		}
	}
}
