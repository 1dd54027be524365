// Stand-in for the Unity engine's Transform: a hierarchy where the world position is the parent's
// position plus the local one, and rotations turn about z as in this 2D game.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent { get; private set; }

        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set
            {
                Vector3 angles = parent == null ? value.eulerAngles : value.eulerAngles - parent.rotation.eulerAngles;
                localRotation = Quaternion.Euler(angles.x, angles.y, angles.z);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // Keeps the world position, as Unity's SetParent does by default.
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parent == null)
                Host.roots.Remove(gameObject);
            else
                parent.children.Remove(this);
            parent = newParent;
            if (parent == null)
                Host.roots.Add(gameObject);
            else
                parent.children.Add(this);
            position = world;
        }
    }
}
