using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;

public class playVideo : MonoBehaviour {

    public RawImage image;
    public VideoClip clip;
    private VideoPlayer videoplayer;

    // Use this for initialization
    void Start()
    {
        // Keeps the video playing while the application is not focused.
        Application.runInBackground = true;
        StartCoroutine(play());
    }

    IEnumerator play()
    {
        // Adds a new VideoPlayer on each run. Start calls this only once.
        videoplayer = gameObject.AddComponent<VideoPlayer>();       // Add VideoPlayer Component
        videoplayer.playOnAwake = false;
        videoplayer.source = VideoSource.VideoClip;
        videoplayer.clip = clip;
        videoplayer.isLooping = true;

        videoplayer.Prepare();

        WaitForSeconds waitTime = new WaitForSeconds(1);
        // Polls once a second, so the image can stay blank for up to a second after preparation
        // completes.
        while (!videoplayer.isPrepared)
        {
            yield return waitTime;       // Perpare Video.
        }

        // The player's texture is read only after preparation has finished.
        image.texture = videoplayer.texture;        // set Image Texture to Video Texture.

        videoplayer.Play();     // play Video in RawImage.
    }

    // Update is called once per frame
    void Update()
    {
    }
}
