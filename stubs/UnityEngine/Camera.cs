// Stand-in for Unity's Camera: orthographic and perspective projection between screen and world.
using System;

namespace UnityEngine
{
    /// <summary>A camera looking along its transform's forward (+z); the screen is Screen.width by Screen.height.</summary>
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled)
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get { return Array.FindAll(FindObjectsOfType<Camera>(), cam => cam.enabled); }
        }

        /// <summary>Half the view's height at the given depth in front of the camera.</summary>
        private float HalfHeight(float depth)
        {
            return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
        }

        /// <summary>Screen pixels (x, y) and z world units in front of the camera to a world point.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float half = HalfHeight(position.z);
            Vector3 local = new Vector3((position.x / pixelWidth * 2f - 1f) * half * aspect, (position.y / pixelHeight * 2f - 1f) * half, position.z);
            return transform.position + transform.rotation * local;
        }

        /// <summary>World point to screen pixels; z is its depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float half = HalfHeight(local.z);
            return new Vector3((local.x / (half * aspect) + 1f) * 0.5f * pixelWidth, (local.y / half + 1f) * 0.5f * pixelHeight, local.z);
        }

        /// <summary>A ray from the near plane through the screen point.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
        }
    }
}
