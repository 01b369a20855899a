// Stand-in for Unity's physics queries: Collider, BoxCollider, Physics.Raycast against the boxes of active objects, LayerMask.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        /// <summary> The collider's box in the world. </summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    /// <summary> A box around the object: center and size in its own space, scaled by its world scale (not rotated). </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale, scaled = Vector3.Scale(size, scale);
                return new Bounds(transform.position + Vector3.Scale(center, scale), Vector3.Max(scaled, -scaled));
            }
        }
    }

    public static class Physics
    {
        /// <summary> Every layer but "Ignore Raycast". </summary>
        public const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary> The nearest enabled BoxCollider of an active object on the mask's layers that the ray enters within maxDistance. </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            float nearest = float.PositiveInfinity;
            foreach (var collider in Object.FindObjectsOfType<BoxCollider>())
            {
                if (collider.enabled && (layerMask & (1 << collider.gameObject.layer)) != 0 &&
                    collider.bounds.IntersectRay(ray, out float distance) && distance <= maxDistance && distance < nearest)
                {
                    nearest = distance;
                    hitInfo = new RaycastHit { point = ray.GetPoint(distance), distance = distance, collider = collider };
                }
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
    }

    public struct LayerMask
    {
        private static readonly Dictionary<string, int> _layers = new Dictionary<string, int>
        {
            ["Default"] = 0, ["TransparentFX"] = 1, ["Ignore Raycast"] = 2, ["Water"] = 4, ["UI"] = 5,
        };

        /// <summary> The layer's index, or -1 for a name no layer has. </summary>
        public static int NameToLayer(string layerName) => _layers.TryGetValue(layerName, out int layer) ? layer : -1;
    }
}
