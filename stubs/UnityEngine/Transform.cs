// Stand-in for UnityEngine.Transform and RectTransform of the Unity engine: parent and children,
// sibling order, Find by path, and positions (world = parent's position + parent's scale * local;
// rotation is kept but does not turn positions). Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentT;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
		/// <summary>
		/// hasChanged changes only when it is set by hand here, unlike Unity, which sets it
		/// whenever the transform is moved, turned or scaled.
		/// </summary>
		public bool hasChanged { get; set; }

		public Vector3 lossyScale
		{
			get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
		}
		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition); }
			set { localPosition = parentT == null ? value : Vector3.Unscale(value - parentT.position, parentT.lossyScale); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == this || (p != null && p.IsChildOf(this))) return;
			Vector3 world = position;
			Vector3 scale = lossyScale;
			Quaternion rot = rotation;
			if (parentT != null) parentT.children.Remove(this);
			else Player.RemoveRoot(gameObject);
			parentT = p;
			if (p != null)
			{
				p.children.Add(this);
				gameObject.inScene = p.gameObject.inScene;
			}
			else if (gameObject.inScene) Player.AddRoot(gameObject);
			if (worldPositionStays)
			{
				position = world;
				localScale = p == null ? scale : Vector3.Unscale(scale, p.lossyScale);
				rotation = rot;
			}
			Player.Refresh(gameObject);
		}
		public void SetPositionAndRotation(Vector3 pos, Quaternion rot) { position = pos; rotation = rot; }

		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; t != null; t = t.parentT) if (t == p) return true;
			return false;
		}
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
		public int GetSiblingIndex() { return parentT == null ? Player.Roots().IndexOf(gameObject) : parentT.children.IndexOf(this); }
		public void SetSiblingIndex(int index)
		{
			// A root object keeps its place here, unlike Unity, which also reorders root objects
			// in the scene.
			if (parentT == null) return;
			parentT.children.Remove(this);
			parentT.children.Insert(Math.Max(0, Math.Min(index, parentT.children.Count)), this);
		}
		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
		public void DetachChildren() { foreach (Transform c in children.ToArray()) c.SetParent(null); }

		public void Translate(Vector3 translation) { position += translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		/// <summary>
		/// Both LookAt overloads leave the rotation as it is, unlike Unity, which turns the forward
		/// axis toward the target.
		/// </summary>
		public void LookAt(Transform target) { }
		public void LookAt(Vector3 worldPosition) { }
		public Vector3 TransformPoint(Vector3 p) { return position + Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) { return Vector3.Unscale(p - position, lossyScale); }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
	}

	public sealed class RectTransform : Transform
	{
		public enum Axis { Horizontal = 0, Vertical = 1 }
		public enum Edge { Left = 0, Right = 1, Top = 2, Bottom = 3 }

		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
		public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set { Vector2 d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivot); }
		}
		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
			set { Vector2 d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); }
		}
		public Rect rect
		{
			// The size is sizeDelta alone, unlike Unity, where stretched anchors add the parent's
			// size between them.
			get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
		}
		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);
		}
		public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
		{
			// Only the size is set, and the edge and inset are ignored, unlike Unity, which also
			// anchors to that edge and places the rectangle inset from it.
			SetSizeWithCurrentAnchors(edge == Edge.Left || edge == Edge.Right ? Axis.Horizontal : Axis.Vertical, size);
		}
		public void GetWorldCorners(Vector3[] corners)
		{
			Rect r = rect;
			Vector3 p = position, s = lossyScale;
			corners[0] = p + new Vector3(r.xMin * s.x, r.yMin * s.y, 0f);
			corners[1] = p + new Vector3(r.xMin * s.x, r.yMax * s.y, 0f);
			corners[2] = p + new Vector3(r.xMax * s.x, r.yMax * s.y, 0f);
			corners[3] = p + new Vector3(r.xMax * s.x, r.yMin * s.y, 0f);
		}
		public void GetLocalCorners(Vector3[] corners)
		{
			Rect r = rect;
			corners[0] = new Vector3(r.xMin, r.yMin); corners[1] = new Vector3(r.xMin, r.yMax);
			corners[2] = new Vector3(r.xMax, r.yMax); corners[3] = new Vector3(r.xMax, r.yMin);
		}
	}
}
