// Stand-in for the Unity engine (not Unity): textures, sprites, renderers, audio and 2D colliders,
// only as far as the game's scripts call them. Nothing is drawn or heard: player/ prints what they hold.
using System.Linq;

namespace UnityEngine
{
    public enum TextureFormat { RGBA32 = 4 }

    public enum SpriteMeshType { FullRect, Tight }


    public class Texture2D : Object
    {
        Color32[] itsPixels;

        public Texture2D(int theWidth, int theHeight) : this(theWidth, theHeight, TextureFormat.RGBA32, false) { }

        public Texture2D(int theWidth, int theHeight, TextureFormat theFormat, bool theMipChain)
        {
            width = theWidth;
            height = theHeight;
            itsPixels = new Color32[theWidth * theHeight];
        }

        public int width { get; }
        public int height { get; }

        public Color32[] GetPixels32() => (Color32[])itsPixels.Clone();

        public void SetPixels32(Color32[] thePixels) => itsPixels = (Color32[])thePixels.Clone();

        /// <summary>
        /// Does nothing in this stub; Unity's Apply uploads the changed pixels to the graphics
        /// card.
        /// </summary>
        public void Apply() { }
    }


    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// The pivot, pixels per unit, extrude, mesh type and border are ignored here, unlike
        /// Unity, which builds the sprite from them.
        /// </summary>
        public static Sprite Create(Texture2D theTexture, Rect theRect, Vector2 thePivot, float thePixelsPerUnit,
                                    uint theExtrude, SpriteMeshType theMeshType, Vector4 theBorder = default)
            => new Sprite { texture = theTexture, rect = theRect };
    }


    public class SpriteRenderer : Component
    {
        public bool enabled { get; set; } = true;
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; }
    }


    public class AudioClip : Object
    {
        // A silent placeholder: only its name.
        public static AudioClip Create(string theName, int theLengthSamples, int theChannels, int theFrequency, bool theStream)
            => new AudioClip { name = theName };
    }


    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Host.Sounds.Add(clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            isPlaying = false;
            Host.Sounds.Add(clip.name + " stopped");
        }

        /// <summary>
        /// The volume argument is ignored in this stub; Unity scales the one-shot by it.
        /// </summary>
        public void PlayOneShot(AudioClip theClip, float theVolume) => Host.Sounds.Add(theClip.name);
    }


    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }


    public class Collider2D : Behaviour
    {
    }


    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        internal bool Contains(Vector2 thePoint)
            => System.Math.Abs(thePoint.x - transform.position.x) <= size.x / 2 && System.Math.Abs(thePoint.y - transform.position.y) <= size.y / 2;
    }


    public static class Physics2D
    {
        // The front-most (lowest z) active collider at the point.
        public static Collider2D OverlapPoint(Vector2 thePoint)
            => Object.FindObjectsOfType<BoxCollider2D>().Where(c => c.enabled && c.Contains(thePoint))
                     .OrderBy(c => c.transform.position.z).FirstOrDefault();
    }
}
