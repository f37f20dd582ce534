// Stand-in for the Unity engine's Transform and RectTransform (UnityEngine): the hierarchy and local/world placement.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform par;
        internal readonly List<Transform> kids = new List<Transform>();
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;

        public Transform parent { get => par; set => SetParent(value); }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 wp = position, wsc = lossyScale;
            Quaternion wr = rotation;
            bool was = go.activeInHierarchy;
            if (par != null) par.kids.Remove(this); else EngineLoop.roots.Remove(go);
            par = p;
            if (p != null) p.kids.Add(this); else if (go.scene) EngineLoop.roots.Add(go);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                ls = Div(wsc, p == null ? Vector3.one : p.lossyScale);
            }
            EngineLoop.Changed(go, was);
        }
        // Hands the place in the hierarchy over to another transform (a RectTransform taking a Transform's place).
        internal Transform Become(Transform n)
        {
            n.go = go; n.lp = lp; n.lr = lr; n.ls = ls; n.par = par;
            n.kids.AddRange(kids);
            foreach (Transform k in kids) k.par = n;
            if (par != null) par.kids[par.kids.IndexOf(this)] = n;
            go.comps[go.comps.IndexOf(this)] = n;
            return n;
        }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        public Vector3 position
        {
            get => par == null ? lp : par.TransformPoint(lp);
            set => lp = par == null ? value : par.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => par == null ? lr : par.rotation * lr;
            set => lr = par == null ? value : Quaternion.Inverse(par.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => par == null ? ls : Vector3.Scale(par.lossyScale, ls);
        /// <summary>
        /// up and right can only be read in this stub; in Unity both can also be set, which turns
        /// the transform.
        /// </summary>
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        public Vector3 TransformPoint(Vector3 p)
        {
            for (Transform t = this; t != null; t = t.par) p = t.lr * Vector3.Scale(t.ls, p) + t.lp;
            return p;
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (par != null) p = par.InverseTransformPoint(p);
            return Div(Quaternion.Inverse(lr) * (p - lp), ls);
        }
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
        public void LookAt(Transform target) => LookAt(target.position);
        public void Rotate(Vector3 eulerAngles) => lr = lr * Quaternion.Euler(eulerAngles);

        // A child by name or by a path of names ("A/B"), active or not.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string s in name.Split('/')) if ((t = t.kids.Find(k => k.go.name == s)) == null) return null;
            return t;
        }
        public Transform FindChild(string name) => Find(name);
        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException from the list here; Unity
        /// throws a UnityException for a child out of bounds.
        /// </summary>
        public Transform GetChild(int index) => kids[index];
        public int childCount => kids.Count;
        public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
    }

    // Nothing is laid out: the anchored position is the local position (anchors at the parent's centre).
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition { get => lp; set => lp = new Vector3(value.x, value.y, lp.z); }
        public Vector3 anchoredPosition3D { get => lp; set => lp = value; }
    }
}
