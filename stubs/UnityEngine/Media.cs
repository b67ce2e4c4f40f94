// A plain stand-in for the Unity engine: sound, animation, sprites, texts, particles, the camera and UI text.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        // What was played, so that it can be seen.
        public List<AudioClip> played = new List<AudioClip>();

        /// <summary>
        /// Plays nothing and ignores volumeScale, only recording the clip; Unity plays the clip at
        /// that volume.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add(clip);

        internal override Component copy()
        {
            AudioSource copy = (AudioSource)base.copy();
            copy.played = new List<AudioClip>();
            return copy;
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class TextMesh : Component
    {
        public string text;
        public float characterSize = 1;
        public Color color = new Color(1, 1, 1);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    // An orthographic camera.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// Unity gives the first enabled camera tagged MainCamera; this stub takes the first active
        /// camera, whatever its tag.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();

        public Vector3 ViewportToWorldPoint(Vector3 position) => transform.position + new Vector3(
            (position.x - 0.5f) * 2 * orthographicSize * Screen.width / Screen.height,
            (position.y - 0.5f) * 2 * orthographicSize, position.z);

        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
