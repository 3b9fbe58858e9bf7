// Stand-in for Unity's video player (namespace UnityEngine.Video): not Unity's code, and it renders nothing.
// Prepare is done at once when there is a clip; the texture is blank; Play marks it playing.
namespace UnityEngine.Video
{
    public enum VideoSource
    {
        VideoClip,
        Url
    }

    public class VideoClip : Object
    {
    }

    public class VideoPlayer : Component
    {
        public bool playOnAwake = true;
        public bool isLooping;
        public VideoSource source;
        public VideoClip clip;
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        public Texture texture { get; private set; }

        public void Prepare()
        {
            isPrepared = clip != null;
            texture = isPrepared ? new Texture() : null;
        }

        public void Play()
        {
            isPlaying = true;
        }
    }
}
