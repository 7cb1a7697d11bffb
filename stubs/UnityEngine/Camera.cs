// Stand-in for the engine's perspective camera and renderers. Nothing is drawn: a renderer is
// visible when its object's box is in the main camera's view.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
        /// <summary>The viewport, 0 to 1 of the screen.</summary>
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

        public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
        public int pixelWidth { get { return (int)pixelRect.width; } }

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    var camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled) return camera;
                }
                return null;
            }
        }

        float HalfHeight(float depth) { return depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }

        /// <summary>Screen pixels (origin bottom left) and a depth in front of the camera to a world point.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect r = pixelRect;
            float h = HalfHeight(position.z);
            float w = h * r.width / r.height;
            var local = new Vector3(((position.x - r.x) / r.width * 2 - 1) * w, ((position.y - r.y) / r.height * 2 - 1) * h, position.z);
            return transform.position + transform.rotation * local;
        }

        /// <summary>A world point to screen pixels, with its depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(local.z);
            float w = h * r.width / r.height;
            return new Vector3(r.x + (local.x / w + 1) / 2 * r.width, r.y + (local.y / h + 1) / 2 * r.height, local.z);
        }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// Whether its object's box (its collider, else a unit cube in its transform) is in the main
        /// camera's view.
        /// </summary>
        public bool isVisible
        {
            get
            {
                Camera camera = Camera.main;
                if (camera == null || !gameObject.IsLive) return false;
                Collider box = collider;
                Vector3[] corners = (box != null ? box.WorldBox() : new Box(transform, Vector3.zero, Vector3.one)).Corners();
                float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
                bool inFront = false;
                foreach (var corner in corners)
                {
                    Vector3 p = camera.WorldToScreenPoint(corner);
                    if (p.z <= 0) continue;
                    inFront = true;
                    minX = Math.Min(minX, p.x);
                    maxX = Math.Max(maxX, p.x);
                    minY = Math.Min(minY, p.y);
                    maxY = Math.Max(maxY, p.y);
                }
                Rect view = camera.pixelRect;
                return inFront && maxX >= view.x && minX <= view.x + view.width && maxY >= view.y && minY <= view.y + view.height;
            }
        }
    }

    public class LineRenderer : Renderer
    {
    }
}
