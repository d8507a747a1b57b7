/*
 * Plays background music through one persistent AudioSource and short sound effects through static
 * helpers, each gated by a flag in GameData. Music calls check the Music flag and load clips from
 * Resources/Audio/Music/. Sound calls check the Sound flag and load from Resources/Audio/Sound/.
 * Instance creates a GameObject named Music carrying this component on first use. Awake keeps only
 * the first instance alive across scene loads and makes sure it has a listener and a source. It
 * also seeds both flags on first run.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// m_audioSource
    /// </summary>
    private AudioSource m_audioSource;
    /// <summary>
    /// m_audioListener
    /// </summary>
    private AudioListener m_audioListener;
    /// <summary>
    /// Shared instance, stored by the Awake of the first AudioManager and returned by Instance.
    /// </summary>
    private static AudioManager mInstance = null;
    public static AudioManager Instance
    {
        get
        {
            // AddComponent runs Awake at once on the new active object, so mInstance and the audio
            // source are already set up before the getter returns.
            if (mInstance == null)
            {
                GameObject musicObject = new GameObject("Music");
                mInstance = musicObject.AddComponent<AudioManager>();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
        // Any later AudioManager destroys its own GameObject, so only the first one owns the music
        // source.
        if ((mInstance != null) && (mInstance != this))
        {
            Destroy(this.gameObject);
        }
        else
        {
            mInstance = this;
        }

        // Keeps the object, and the music it is playing, alive across scene loads.
        DontDestroyOnLoad(gameObject);
        m_audioListener = GetComponent<AudioListener>();
        if (m_audioListener == null)
        {
            m_audioListener = gameObject.AddComponent<AudioListener>();
        }
        // audio is the legacy shortcut to this object's AudioSource; one is added when absent, so
        // m_audioSource is set once Awake ends.
        m_audioSource = audio;
        if (m_audioSource == null)
        {
            m_audioSource = gameObject.AddComponent<AudioSource>();
        }
        // Turned off so that music starts only through the Play methods below.
        m_audioSource.playOnAwake = false;

        // Both flags are seeded only when no Music key exists yet, so choices already saved by the
        // player are never overwritten.
        if (!GameData.HasKey("Music"))
        {
            GameData.SetBool("Sound", true);
            GameData.SetBool("Music", true);
        }


    }

    void Start()
    {
        // Only the main and Login scenes start the looping main theme by themselves.
        if (Application.loadedLevelName.Equals("main")||Application.loadedLevelName.Equals("Login"))
        {
            PlayMusicName("Z1_Main_bgmusic_01", true);
        }
    }
    void Update()
    {

    }
    /// <summary>
    /// 声音暂停
    /// </summary>
    public void PauseAudio()
    {
        // AudioListener.pause is global, so this silences every AudioSource, not just the music
        // source.
        if (!AudioListener.pause)
        {
            AudioListener.pause = true;
        }
        m_audioSource.Pause();
    }
    /// <summary>
    /// 声音停止
    /// </summary>
    public void StopAudio()
    {
        m_audioSource.Stop();
    }
    /// <summary>
    /// 声音播放
    /// </summary>
    public void RePlay()
    {
        // Lifts the global pause first, then restarts music only when it is enabled and not
        // already playing.
        if (AudioListener.pause)
        {
            AudioListener.pause = false;
        }
        if (GameData.GetBool("Music") && !m_audioSource.isPlaying)
        {
            m_audioSource.Play();
        }
    }
    /// <summary>
    ///  声音全部停止
    /// </summary>
    public void StopBGAudio()
    {
        // The global pause is lifted so that sounds played later can be heard again.
        if (AudioListener.pause)
        {
            AudioListener.pause = false;
        }
        m_audioSource.Stop();
    }
    /// <summary>
    /// 播放背景
    /// </summary>
    /// <param name="m_clip"></param>
    public void PlayMusicAudio(AudioClip m_clip)
    {
        // With music disabled the clip is cleared instead of played; this overload leaves the
        // source's loop setting as it was.
        if (GameData.GetBool("Music"))
        {
            m_audioSource.clip = m_clip;
            m_audioSource.Play();
        }
        else
        {
            m_audioSource.clip = null;
        }
    }

    /// <summary>
    /// 播放背景
    /// </summary>
    /// <param name="m_clip"></param>
    public void PlayMusicAudio(AudioClip m_clip, bool isloop)
    {
        if (GameData.GetBool("Music"))
        {
            m_audioSource.clip = m_clip;
            m_audioSource.loop = isloop;
            m_audioSource.Play();
        }
        else
        {
            m_audioSource.clip = null;
        }
    }

    /// <summary>
    /// 播放背景名称
    /// </summary>
    /// <param name="clipName">clip名称</param>
    public void PlayMusicName(string clipName)
    {
        // Resources.Load yields null for an absent asset, and the as cast yields null for a
        // non-clip asset; either way the source gets a null clip.
        if (GameData.GetBool("Music"))
        {
            m_audioSource.clip = Resources.Load("Audio/Music/" + clipName) as AudioClip;
            m_audioSource.Play();
        }
        else
        {
            m_audioSource.clip = null;
        }
    }

    /// <summary>
    /// 播放背景名称
    /// </summary>
    /// <param name="clipName">clip名称</param>
    public void PlayMusicName(string clipName, bool isloop)
    {
        if (GameData.GetBool("Music"))
        {
            m_audioSource.clip = Resources.Load("Audio/Music/" + clipName) as AudioClip;
            m_audioSource.loop = isloop;
            m_audioSource.Play();
        }
        else
        {
            m_audioSource.clip = null;
        }
    }

    /// <summary>
    /// 是否播放背景名称
    /// </summary>
    /// <param name="clipName">clip名称</param>
    public bool IsPlayingName(string clipName)
    {
        if (GameData.GetBool("Music"))
        {
            // The name check is exact and case-sensitive, for example true after
            // PlayMusicName("Z1_Main_bgmusic_01", true) while that clip plays and music is on.
            if (m_audioSource.isPlaying && m_audioSource.clip.name.Equals(clipName))
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// 播放音效名称
    /// </summary>
    /// <param name="clipName">clip名称</param>
    public static void PlaySoundName(string clipName)
    {
        // Static, so effects play through NGUITools without touching the music instance; nothing
        // happens while the Sound flag is off.
        if (GameData.GetBool("Sound"))
        {
            NGUITools.PlaySound(Resources.Load("Audio/Sound/" + clipName) as AudioClip);
        }
    }

    public static void PlaySoundName(string clipName, float volume)
    {
        if (GameData.GetBool("Sound"))
        {
            NGUITools.PlaySound(Resources.Load("Audio/Sound/" + clipName) as AudioClip, volume);
        }
    }

    public static void PlaySoundName(string clipName, float volume, float pitch)
    {
        if (GameData.GetBool("Sound"))
        {
            NGUITools.PlaySound(Resources.Load("Audio/Sound/" + clipName) as AudioClip, volume, pitch);
        }
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    public AudioSource Play(AudioClip clip, Transform emitter, float volume, float pitch, bool loop)
    {
        // Returns null when sound is disabled; otherwise the new child object sits at the emitter
        // and follows it.
        if (GameData.GetBool("Sound"))
        {
            GameObject sound = new GameObject("Audio:" + clip.name);
            sound.transform.position = emitter.position;
            sound.transform.parent = emitter;
            AudioSource source = sound.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = volume;
            source.pitch = pitch;
            source.loop = loop;

            // One-shot sources destroy themselves after the clip's length in seconds; looping ones
            // remain until the caller or the emitter's destruction removes them.
            if (!loop)
                Destroy(sound, clip.length);
            return source;
        }
        return null;

    }

    /// <summary>
    /// 播放音效
    /// </summary>
    public AudioSource Play(string clipName, Transform emitter, float volume, float pitch, bool loop)
    {
        if (GameData.GetBool("Sound"))
        {
            GameObject sound = new GameObject("Audio:" + clipName);
            sound.transform.position = emitter.position;
            sound.transform.parent = emitter;
            AudioSource source = sound.AddComponent<AudioSource>();
            // The loaded clip is kept in a local so its length can set the self-destroy delay
            // below.
            AudioClip clip = source.clip = Resources.Load("Audio/Sound/" + clipName) as AudioClip;
            source.volume = volume;
            source.pitch = pitch;
            source.loop = loop;

            if (!loop)
                Destroy(sound, clip.length);
            return source;
        }
        return null;
    }




}
