// Stand-in for the Unity engine (not Unity itself): assets. Art and sound are blank
// placeholders named after their path; nothing is drawn or played.
namespace UnityEngine
{
    public abstract class Asset : Object
    {
        internal virtual Asset Copy() { return (Asset)MemberwiseClone(); }
    }

    public class Sprite : Asset
    {
        public Texture2D texture;
        public Rect rect = new Rect(0, 0, 1, 1);
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name };
        }
    }

    public class Texture : Asset
    {
        public int width = 1, height = 1;
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Asset
    {
        public Color color = Color.white;
    }

    public class Font : Asset { }

    public class TextAsset : Asset
    {
        public string text = "";
    }

    public class AudioClip : Asset
    {
        public float length;
        public int samples;
        public int frequency = 44100;
        public int channels = 2;
        public AudioDataLoadState loadState = AudioDataLoadState.Loaded;
    }

    public enum AudioDataLoadState { Unloaded, Loading, Loaded, Failed }
}
