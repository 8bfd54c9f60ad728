// Stand-in for the Unity engine (not Unity itself): assets. Art, sound and text are blank
// placeholders named after their path; nothing is drawn or played.
namespace UnityEngine
{
    public abstract class Asset : Object
    {
        internal virtual Asset Copy() { return (Asset)MemberwiseClone(); }
    }

    public class Sprite : Asset { }

    public class AudioClip : Asset { }

    public class TextAsset : Asset
    {
        public string text = "";
    }
}
