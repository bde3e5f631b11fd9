// Stand-in for the Unity engine: textures, sprites, sprite renderers, camera, screen, 2D point
// hits and the cursor. No renderer: a renderer only holds what it would draw; the screen and the
// cursor print a line when set.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Holds textures, sprites and renderers as plain data, while Camera.main and Physics2D.Raycast
    /// search the engine's component list and the camera maps points through Screen's current size.
    /// </summary>
    public enum TextureFormat { RGBA32 }

    public enum SpriteMeshType { FullRect }

    public enum CursorMode { Auto }

    public class Texture2D : Object
    {
        private readonly Color[] itsPixels;

        public int width { get; }
        public int height { get; }

        /// <summary>
        /// A new texture is blank: every pixel is zero.
        /// </summary>
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            itsPixels = new Color[width * height];
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

        /// <summary>
        /// Coordinates out of range are not clamped or wrapped by wrap mode, as Unity does. Here
        /// they index the flat array, so they read a pixel of another row or throw.
        /// </summary>
        public Color GetPixel(int x, int y) => itsPixels[y * width + x];

        public void SetPixel(int x, int y, Color color) => itsPixels[y * width + x] = color;

        // There is no graphics memory to upload to.
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }
        public Vector4 border { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType) =>
            Create(texture, rect, pivot, pixelsPerUnit, extrude, meshType, new Vector4(0f, 0f, 0f, 0f));

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        {
            if (rect.x < 0 || rect.y < 0 || texture.width < rect.x + rect.width || texture.height < rect.y + rect.height)
            {
                throw new ArgumentException("Sprite rect lies outside the texture " + texture.name);
            }
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, border = border };
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public Vector2 size;
        public bool enabled = true;
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;

        /// <summary>
        /// Takes the first live Camera of any tag, enabled or not, where Unity wants an enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => (Camera)Engine.itsComponents.Find(c => c is Camera && c);

        public Vector3 ScreenToViewportPoint(Vector3 position) =>
            new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 theViewport = ScreenToViewportPoint(position);
            float theHalfWidth = orthographicSize * Screen.width / Screen.height;
            return transform.position + new Vector3(
                (theViewport.x * 2f - 1f) * theHalfWidth, (theViewport.y * 2f - 1f) * orthographicSize, position.z);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 800;
        public static int height { get; private set; } = 600;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            Console.WriteLine("screen " + width + "x" + height);
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>
        /// A point test: the first active box whose rectangle, centred on its object, holds the origin.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (Component theComponent in Engine.itsComponents)
            {
                if (theComponent is BoxCollider2D theBox && theBox && theBox.enabled && theBox.gameObject.activeInHierarchy)
                {
                    Vector3 theCentre = theBox.transform.position;
                    Rect theRect = new Rect(theCentre.x - theBox.size.x / 2, theCentre.y - theBox.size.y / 2, theBox.size.x, theBox.size.y);
                    if (theRect.Contains(origin)) return new RaycastHit2D { collider = theBox };
                }
            }
            return new RaycastHit2D();
        }
    }

    public static class Cursor
    {
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) =>
            Console.WriteLine("cursor " + (texture ? texture.name : "default"));
    }
}
