// Stand-in of the Unity engine (not the engine): the transform hierarchy.
namespace UnityEngine
{
	using System.Collections;
	using System.Collections.Generic;

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> Children = new List<Transform>();
		private Transform parentTransform;

		public Vector3 localPosition { get; set; }

		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return this.parentTransform; } set { this.SetParent(value); } }

		public Transform root { get { return this.parentTransform == null ? this : this.parentTransform.root; } }

		public int childCount { get { return this.Children.Count; } }

		public Vector3 position
		{
			get { return this.parentTransform == null ? this.localPosition : this.parentTransform.TransformPoint(this.localPosition); }
			set { this.localPosition = this.parentTransform == null ? value : this.parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return this.parentTransform == null ? this.localRotation : this.parentTransform.rotation * this.localRotation; }
			set { this.localRotation = this.parentTransform == null ? value : Quaternion.Inverse(this.parentTransform.rotation) * value; }
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 p = this.localRotation * Vector3.Scale(this.localScale, position) + this.localPosition;
			return this.parentTransform == null ? p : this.parentTransform.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = this.parentTransform == null ? position : this.parentTransform.InverseTransformPoint(position);
			p = Quaternion.Inverse(this.localRotation) * (p - this.localPosition);
			return new Vector3(p.x / this.localScale.x, p.y / this.localScale.y, p.z / this.localScale.z);
		}

		public void SetParent(Transform parent) { this.SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == this.parentTransform)
				return;
			Vector3 world = this.position;
			Quaternion worldRotation = this.rotation;
			bool wasActive = this.gameObject.activeInHierarchy;
			if (this.parentTransform != null)
				this.parentTransform.Children.Remove(this);
			this.parentTransform = parent;
			if (parent != null)
				parent.Children.Add(this);
			if (worldPositionStays)
			{
				this.position = world;
				this.rotation = worldRotation;
			}
			if (parent != null && parent.gameObject.InScene && !this.gameObject.InScene)
			{
				this.gameObject.EnterScene(true);
				return;
			}
			if (this.gameObject.activeInHierarchy != wasActive)
				this.gameObject.HierarchyActiveChanged(!wasActive);
		}

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
		/// throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) { return this.Children[index]; }

		/// <summary>True when the transform is the parent itself or lies anywhere below it.</summary>
		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; t != null; t = t.parentTransform)
			{
				if (t == parent)
					return true;
			}
			return false;
		}

		public void SetSiblingIndex(int index)
		{
			// A root transform keeps its place in this stub, while Unity reorders it among the
			// scene's root objects.
			if (this.parentTransform == null)
				return;
			List<Transform> siblings = this.parentTransform.Children;
			siblings.Remove(this);
			siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
		}

		public void SetAsLastSibling() { this.SetSiblingIndex(int.MaxValue); }

		public void SetAsFirstSibling() { this.SetSiblingIndex(0); }

		/// <summary>Finds a child by name, or by a path of names separated by '/'.</summary>
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.Children)
				{
					if (child.gameObject.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
					return null;
				current = next;
			}
			return current;
		}

		public IEnumerator GetEnumerator() { return this.Children.ToArray().GetEnumerator(); }
	}
}
