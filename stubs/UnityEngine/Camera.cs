// Stand-in for the Unity engine: cameras (only what the game scripts call).
// A simple projection from the camera transform over the whole screen (Screen.width x Screen.height).
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // The enabled camera on an object tagged "MainCamera", else the first enabled camera.
        public static Camera main
        {
            get
            {
                Camera[] all = Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToArray();
                return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault();
            }
        }

        // Half extents of the view at distance 1 (perspective) or of the view volume (orthographic).
        Vector2 Half
        {
            get
            {
                float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                return new Vector2(h * aspect, h);
            }
        }
        Vector3 Offset(Vector3 screen)
        {
            Vector2 half = Half;
            Transform t = transform;
            return t.right * ((2f * screen.x / Screen.width - 1f) * half.x) + t.up * ((2f * screen.y / Screen.height - 1f) * half.y);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Transform t = transform;
            if (orthographic) return new Ray(t.position + Offset(position) + t.forward * nearClipPlane, t.forward);
            Vector3 dir = t.forward + Offset(position);
            return new Ray(t.position + dir * nearClipPlane, dir);
        }
        // position.z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Transform t = transform;
            return t.position + (orthographic ? Offset(position) + t.forward * position.z : (t.forward + Offset(position)) * position.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 d = position - t.position;
            float z = Vector3.Dot(d, t.forward), k = orthographic || z == 0f ? 1f : z;
            Vector2 half = Half;
            return new Vector3((Vector3.Dot(d, t.right) / k / half.x + 1f) * 0.5f * Screen.width,
                (Vector3.Dot(d, t.up) / k / half.y + 1f) * 0.5f * Screen.height, z);
        }
    }
}
