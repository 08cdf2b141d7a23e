// Stand-in for the engine's Transform and RectTransform: a parent chain with local position and
// rotation (no scale). Not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent => parentT;

		public int childCount => children.Count;

		/// <summary>
		/// An index out of range throws ArgumentOutOfRangeException from the list, where the engine
		/// throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) => children[index];

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Quaternion rotation
		{
			get { return parentT is null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 position
		{
			get { return parentT is null ? localPosition : parentT.position + parentT.rotation * localPosition; }
			set { localPosition = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			parentT?.children.Remove(this);
			parentT = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
		}

		internal void CopyFrom(Transform other)
		{
			parentT = other.parentT;
			children = other.children;
			children.ForEach(c => c.parentT = this);
			if (parentT != null)
			{
				parentT.children[parentT.children.IndexOf(other)] = this;
			}
			localPosition = other.localPosition;
			localRotation = other.localRotation;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition;
	}
}
