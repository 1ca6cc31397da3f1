/*
 * Persistent audio manager reached through the static instances property. One AudioSource loops
 * background music and the other plays one-shot effects, with clips loaded from Resources under
 * Sound/bgm and Sound/effect. The mute state of each source is saved in PlayerPrefs as 1 or 0 and
 * restored in Start. Background volume fades either through the SetBgVolumeFade coroutine or
 * through DOTween tweens held in bgTweener, where each new tween first kills the previous one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Sound : MonoBehaviour
{


    /// <summary>
    /// Set in Awake, so callers can use it only after that Awake has run; a second Sound component
    /// would overwrite it.
    /// </summary>
    public static Sound instances { get; set; }


    [SerializeField]
    public AudioSource m_bgSound;
    [SerializeField]
    public AudioSource m_effectSound;


    public float BgVolume
    {
        get
        {
            return m_bgSound.volume;
        }
        set
        {
            m_bgSound.volume = value;
        }
    }

    public float EffectVolume
    {
        get
        {
            return m_effectSound.volume;
        }
        set
        {
            m_effectSound.volume = value;
        }
    }

    /// <summary>
    /// Holds the running volume tween so the next fade call can kill it before starting its own.
    /// </summary>
    public Tweener bgTweener;
    public float fadeSecond = 1f;

    public bool IsSoundOff
    {
        get
        {
            return this.m_effectSound.mute;
        }

        set
        {
            this.m_effectSound.mute = value;
            if (value)
            {
                // The saved value is read back in Start on the next run.
                PlayerPrefs.SetInt("IsSoundOff", 1);
            }
            else
            {
                PlayerPrefs.SetInt("IsSoundOff", 0);
            }
        }

    }

    public bool IsMusicOff
    {
        get
        {
            return this.m_bgSound.mute;
        }
        set
        {
            this.m_bgSound.mute = value;
            if (value)
            {
                PlayerPrefs.SetInt("IsMusicOff", 1);
            }
            else
            {
                PlayerPrefs.SetInt("IsMusicOff", 0);
            }
        }

    }



    private string ResourceDir = "Sound";



    void Awake()
    {
        instances = this;

        m_bgSound.playOnAwake = true;
        m_bgSound.loop = true;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {

        // Any stored value other than 0 counts as off, and a missing key defaults to 0, meaning
        // on.
        if (PlayerPrefs.GetInt("IsMusicOff", 0) == 0)
            IsMusicOff = false;
        else
            IsMusicOff = true;

        if (PlayerPrefs.GetInt("IsSoundOff", 0) == 0)
            IsSoundOff = false;
        else
            IsSoundOff = true;
    }



    public IEnumerator SetBgVolumeFade(float endValue)
    {
        if (!m_bgSound.isPlaying)
        {
            m_bgSound.Play();
        }
        // Splits the change into ten equal steps about 0.1 seconds apart; fading from 1 to 0
        // subtracts 0.1 per step.
        float delta = (endValue - BgVolume) * 0.1f;
        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(0.1f);
            BgVolume += delta;
        }
        // Setting the exact target afterwards keeps float rounding in the steps from leaving the
        // volume slightly off.
        BgVolume = endValue;
        // Pausing at zero keeps the clip assigned to the source.
        if (endValue == 0)
            m_bgSound.Pause();
    }

    public void PlayBg(string audioName)
    {
        string clipname;
        if (m_bgSound.clip == null)
            clipname = string.Empty;
        else
            clipname = m_bgSound.clip.name;

        // The compare is by clip name, so asking for the track already set neither reloads nor
        // restarts it; a name that fails to load leaves the current music playing.
        if (clipname != audioName)
        {
            string sourceName;
            if (string.IsNullOrEmpty(ResourceDir))
                sourceName = audioName;
            else
                sourceName = ResourceDir + "/bgm/" + audioName;

            AudioClip clip = Resources.Load<AudioClip>(sourceName);
            if (clip != null)
            {
                m_bgSound.clip = clip;
                m_bgSound.Play();
            }
        }
    }

    public void PlayBg(AudioClip clip)
    {
        // Ignores null and the clip already assigned, so the same clip is not restarted.
        if ((clip != m_bgSound.clip) && (clip != null))
        {
            m_bgSound.clip = clip;
            m_bgSound.Play();
        }
    }

    public void StopBg()
    {
        m_bgSound.Stop();
        // Clearing the clip makes the next PlayBg by name load and start its track, even if it has
        // the same name as before.
        m_bgSound.clip = null;
    }

    public void PlayEffect(string audioName, float vol = 1)
    {
        string sourceName;
        if (string.IsNullOrEmpty(ResourceDir))
            sourceName = audioName;
        else
            sourceName = ResourceDir + "/effect/" + audioName;

        AudioClip clip = Resources.Load<AudioClip>(sourceName);
        m_effectSound.PlayOneShot(clip, vol);
    }
    /// <summary>
    /// 只播放一次
    /// </summary>
    /// <param name="clip"></param>
    public void PlayEffect(AudioClip clip, float vol = 1)
    {
        m_effectSound.PlayOneShot(clip, vol);
    }


    public void PlayEffectDelay(string audioName, float delayTime, float vol = 1)
    {
        // The delay runs as a coroutine on this component, so the sound is dropped if the object
        // is destroyed or deactivated first.
        StartCoroutine(PlayEffectDelay2(audioName, delayTime, vol));
    }
    IEnumerator PlayEffectDelay2(string audioName, float delayTime, float vol = 1)
    {
        yield return new WaitForSeconds(delayTime);
        PlayEffect(audioName, vol);
    }

    public void SetBg(AudioClip clip)
    {
        if (clip != null)
        {
            // Only assigns the clip; playback starts later through Play, UnPause or playOnAwake.
            m_bgSound.clip = clip;
        }
    }

    public void SetVolumeFade(float v)
    {
        if (bgTweener != null)
            bgTweener.Kill();

        // Fades from the current volume to v over fadeSecond seconds.
        bgTweener = DOTween.To(() => m_bgSound.volume, x => m_bgSound.volume = x, v, fadeSecond);//长度（时间）  
    }


    public void StopBgmFade(float time)
    {
        if (bgTweener != null)
            bgTweener.Kill();

        // Pausing on completion keeps the track position, so a later PlayBgmFade can resume it
        // with UnPause.
        bgTweener = DOTween.To(() => m_bgSound.volume, x => m_bgSound.volume = x, 0, time).OnComplete(m_bgSound.Pause);//长度（时间）  

    }

    public void PlayBgmFade(float v, float time)
    {
        if (bgTweener != null)
            bgTweener.Kill();

        // UnPause resumes the music that StopBgmFade paused before the volume rises again.
        m_bgSound.UnPause();

        bgTweener = DOTween.To(() => m_bgSound.volume, x => m_bgSound.volume = x, v, time);//长度（时间）  
    }

}
