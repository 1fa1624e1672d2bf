// Stand-in engine (not Unity): assets and plain components (Sprite, Texture2D, TextAsset, AudioClip,
// Animator, AudioSource, LineRenderer, Camera). They only keep their values; nothing is drawn or heard.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Stores the values of assets and components without rendering, animating or playing sound;
    /// only state the game reads back, such as pixels, a state name or a playing flag, is kept.
    /// </summary>
    public class Texture2D : Object
    {
        private Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; }
        public int height { get; }

        /// <summary>The pixels of the block (x, y, w, h), row by row from the bottom.</summary>
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            if (pixels == null) return block;
            for (int row = 0; row < blockHeight; row++)
            {
                for (int col = 0; col < blockWidth; col++)
                {
                    block[row * blockWidth + col] = pixels[(y + row) * width + x + col];
                }
            }
            return block;
        }

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != width * height) throw new ArgumentException("SetPixels: wrong number of pixels");
            pixels = (Color[])colors.Clone();
        }

        /// <summary>
        /// Does nothing, unlike Unity, where Apply uploads the set pixels to the graphics card.
        /// </summary>
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect textureRect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, textureRect = rect, name = string.Empty };
        }

        /// <summary>A blank, clear 256x256 sprite.</summary>
        internal static Sprite Placeholder(string name)
        {
            var texture = new Texture2D(256, 256) { name = name };
            return new Sprite { texture = texture, textureRect = new Rect(0f, 0f, 256f, 256f), name = name };
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    public class AudioClip : Object
    {
        internal AudioClip(string name) { this.name = name; }
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;

        internal AnimatorStateInfo(string state) { this.state = state; }

        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        private string state = string.Empty;

        public float speed { get; set; } = 1f;

        /// <summary>Keeps the state name (no animation runs).</summary>
        public void Play(string stateName) => state = stateName;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying turns true given a clip and never back to false; in Unity it drops when a
        /// non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = clip != null;

        public void PlayOneShot(AudioClip clip) { }
    }

    public class LineRenderer : Component
    {
        private readonly Vector3[] positions = new Vector3[2];

        /// <summary>Always 2 in this stand-in.</summary>
        public int positionCount => positions.Length;

        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public Vector3 GetPosition(int index) => positions[index];

        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
    }

    public class Camera : Behaviour
    {
        private static Camera mainCamera;

        /// <summary>One camera outside the scene; screen and world coordinates are the same.</summary>
        public static Camera main
        {
            get
            {
                if (mainCamera == null)
                {
                    var go = new GameObject("Main Camera", false, false);
                    mainCamera = new Camera { owner = go };
                    go.components.Add(mainCamera);
                }
                return mainCamera;
            }
        }

        /// <summary>
        /// Returns the point unchanged, unlike Unity's camera projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }
}
