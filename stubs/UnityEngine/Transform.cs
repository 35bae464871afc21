// Stand-in for UnityEngine.Transform: local position/rotation/scale in a parent-child tree, world values worked out from the parents.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Vector3 m_vLocalPosition = Vector3.zero;
		internal Quaternion m_qLocalRotation = Quaternion.identity;
		internal Vector3 m_vLocalScale = Vector3.one;
		internal Transform m_Parent;
		internal List<Transform> m_listChild = new List<Transform>();

		internal Transform()
		{
		}

		public Vector3 localPosition { get { return m_vLocalPosition; } set { m_vLocalPosition = value; } }
		public Quaternion localRotation { get { return m_qLocalRotation; } set { m_qLocalRotation = value; } }
		public Vector3 localScale { get { return m_vLocalScale; } set { m_vLocalScale = value; } }

		public Vector3 position
		{
			get { return m_Parent == null ? m_vLocalPosition : m_Parent.TransformPoint(m_vLocalPosition); }
			set { m_vLocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_qLocalRotation : m_Parent.rotation * m_qLocalRotation; }
			set { m_qLocalRotation = m_Parent == null ? value : Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return m_Parent == null ? m_vLocalScale : Scale(m_Parent.lossyScale, m_vLocalScale); }
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 vPoint = m_qLocalRotation * Scale(m_vLocalScale, position) + m_vLocalPosition;
			return m_Parent == null ? vPoint : m_Parent.TransformPoint(vPoint);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 vPoint = Inverse(m_qLocalRotation) * ((m_Parent == null ? position : m_Parent.InverseTransformPoint(position)) - m_vLocalPosition);
			return new Vector3(vPoint.x / m_vLocalScale.x, vPoint.y / m_vLocalScale.y, vPoint.z / m_vLocalScale.z);
		}

		static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public Transform parent { get { return m_Parent; } set { SetParent(value); } }

		// The world position, rotation and scale stay; a change of parent may activate or deactivate the object, as SetActive does.
		void SetParent(Transform p)
		{
			if (ReferenceEquals(p, m_Parent))
				return;
			bool bWasActive = gameObject.activeInHierarchy;
			Vector3 vPosition = position, vScale = lossyScale;
			Quaternion qRotation = rotation;
			if (m_Parent != null)
				m_Parent.m_listChild.Remove(this);
			m_Parent = p;
			if (p != null)
				p.m_listChild.Add(this);
			position = vPosition;
			rotation = qRotation;
			Vector3 vParentScale = p == null ? Vector3.one : p.lossyScale;
			m_vLocalScale = new Vector3(vScale.x / vParentScale.x, vScale.y / vParentScale.y, vScale.z / vParentScale.z);
			if (bWasActive != gameObject.activeInHierarchy)
				gameObject.OnActiveChanged(!bWasActive);
		}

		public int childCount { get { return m_listChild.Count; } }

		public Transform GetChild(int index) { return m_listChild[index]; }

		/// <summary>
		/// Only direct children are searched, by exact name; Unity's Find also accepts a path such
		/// as "a/b" through grandchildren.
		/// </summary>
		public Transform Find(string n)
		{
			foreach (Transform child in m_listChild)
			{
				if (child.name == n)
					return child;
			}
			return null;
		}
	}
}
