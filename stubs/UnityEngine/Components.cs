// Plain stand-in for the Unity engine: renderers, materials, textures, audio, GUI text, cameras,
// box colliders and ray casts. Nothing is drawn or heard; the values are kept for the scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }

    public sealed class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts one second here, whatever it holds, so a non-looping play reports
        /// isPlaying for one second. In Unity, length is the clip's real duration.
        /// </summary>
        public float length = 1f;
    }

    public class Material : Object
    {
        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
            mainTextureScale = source.mainTextureScale;
            color = source.color;
        }
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = new Vector2(1, 1);
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        Material shared = new Material();
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Reading material returns the one stored instance. Unity's renderer.material hands out a
        /// per-renderer copy on first access, so here a change reaches every renderer given the
        /// same Material.
        /// </summary>
        public Material material { get { return shared; } set { shared = value; } }
    }

    public sealed class GUIText : Behaviour
    {
        public string text { get; set; } = "";
    }

    public sealed class AudioSource : Behaviour
    {
        float playedAt = float.MinValue;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying
        {
            get { return clip != null && enabled && (loop ? playedAt != float.MinValue : Time.time < playedAt + clip.length); }
        }
        public void Play() { playedAt = Time.time; }
        public void Stop() { playedAt = float.MinValue; }
        public void PlayOneShot(AudioClip clip) { }
    }

    // An orthographic camera along its own axes; it sees orthographicSize units above and below its
    // centre and that times the screen aspect to each side.
    public sealed class Camera : Behaviour
    {
        public float depth { get; set; }
        /// <summary>
        /// The default is 100 here, where Unity's is 5. Every camera is treated as orthographic,
        /// while Unity cameras start as perspective.
        /// </summary>
        public float orthographicSize = 100f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Objects())
                    if (go.active && go.tag == "MainCamera" && go.camera != null && go.camera.enabled) return go.camera;
                return null;
            }
        }
        public static Camera mainCamera { get { return main; } }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> found = new List<Camera>();
                foreach (GameObject go in Engine.Objects())
                    if (go.active && go.camera != null && go.camera.enabled) found.Add(go.camera);
                found.Sort((a, b) => b.depth.CompareTo(a.depth));
                return found.ToArray();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float half = Screen.height / 2f;
            Transform t = transform;
            return t.position + t.right * ((position.x - Screen.width / 2f) / half * orthographicSize)
                + t.up * ((position.y - half) / half * orthographicSize) + t.forward * position.z;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.forward);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 d = position - t.position;
            float half = Screen.height / 2f;
            return new Vector3(Vector3.Dot(d, t.right) / orthographicSize * half + Screen.width / 2f,
                Vector3.Dot(d, t.up) / orthographicSize * half + half, Vector3.Dot(d, t.forward));
        }

        // Whether a world point lies inside what the camera shows.
        public bool Sees(Vector3 position)
        {
            Vector3 s = WorldToScreenPoint(position);
            return s.z >= 0 && s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        internal virtual Vector3 Center { get { return Vector3.zero; } }
        internal virtual Vector3 Size { get { return Vector3.one; } }

        internal bool Usable { get { return enabled && !destroyed && owner.active && !owner.destroyed && owner.live; } }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            if (!Usable) return false;
            Transform t = transform;
            Vector3 s = t.lossyScale;
            Vector3 size = Vector3.Scale(Size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            // A box with no extent on an axis (a control scaled to 0 to hide it) takes no ray.
            if (size.x == 0 || size.y == 0 || size.z == 0) return false;
            Quaternion inv = Quaternion.Inverse(t.rotation);
            Vector3 o = inv * (ray.origin - t.TransformPoint(Center)), d = inv * ray.direction;
            // Because tMin starts at 0, a ray whose origin lies inside the box hits at distance 0.
            // Unity's ray casts do not detect a collider they start inside.
            float tMin = 0, tMax = distance;
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, hh = { size.x / 2, size.y / 2, size.z / 2 };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dd[i]) < 1e-8f)
                {
                    if (oo[i] < -hh[i] || oo[i] > hh[i]) return false;
                    continue;
                }
                float t1 = (-hh[i] - oo[i]) / dd[i], t2 = (hh[i] - oo[i]) / dd[i];
                if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
                tMin = Math.Max(tMin, t1);
                tMax = Math.Min(tMax, t2);
                if (tMin > tMax) return false;
            }
            hitInfo.collider = this;
            hitInfo.distance = tMin;
            hitInfo.point = ray.GetPoint(tMin);
            return true;
        }

        // The world box around the collider, for the overlap test of triggers.
        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Transform t = transform;
            Vector3 s = Vector3.Scale(Size, t.lossyScale) / 2;
            Vector3 c = t.TransformPoint(Center);
            Quaternion r = t.rotation;
            min = max = c;
            for (int i = 0; i < 8; i++)
            {
                Vector3 p = c + r * new Vector3((i & 1) == 0 ? -s.x : s.x, (i & 2) == 0 ? -s.y : s.y, (i & 4) == 0 ? -s.z : s.z);
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; } = Vector3.zero;
        internal override Vector3 Center { get { return center; } }
        internal override Vector3 Size { get { return size; } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            bool any = false;
            foreach (GameObject go in Engine.Objects())
            {
                if (!go.active) continue;
                foreach (Component c in go.components)
                {
                    if (c is Collider col && col.Raycast(ray, out RaycastHit hit, distance) && (!any || hit.distance < hitInfo.distance))
                    {
                        hitInfo = hit;
                        any = true;
                    }
                }
            }
            return any;
        }
    }
}
