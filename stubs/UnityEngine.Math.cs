// Stand-in for Unity's vectors, rotations, random numbers, camera and 3D ray casts (UnityEngine
// Vector2, Vector3, Quaternion, Random, Camera, Ray, RaycastHit, Physics, BoxCollider): the members
// the game's scripts call, for an orthographic camera looking along +z.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 up => new Vector2(0, 1);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public float magnitude => (float)Math.Sqrt(x * x + y * y);

        public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;

        /// <summary>Steps from current toward target by at most maxDistanceDelta, without overshooting.</summary>
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            Vector2 toTarget = target - current;
            float distance = toTarget.magnitude;
            if (distance <= maxDistanceDelta || distance == 0)
            {
                return target;
            }
            return current + toTarget * (maxDistanceDelta / distance);
        }

        public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00})");
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        internal float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;

        /// <summary>Eases current toward target as a critically damped spring that arrives in about
        /// smoothTime, carrying its velocity from call to call through currentVelocity.</summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            float omega = 2f / Math.Max(0.0001f, smoothTime);
            float step = omega * Time.deltaTime;
            float decay = 1f / (1f + step + 0.48f * step * step + 0.235f * step * step * step);
            Vector3 offset = current - target;
            Vector3 pull = (currentVelocity + offset * omega) * Time.deltaTime;
            currentVelocity = (currentVelocity - pull * omega) * decay;
            return target + (offset + pull) * decay;
        }

        public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
    }

    /// <summary>A turn kept as its Euler angles, which is all the scripts set or read.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity => new Quaternion();
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>From min up to but not including max.</summary>
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);

        /// <summary>Between the two bounds, inclusive, given in either order.</summary>
        public static float Range(float a, float b) => a + (float)generator.NextDouble() * (b - a);

        public static float RandomRange(float a, float b) => Range(a, b);
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
    }

    /// <summary>An axis-aligned box around the object's position.</summary>
    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Physics
    {
        /// <summary>The nearest hit of the ray on an active BoxCollider.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                Vector3 min = box.transform.position + box.center - box.size * 0.5f;
                Vector3 max = min + box.size;
                float enter = float.MinValue, exit = float.MaxValue;
                Vector3 normal = default;
                for (int axis = 0; axis < 3; axis++)
                {
                    float origin = ray.origin[axis], direction = ray.direction[axis];
                    if (Math.Abs(direction) < 1e-9f)
                    {
                        if (origin < min[axis] || origin > max[axis])
                        {
                            exit = float.MinValue;
                        }
                        continue;
                    }
                    float near = (min[axis] - origin) / direction, far = (max[axis] - origin) / direction;
                    float side = -Math.Sign(direction);
                    if (near > far)
                    {
                        (near, far) = (far, near);
                    }
                    if (near > enter)
                    {
                        enter = near;
                        normal = new Vector3(axis == 0 ? side : 0, axis == 1 ? side : 0, axis == 2 ? side : 0);
                    }
                    exit = Math.Min(exit, far);
                }
                if (enter <= exit && enter >= 0 && enter < best)
                {
                    best = enter;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * enter, normal = normal };
                }
            }
            return best < float.MaxValue;
        }
    }

    /// <summary>An orthographic camera looking along +z, centred on its position.</summary>
    public class Camera : Behaviour
    {
        private static Camera current;

        public float orthographicSize = 5;
        public int pixelWidth = 1080;
        public int pixelHeight = 1920;

        public float aspect => (float)pixelWidth / pixelHeight;

        /// <summary>The enabled camera of an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                if (current == null || current.destroyed || !current.enabled || current.tag != "MainCamera"
                    || !current.gameObject.activeInHierarchy)
                {
                    current = Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
                }
                return current;
            }
        }

        /// <summary>(0,0) is the bottom left of the view and (1,1) the top right; z is the distance
        /// ahead of the camera.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            float height = orthographicSize * 2;
            return new Vector3(centre.x + (position.x - 0.5f) * height * aspect,
                centre.y + (position.y - 0.5f) * height, centre.z + position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, 0));
            return new Ray(origin, new Vector3(0, 0, 1));
        }
    }
}
