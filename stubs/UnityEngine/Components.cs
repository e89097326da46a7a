// Stand-in for the Unity engine: sprites, 2D colliders, audio and the navmesh. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    // Bounds sit at the transform's position, sized by its localScale.
    public class Renderer : Component
    {
        public Bounds bounds
        {
            get { return new Bounds(transform.position, transform.localScale); }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public Bounds bounds
        {
            get
            {
                CircleCollider2D circle = this as CircleCollider2D;
                Vector2 box = circle ? new Vector2(circle.radius * 2, circle.radius * 2) : ((BoxCollider2D)this).size;
                // Unlike Unity, rotation is ignored and a circle is scaled per axis rather than by
                // its larger scale.
                return new Bounds(transform.position, new Vector3(box.x * transform.localScale.x, box.y * transform.localScale.y, 0));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public float minDistance;
        public float maxDistance;
        public float volume = 1;
        public float spatialBlend;
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake;
        public bool ignoreListenerVolume;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true here; in Unity it turns false once a non-looping clip ends.
            isPlaying = true;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        // Stand-in only: the walkable boxes that the host or a test lays down.
        public static List<Bounds> walkable = new List<Bounds>();

        // Finds the nearest walkable point within maxDistance; on a miss hit keeps its default.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit();
            float best = maxDistance * maxDistance;
            bool found = false;
            // areaMask is ignored in this stub; Unity only samples areas the mask includes.
            foreach (Bounds box in walkable)
            {
                Vector3 point = new Vector3(Mathf.Clamp(sourcePosition.x, box.min.x, box.max.x), Mathf.Clamp(sourcePosition.y, box.min.y, box.max.y), Mathf.Clamp(sourcePosition.z, box.min.z, box.max.z));
                float distance = (point - sourcePosition).sqrMagnitude;
                if (distance <= best)
                {
                    best = distance;
                    hit.position = point;
                    found = true;
                }
            }
            return found;
        }
    }
}
