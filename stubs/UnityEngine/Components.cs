// Stand-in for UnityEngine's Renderer, SpriteRenderer, TrailRenderer and AudioSource (plain: nothing drawn, nothing heard).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        /// <summary>Drops the trail drawn so far; there is none here.</summary>
        public void Clear() { }
    }

    /// <summary>Keeps the playing state only: a clip plays until Stop or Pause.</summary>
    public class AudioSource : Behaviour
    {
        private bool m_Playing;
        private bool m_Paused;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying => m_Playing;

        public void Play() { m_Playing = true; m_Paused = false; }
        public void Stop() { m_Playing = m_Paused = false; }
        public void Pause() { m_Paused = m_Playing; m_Playing = false; }
        public void UnPause() { m_Playing = m_Paused; m_Paused = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
    }
}
