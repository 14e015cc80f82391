// Stand-in for the Unity engine's components (UnityEngine, UnityEngine.UI, UnityEngine.AI,
// UnityEngine.SceneManagement): only the members the game's scripts call, doing the plain work
// that the scripts rely on. Colliders are spheres; no rendering, sound or real physics. Not Unity's code.
using System;
using System.Linq;

namespace UnityEngine
{
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class CreateAssetMenuAttribute : Attribute { }

    public enum ForceMode { Force, VelocityChange }
    public enum HumanBodyBones { Hips }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float mass = 1f;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += mode == ForceMode.VelocityChange ? force : force * Time.deltaTime / mass;
        public void AddRelativeForce(Vector3 force) => AddForce(force);
    }

    /// <summary>A sphere of radius around the object's position.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        /// <summary>Nearest non-trigger collider along the ray; one that holds the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            direction.Normalize();
            // Trigger colliders are skipped here. Unity's Physics.Raycast hits triggers as well
            // under its default settings.
            foreach (var c in Engine.Colliders().Where(c => !c.isTrigger))
            {
                var offset = origin - c.transform.position;
                float b = Vector3.Dot(offset, direction), q = offset.sqrMagnitude - c.radius * c.radius, disc = b * b - q;
                if (q <= 0 || disc < 0) continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t >= 0 && t <= maxDistance && (hitInfo.collider == null || t < hitInfo.distance))
                    hitInfo = new RaycastHit { point = origin + direction * t, distance = t, collider = c };
            }
            return hitInfo.collider != null;
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>The bone is the descendant named after it.</summary>
        public Transform GetBoneTransform(HumanBodyBones bone) => gameObject.Walk().FirstOrDefault(g => g.name == bone.ToString())?.transform;
    }

    public class SkinnedMeshRenderer : Component { public bool updateWhenOffscreen; }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        public void Play() => isPlaying = true;
        /// <summary>
        /// The delay is ignored and playback starts at once, unlike Unity, which waits delay
        /// seconds.
        /// </summary>
        public void PlayDelayed(float delay) => isPlaying = true;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault();
        /// <summary>No screen: the point relative to the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position) => position - transform.position;
    }

    public class Canvas : Behaviour { }
    public class CanvasGroup : Component { public float alpha = 1f; }

    public class RectTransform : Component
    {
        public enum Axis { Horizontal, Vertical }
        public Rect rect;
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            // Vertical is ignored in this stub; in Unity it sets the height.
            if (axis == Axis.Horizontal) rect.width = size;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }

    public class Image : Behaviour
    {
        public RectTransform rectTransform => GetComponent<RectTransform>();
    }

    public class Slider : Behaviour
    {
        float min, max = 1f, current;
        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }
        public float value { get => current; set => current = Math.Clamp(value, min, Math.Max(min, max)); }
    }
}

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

    /// <summary>Moves in a straight line at speed toward destination, stopping at stoppingDistance.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;
        public bool hasPath;
        public Vector3 velocity;
        Vector3 target;

        /// <summary>
        /// Always false in this stub. In Unity it is true while a path is still being computed.
        /// </summary>
        public bool pathPending => false;
        /// <summary>
        /// Always PathComplete in this stub, whereas Unity reports PathPartial when the destination
        /// cannot be fully reached.
        /// </summary>
        public NavMeshPathStatus pathStatus => NavMeshPathStatus.PathComplete;
        public Vector3 destination { get => hasPath ? target : transform.position; set { target = value; hasPath = true; } }
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, target) : 0f;

        void Update()
        {
            velocity = Vector3.zero;
            if (isStopped || remainingDistance <= stoppingDistance) return;
            var heading = (target - transform.position).normalized;
            velocity = heading * speed;
            transform.position += heading * Math.Min(speed * Time.deltaTime, remainingDistance - stoppingDistance + 0.01f);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Loads happen at the end of the frame; an asynchronous one takes a few frames.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.loading = new AsyncOperation { scene = sceneBuildIndex, progress = 0.9f };
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.loading = new AsyncOperation { scene = sceneBuildIndex };
    }
}
