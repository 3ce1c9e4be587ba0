// Stand-in for Unity's renderer, material, texture, text asset, audio, camera and GUI: plain state
// that the scripts set and read; nothing is drawn or heard.
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
        public Texture mainTexture;
        public Vector2 textureOffset;
        public void SetTextureOffset(string propertyName, Vector2 offset) { textureOffset = offset; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared;
        public Material material { get { return shared ?? (shared = new Material()); } set { shared = value; } }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 240;

        // The first active camera tagged MainCamera, as Unity's Camera.main.
        public static Camera mainCamera
        {
            get
            {
                return Engine.AllObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
            }
        }

        public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text) { }
    }
}
