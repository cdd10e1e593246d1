// Stand-in for the Unity engine: placeholder art and sound that carry a name, GUI textures with
// their hit test, and immediate-mode GUI calls recorded for the host to show.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        /// <summary>host: blank placeholder art.</summary>
        public Texture(string name) => this.name = name;
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material[] materials = { new Material() };

        public Material material => materials[0];
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color;
        public Rect pixelInset;

        // The pixel inset moved by the position in screen fractions; bottom-left origin.
        public bool HitTest(Vector3 screenPosition) => gameObject.activeInHierarchy
            && pixelInset.Holds(screenPosition.x - transform.position.x * Screen.width, screenPosition.y - transform.position.y * Screen.height);
    }

    public class GUIText : Behaviour
    {
        public string text;
    }

    public class GUISkin : Object
    {
    }

    public static class GUI
    {
        /// <summary>host: what OnGUI drew in the last frame.</summary>
        public static readonly List<string> drawn = new List<string>();

        public static GUISkin skin;

        public static void Label(Rect position, string text) => drawn.Add("label " + position + " \"" + text + "\"");

        public static void Label(Rect position, Texture image) => drawn.Add("label " + position + " " + image?.name);

        // True in the frame a touch ends inside the rect; GUI rects count y from the top.
        public static bool Button(Rect position, Texture image)
        {
            drawn.Add("button " + position + " " + image?.name);
            return Input.touches.Any(t => t.phase == TouchPhase.Ended && position.Holds(t.position.x, Screen.height - t.position.y));
        }
    }

    public class AudioClip : Object
    {
        public float length;

        /// <summary>host: a blank placeholder clip.</summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() => Debug.Log("sound " + clip?.name);

        public void PlayOneShot(AudioClip clip) => Debug.Log("sound " + clip?.name);
    }

    public class ParticleEmitter : Component
    {
        /// <summary>host: the seconds simulated so far.</summary>
        public float simulated;

        public void Simulate(float deltaTime) => simulated += deltaTime;
    }
}
