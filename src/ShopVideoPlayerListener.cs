/*
 * Plays a shop video on a view that toggles playback when tapped. Awake disables the object when
 * the GPU name matches the blacklist or the main camera has no AudioSource. Otherwise it routes
 * the video's audio to that source. SetURL starts preparation, and the prepareCompleted handler
 * plays as soon as the video is ready. The started event sets isPlaying, which ButtonTapped uses
 * to choose between pause and play.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Video;

public class ShopVideoPlayerListener : MonoBehaviour, ITelvelixButtonListener
{
    VideoPlayer videoPlayer;
    AudioSource audioSource;
    TelvelixView view;

    bool isPlaying = false;

    /// <summary>
    /// Each entry is matched as a whole word, ignoring case, against the lowercased graphics device
    /// name.
    /// </summary>
    string[] blacklist = {
        "intel",        // blocks every intel gpu, can be less broad by making it say "intel(r) hd graphics"
        "baytrail",     // blocks models from intel z3000 series
        "544MP",
        "SGX544MP"      // blocks assorted models from the 'allwinner' chipset
    };

    void Awake()
    {
        string graphicsDeviceName = SystemInfo.graphicsDeviceName.ToLower();

        for (var i = 0; i < blacklist.Length; i++)
        {
            // The \b word boundaries stop an entry from matching inside a longer word.
            if (Regex.IsMatch(graphicsDeviceName, @"\b" + blacklist[i] + @"\b", RegexOptions.IgnoreCase))
            {
                Debug.LogWarning("Device \"" + blacklist[i] + "\" is blacklisted, disabling video players game object.");
                gameObject.SetActive(false);
                return;
            }
        }

        audioSource = Camera.main.GetComponent<AudioSource>();

        if (audioSource.IsNull())
        {
            Debug.LogError("Camera does not have an AudioSource. Disabling video player game object.");
            gameObject.SetActive(false);
            return;
        }

        videoPlayer = GetComponent<VideoPlayer>();
        view = GetComponent<TelvelixView>();

        videoPlayer.SetTargetAudioSource(0, audioSource);
    }

    public void SetURL(string url)
    {
        videoPlayer.url = url;
        videoPlayer.Prepare();
    }

    void Start()
    {
        GetComponent<TelvelixButton>().AddListener(this);
    }

    /// <summary>
    /// Handlers are attached only while the component is enabled and removed in OnDisable, so a
    /// disabled player keeps no subscriptions.
    /// </summary>
    void OnEnable()
    {
        videoPlayer.started += OnVideoStarted;
        videoPlayer.prepareCompleted += OnPrepareCompleted;
        videoPlayer.errorReceived += OnVideoError;
    }

    void OnDisable()
    {
        videoPlayer.started -= OnVideoStarted;
        videoPlayer.prepareCompleted -= OnPrepareCompleted;
        videoPlayer.errorReceived -= OnVideoError;
    }

    void OnPrepareCompleted(VideoPlayer source)
    {
        videoPlayer.Play();
    }

    void OnVideoStarted(VideoPlayer source)
    {
        isPlaying = true;
    }

    void OnVideoError(VideoPlayer source, string message)
    {
        Debug.LogError("VideoPlayer error: " + message);
    }

    /// <summary>
    /// Pauses when playing. Otherwise it calls Play only if the player itself is not already
    /// playing, for example while isPlaying is still false before the started event arrives.
    /// </summary>
    public void ButtonTapped(TelvelixButton button)
    {
        if (isPlaying)
        {
            videoPlayer.Pause();
            isPlaying = false;
        }
        else if (!videoPlayer.isPlaying)
        {
            videoPlayer.Play();
        }
    }

    public TelvelixView GetView()
    {
        return view;
    }

}
