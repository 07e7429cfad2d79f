/*
 * Plays a video clip into a RawImage with its audio routed through an AudioSource, then fades it
 * out, stops it, runs a completion callback and deactivates its own GameObject, either when the
 * clip ends or when the user skips. InitMovie must run first: it hooks the end-of-clip event and
 * hides both images, and StartMovie then prepares the clip and starts playback. A PlayerPrefs flag
 * is written each time the movie closes, and the skip label and the skip tap only work once that
 * flag is 1. So a first-time viewer cannot skip.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Video;
using System;

public class ControlMovie : MonoBehaviour
{
    public RawImage             m_ImageVideo;
    public Image                m_ImageBack;
    public VideoClip            videoToPlay;
    public VideoPlayer          m_ImageVideoPlayer;
    public AudioSource          audioSource;
    public Action               m_ActionFunc;
    public Text                 m_Text;

    public void InitMovie(Action actionFunc = null)
    {
        OnOffText(false);

        m_ActionFunc = actionFunc;
        Application.runInBackground = true;
        // This subscription is the only thing that makes the clip's natural end close the movie,
        // and this class never removes it.
        m_ImageVideoPlayer.loopPointReached += LoadScene;
        m_ImageVideo.enabled = false;
        m_ImageBack.enabled = false;
    }

    public void StartMovie(Action actionFunc = null)
    {
        // This replaces the callback stored by InitMovie, so calling StartMovie with no argument
        // clears any callback given earlier.
        m_ActionFunc = actionFunc;
        // The coroutine is started by its name string, so renaming playVideo breaks this call
        // without a compile error.
        StartCoroutine("playVideo");
    }

    IEnumerator playVideo()
    {
        m_ImageVideoPlayer.playOnAwake = false;
        audioSource.playOnAwake = false;

        m_ImageVideoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;
        m_ImageVideoPlayer.EnableAudioTrack(0, true);
        m_ImageVideoPlayer.SetTargetAudioSource(0, audioSource);
        m_ImageVideoPlayer.source = VideoSource.VideoClip;
        m_ImageVideoPlayer.clip = videoToPlay;
        m_ImageVideoPlayer.waitForFirstFrame = true;
        m_ImageVideoPlayer.Prepare();
        // Readiness is polled once per second, so playback can start up to a second after
        // preparation actually finishes.
        WaitForSeconds waitTime = YieldCache.WaitForSeconds(1.0f);
        while (!m_ImageVideoPlayer.isPrepared)
        {
            Debug.Log("Preparing Video");
            yield return waitTime;
        }
        // The player's texture is only read after preparation, which is why the images are enabled
        // only at this point.
        m_ImageVideo.texture = m_ImageVideoPlayer.texture;
        m_ImageBack.enabled = true;
        m_ImageVideo.enabled = true;

        m_ImageVideoPlayer.Play();
        audioSource.Play();
        OnOffText(true);

        Debug.Log("Playing Video");
    }

	public void LoadScene(VideoPlayer source)
	{
        // The natural end uses a 0.2 second fade, and the skip button uses 0.5 seconds.
        StartCoroutine("IESkipNextScene", 0.2f);
    }

    public void OnClickSkip()
    {
        // Both images are enabled only once preparation is done, so taps made while the clip is
        // still loading are ignored.
        if( m_ImageVideo.IsActive() && m_ImageBack.IsActive() )
        {
            int isViewTitle = 0;
            if (PlayerPrefs.HasKey(Define.IS_VIEW_OPENNING_KEY))
                isViewTitle = PlayerPrefs.GetInt(Define.IS_VIEW_OPENNING_KEY);
            if(isViewTitle == 1) 
                StartCoroutine("IESkipNextScene", 0.5f);
        }
    }

    public void OnDisable()
    {
        // When IESkipNextScene deactivates the object, the player is already null, so this block
        // does not run the callback a second time.
        if (null != m_ImageVideoPlayer)
        {
            m_ImageVideoPlayer.Stop();
            m_ImageVideoPlayer = null;

            audioSource = null;

            if (m_ActionFunc != null)
                m_ActionFunc();
        }
        PlayerPrefs.SetInt(Define.IS_VIEW_OPENNING_KEY, 1);
    }

    public IEnumerator IESkipNextScene(float during)
    {        
        OnOffText(false);
        m_ImageVideo.CrossFadeAlpha(0, during, false);

        while (true)
        {
            // The loop stops at 0.2 alpha rather than 0. If the fade starts from full alpha, that
            // point comes after about 80% of the duration, for example 0.4 of 0.5 seconds.
            if (0.2f >= m_ImageVideo.canvasRenderer.GetAlpha())
                break;
            yield return null;
        }

        if(null != m_ImageVideoPlayer)
        {
            m_ImageVideoPlayer.Stop();            
        }

        m_ImageVideoPlayer = null;

        audioSource = null;

        // The back image is hidden only when a callback exists. The callback is cleared after it
        // runs so that it cannot fire again.
        if (m_ActionFunc != null)
        {
            m_ImageBack.enabled = false;
            m_ActionFunc();
            m_ActionFunc = null;

        }

        PlayerPrefs.SetInt(Define.IS_VIEW_OPENNING_KEY, 1);
        // Deactivating the object triggers OnDisable. Because the player is null by then, that
        // call only rewrites the flag.
        this.gameObject.SetActive(false);
    }

    private void OnOffText(bool b)
    {
        if (b)
        {
            int isViewTitle = 0;
            if (PlayerPrefs.HasKey(Define.IS_VIEW_OPENNING_KEY))
                isViewTitle = PlayerPrefs.GetInt(Define.IS_VIEW_OPENNING_KEY);
            if (isViewTitle == 1)
            {
                m_Text.text = "SKIP";
                m_Text.gameObject.SetActive(true);
            }
        }
        else
        {
            m_Text.gameObject.SetActive(false);
        }
    }

    IEnumerator IETextTween()
    {
        // The label cycles as "SKIP" for 0.4 seconds, then through "", "S", "SK" and "SKI" at 0.2
        // seconds each, so one full cycle takes 1.2 seconds.
        string[] strs = new string[] { "SKIP", "", "S", "SK", "SKI" };
        int index = 0;
        WaitForSeconds ws1 = YieldCache.WaitForSeconds(0.4f);
        WaitForSeconds ws2 = YieldCache.WaitForSeconds(0.2f);
        if (null != m_Text)
            while (true)
            {
                m_Text.text = strs[index];

                if(index == 0)
                    yield return ws1;
                else
                    yield return ws2;

                // The index wraps from 4 to 0: it is incremented to 5, which is at least the
                // length of 5, so it resets.
                index = ++index >= strs.Length ? 0 : index;
            }
    }
}
