// Stand-in for the Unity engine: Transform (parent, ordered children, local position and scale) and RectTransform.
// No rotation and no layout: positions and sizes are plain stored values; position is the sum of localPositions up the chain.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		/// <summary>
		/// Parent scale is ignored; Unity scales and rotates the local position by every parent.
		/// </summary>
		public Vector3 position { get { return m_parent == null ? localPosition : m_parent.position + localPosition; } }
		public Transform parent { get { return m_parent; } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }

		// A child by name (inactive ones too); "a/b" goes down the path.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.m_children)
					if (child.name == part) { next = child; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 world = position;
			if (m_parent != null) m_parent.m_children.Remove(this);
			m_parent = parent;
			if (parent != null) parent.m_children.Add(this);
			if (worldPositionStays) localPosition = parent == null ? world : world - parent.position;
			if (gameObject.activeInHierarchy) Host.Activate(gameObject);
		}

		public void SetSiblingIndex(int index)
		{
			if (m_parent == null) return;
			List<Transform> list = m_parent.m_children;
			list.Remove(this);
			list.Insert(index < 0 ? 0 : index > list.Count ? list.Count : index, this);
		}

		internal bool IsUnder(Transform ancestor)
		{
			for (Transform t = this; t != null; t = t.m_parent)
				if (t == (object)ancestor) return true;
			return false;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
	}
}
