/*
 * Loads every clip from three Resources folders in Init and plays them. Sounds and option sounds
 * play as one-shot clips at this object's position, and only while SettingsPanel.SOUND_ENABLE is
 * set. Background music plays through a single AudioSource added here. Init must run before any
 * play call, because it creates the lists and the source. BGM volume is either 0.7 or 0, read from
 * the BGM_ENABLE PlayerPrefs key, which defaults to 1 (on).
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : SingletonMono<AudioManager>
{
    private List<AudioClip> SoundList;
    private List<AudioClip> BGMList;
    private List<AudioClip> OptionSounds;
    private AudioSource mBGMSource;

    public override void Init()
    {
        base.Init();
        SoundList = new List<AudioClip>();
        BGMList = new List<AudioClip>();
        OptionSounds = new List<AudioClip>();

        mBGMSource = this.gameObject.AddComponent<AudioSource>();

        SoundList.AddRange(Resources.LoadAll<AudioClip>("Sound"));
        BGMList.AddRange(Resources.LoadAll<AudioClip>("BackgroundMusic"));
        OptionSounds.AddRange(Resources.LoadAll<AudioClip>("OptionSound"));

        // Parenting to the main camera at zero offset makes PlayClipAtPoint sounds play at the
        // camera's position.
        this.transform.parent = Camera.main.transform;
        this.transform.localPosition = Vector3.zero;
        mBGMSource.playOnAwake = false;
        mBGMSource.loop = false;
        mBGMSource.volume = PlayerPrefs.GetInt("BGM_ENABLE", 1) == 1 ? 0.7f : 0f;
    }


    public void PlaySound(int index)
    {
        if (!SettingsPanel.SOUND_ENABLE)
        {
            return;
        }
        AudioSource.PlayClipAtPoint(SoundList[index], transform.position);
    }

    public void PlayOptionSound(int index)
    {
        if (!SettingsPanel.SOUND_ENABLE)
        {
            return;
        }
        AudioSource.PlayClipAtPoint(OptionSounds[index], transform.position);
    }

    public void PlayBGM(int index, bool loop = true)
    {
        if (BGMList == null)
        {
            return;
        }
        if (BGMList.Count == 0)
        {
            return;
        }
        // Index -1 and any index past the end are ignored quietly instead of throwing.
        if (index == -1 || index >= BGMList.Count)
        {
            return;
        }
        mBGMSource.clip = BGMList[index];
        mBGMSource.loop = loop;
        mBGMSource.Play();
    }

    public void StopBGM()
    {
        if (mBGMSource.isPlaying)
        {
            // Pause rather than Stop, so ResumeBGM can UnPause from the same point.
            mBGMSource.Pause();
        }
    }

    public void SetBgmMute(bool  value)
    {  
        mBGMSource.volume = value ? 0.7f : 0;
    }

    public void ResumeBGM()
    {
        if (!mBGMSource.isPlaying)
        {
            if (mBGMSource.clip != null)
            {
                mBGMSource.UnPause();
            }
        }
    }

}
