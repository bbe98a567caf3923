// Stand-in for the Unity engine's GUI elements, assets, sound, particles and web fetches. Nothing is
// drawn or heard: each keeps the state the scripts set and read.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public class GUIElement : Behaviour { }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;

        /// <summary>The viewport position of its transform times the screen size, plus pixelInset.</summary>
        public Rect GetScreenRect()
        {
            Vector3 p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
        }
    }

    public class GUIText : GUIElement
    {
        public string text = "";
        public int fontSize;
    }

    public class GUILayer : Behaviour
    {
        /// <summary>The enabled GUI texture under the point that is drawn on top (highest z), or null.</summary>
        public GUIElement HitTest(Vector3 screenPosition)
        {
            return Engine.Live().SelectMany(g => g.components.OfType<GUITexture>())
                .Where(t => t.enabled && t.GetScreenRect().Contains(screenPosition))
                .OrderByDescending(t => t.transform.position.z).FirstOrDefault();
        }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>A picture's size, read from a PNG header; other formats keep a size of 0.</summary>
        internal static Texture2D FromBytes(byte[] data)
        {
            bool png = data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
            Func<int, int> word = i => data[i] << 24 | data[i + 1] << 16 | data[i + 2] << 8 | data[i + 3];
            return png ? new Texture2D(word(16), word(20)) : new Texture2D(0, 0);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        /// <summary>Makes a "One shot audio" object at the point, playing the clip.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            GameObject shot = new GameObject("One shot audio");
            shot.transform.position = position;
            AudioSource source = shot.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
        }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    /// <summary>A Java class of the device; only made and disposed here.</summary>
    public class AndroidJavaClass : IDisposable
    {
        public AndroidJavaClass(string className) { }
        public void Dispose() { }
    }

    /// <summary>A real fetch of an http(s) or file address, done when made; a coroutine yielding it waits a frame.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly byte[] data;

        public readonly string error;
        public string text { get { return data == null ? "" : System.Text.Encoding.UTF8.GetString(data); } }
        public Texture2D texture { get { return data == null ? null : Texture2D.FromBytes(data); } }

        public WWW(string url)
        {
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile) data = File.ReadAllBytes(uri.LocalPath);
                else
                {
                    HttpResponseMessage answer = client.GetAsync(uri).GetAwaiter().GetResult();
                    if (answer.IsSuccessStatusCode) data = answer.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    else error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
                }
            }
            catch (Exception e) { error = e.Message; }
        }
    }
}
