// Stand-in for the Unity engine's built-in components: renderers and sprites, the camera, the
// animator, audio, 2D colliders and Physics2D.OverlapPoint. Nothing is drawn or heard: sounds are
// printed, and a renderer's bounds come from the size its prefab or scene gives it.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A blank placeholder: the art is not part of this project.</summary>
    public class Sprite : Object
    {
        internal Sprite(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        internal bool enabledField = true;
        [NonSerialized] internal bool wasVisible;

        public bool enabled { get => enabledField; set => enabledField = value; }
        public int sortingOrder;

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        /// <summary>The drawn size in world units at scale 1.</summary>
        public Vector2 size;

        /// <summary>Centred on the object: size times the object's scale.</summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), 0));
            }
        }
    }

    public class ParticleRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 384;

        /// <summary>The active object tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        /// <summary>The screen centre is the camera's position; the screen's height spans twice orthographicSize.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            new Vector3(transform.position.x + (position.x - Screen.width / 2f) * UnitsPerPixel,
                        transform.position.y + (position.y - Screen.height / 2f) * UnitsPerPixel,
                        transform.position.z + position.z);

        public Vector3 WorldToScreenPoint(Vector3 position) =>
            new Vector3(Screen.width / 2f + (position.x - transform.position.x) / UnitsPerPixel,
                        Screen.height / 2f + (position.y - transform.position.y) / UnitsPerPixel,
                        position.z - transform.position.z);

        internal Rect ViewRect()
        {
            float halfHeight = orthographicSize, halfWidth = orthographicSize * Screen.width / Screen.height;
            return new Rect(transform.position.x - halfWidth, transform.position.y - halfHeight, 2 * halfWidth, 2 * halfHeight);
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>The last trigger set.</summary>
        public string trigger { get; private set; }

        public void SetTrigger(string name) => trigger = name;
    }

    /// <summary>Play prints the sound; isPlaying stays true for the clip's length, one second of real time.</summary>
    public class AudioSource : Behaviour
    {
        const double clipLength = 1;
        double playingUntil = double.MinValue;

        public bool isPlaying => Engine.unscaledTime < playingUntil;

        public void Play()
        {
            Engine.Out.WriteLine("sound: " + name);
            playingUntil = Engine.unscaledTime + clipLength;
        }

        public void Pause()
        {
            if (isPlaying) Engine.Out.WriteLine("sound paused: " + name);
            playingUntil = double.MinValue;
        }
    }

    public class Collider2D : Behaviour
    {
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        internal virtual bool OverlapPoint(Vector2 point) => false;
    }

    public class PolygonCollider2D : Collider2D
    {
        /// <summary>The outline, in the object's space: moved by its position, scaled by its scale.</summary>
        public Vector2[] points = new Vector2[0];

        Vector2[] WorldPoints()
        {
            Vector3 position = transform.position, scale = transform.lossyScale;
            return points.Select(p => new Vector2(position.x + p.x * scale.x, position.y + p.y * scale.y)).ToArray();
        }

        public override Bounds bounds
        {
            get
            {
                Vector2[] world = WorldPoints();
                if (world.Length == 0) return base.bounds;
                float minX = world.Min(p => p.x), maxX = world.Max(p => p.x), minY = world.Min(p => p.y), maxY = world.Max(p => p.y);
                return new Bounds(new Vector3((minX + maxX) / 2, (minY + maxY) / 2, transform.position.z), new Vector3(maxX - minX, maxY - minY, 0));
            }
        }

        /// <summary>Even-odd rule: a ray from the point crosses the outline an odd number of times.</summary>
        internal override bool OverlapPoint(Vector2 point)
        {
            Vector2[] world = WorldPoints();
            bool inside = false;
            for (int i = 0, j = world.Length - 1; i < world.Length; j = i++)
                if ((world[i].y > point.y) != (world[j].y > point.y)
                    && point.x < (world[j].x - world[i].x) * (point.y - world[i].y) / (world[j].y - world[i].y) + world[i].x)
                    inside = !inside;
            return inside;
        }
    }

    public static class Physics2D
    {
        /// <summary>The enabled collider of an active object that holds the point; of several, the lowest z.</summary>
        public static Collider2D OverlapPoint(Vector2 point) =>
            Engine.objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<Collider2D>())
                .Where(c => c.enabled && !c.destroyed && c.OverlapPoint(point))
                .OrderBy(c => c.transform.position.z)
                .FirstOrDefault();
    }
}
