// Stand-in for Unity's Camera, Collider and Physics.Raycast: an orthographic camera looking along +z,
// half-height 5, and box colliders centred on their objects.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault();

        Vector3 half => new Vector3(orthographicSize * Screen.width / Screen.height, orthographicSize, 1);

        public Ray ScreenPointToRay(Vector3 pixel)
        {
            var p = transform.position;
            // In this stub the ray always starts at the camera's z and runs along world +z, as if
            // orthographic and unrotated; Unity uses the camera's rotation and projection.
            return new Ray(new Vector3(p.x + (pixel.x / Screen.width * 2 - 1) * half.x, p.y + (pixel.y / Screen.height * 2 - 1) * half.y, p.z), Vector3.forward);
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            var d = point - transform.position;
            return new Vector3((d.x / half.x + 1) / 2 * Screen.width, (d.y / half.y + 1) / 2 * Screen.height, d.z);
        }
    }

    public class Collider : Component
    {
        public Vector3 size = Vector3.one;

        // Where along the ray it goes into the box, if it does.
        internal bool Enter(Vector3 origin, Vector3 direction, out float near)
        {
            // near starts at 0, so a ray starting inside a box hits it at distance 0 here, whereas
            // Unity's Raycast does not detect that box.
            near = 0;
            float far = float.MaxValue;
            var centre = transform.position;
            for (int i = 0; i < 3; i++)
            {
                float low = centre[i] - size[i] / 2 - origin[i], high = centre[i] + size[i] / 2 - origin[i];
                if (direction[i] == 0)
                {
                    if (low > 0 || high < 0) return false;
                    continue;
                }
                near = Math.Max(near, Math.Min(low / direction[i], high / direction[i]));
                far = Math.Min(far, Math.Max(low / direction[i], high / direction[i]));
            }
            return near <= far;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) => Raycast(ray.origin, ray.direction, out hitInfo, distance, -1);

        // The nearest collider on the layers of the mask.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = default;
            direction = direction.normalized;
            foreach (var o in Engine.objects.Where(o => (layerMask & 1 << o.layer) != 0))
                if (o.GetComponent<Collider>() is Collider c && c.Enter(origin, direction, out float t) && t <= distance && (hitInfo.collider == null || t < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, point = origin + direction * t, distance = t };
            return hitInfo.collider != null;
        }
    }
}
