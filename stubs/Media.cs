// Stand-in for Unity's AudioSource, AudioListener, GUIText, Animator and SpriteRenderer. There is no
// sound device and no renderer: they keep what the scripts set, and the host prints it.
namespace UnityEngine
{
    public class AudioSource : Component
    {
        public float volume = 1;

        public void Play() { }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class GUIText : Component
    {
        public string text = "";
    }

    public class Animator : Component
    {
        /// <summary>
        /// The state name is dropped; Unity's Animator would switch to that state.
        /// </summary>
        public void Play(string stateName) { }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1);
        public bool enabled = true;
    }
}
