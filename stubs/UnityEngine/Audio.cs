// Stand-in for Unity's AudioSource (no sound; isPlaying is true from Play until Stop or Pause).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
    }
}
