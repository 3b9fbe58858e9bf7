// Stand-in for Unity's video player (namespace UnityEngine.Video): not Unity's code, and it renders nothing.
// Prepare of a clip is done after prepareTime seconds (none unless the host sets it); the texture, there once it is
// prepared, is blank; Play marks it playing.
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
        public static float prepareTime;
        float preparedAt = float.MaxValue;
        readonly Texture frame = new Texture();
        public bool isPlaying { get; private set; }

        public bool isPrepared
        {
            get { return clip != null && Time.time >= preparedAt; }
        }

        public Texture texture
        {
            get { return isPrepared ? frame : null; }
        }

        public void Prepare()
        {
            preparedAt = Time.time + prepareTime;
        }

        public void Play()
        {
            // Unlike Unity, Play does not prepare; texture needs Prepare first.
            isPlaying = true;
        }
    }
}
