// Stand-in for the Ez.Pooly object pool (outside code that can't be had here): a small working
// pool of copies of prefabs.
using System.Collections.Generic;
using UnityEngine;

namespace Ez.Pooly
{
    public static class Pooly
    {
        private static readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        private static readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();

        /// <summary>Reuses a despawned copy of the prefab, or else makes one; places it, activates it
        /// and returns it.</summary>
        public static Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
        {
            List<Transform> free = despawned.TryGetValue(prefab, out List<Transform> list) ? list : despawned[prefab] = new List<Transform>();
            free.RemoveAll(copy => copy.gameObject.destroyed);
            if (free.Count == 0)
            {
                Transform made = Object.Instantiate(prefab, position, rotation);
                prefabOf[made] = prefab;
                return made;
            }
            Transform reused = free[0];
            free.RemoveAt(0);
            reused.position = position;
            reused.rotation = rotation;
            reused.gameObject.SetActive(true);
            return reused;
        }

        /// <summary>Deactivates a copy and keeps it for the next Spawn of its prefab; an object that
        /// the pool did not make is destroyed.</summary>
        public static void Despawn(Transform copy)
        {
            if (!prefabOf.TryGetValue(copy, out Transform prefab))
            {
                Object.Destroy(copy.gameObject);
                return;
            }
            copy.gameObject.SetActive(false);
            if (!despawned[prefab].Contains(copy))
            {
                despawned[prefab].Add(copy);
            }
        }
    }
}
