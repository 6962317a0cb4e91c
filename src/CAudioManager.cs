/*
 * Plays background music and one-shot sounds through AudioSource components on a single root
 * object placed at the main camera. Effect clips are loaded by name from the scene resource
 * manager on first use, given a volume from CLotteryConfig and cached per name. Later calls with
 * the same name reuse that source and the volume it was created with. Two switches, saved in
 * PlayerPrefs under "Music" and "Effie", gate background and effect playback; the setters write
 * them and stop what is playing.
 */
using UnityEngine;
using System.Collections.Generic;
///<summary>
///音效管理器
/// 用来管理 游戏中的 音效---> 背景音乐 攻击声音，人物配音....
///</summary>
public class CAudioManager : ISingleton<CAudioManager>
{
    private const string AUDIO_PATH = "Audio/";
    private GameObject AudioRoot_;
    /// <summary>
    /// One AudioSource per clip name, shared by every Play* method. A name first played through
    /// PlayAttackVioce keeps the attack volume when PlayVioce later plays it.
    /// </summary>
    Dictionary<string, AudioSource> AudioList = new Dictionary<string, AudioSource>();
    AudioSource BackgroundAudio_;
    private int VolumeCount;
    public bool IsOpenBackground_ = true;
    public bool IsOpenEffect_ = true;
    float Volume_=1;
    /// <summary>
    /// Creates the root and the looping background source. Both switches start from the saved
    /// PlayerPrefs values, which default to on (1) when nothing is saved.
    /// </summary>
    public CAudioManager()
    {
        AudioRoot_ = new GameObject("AudioRoot_");
        AudioRoot_.transform.position = Camera.main.transform.position;
        BackgroundAudio_ = AudioRoot_.AddComponent<AudioSource>();
        BackgroundAudio_.loop = true;
        BackgroundAudio_.playOnAwake = false;
        VolumeCount = AudioList.Count;

        IsOpenBackground_ = PlayerPrefs.GetInt("Music",1)==1;
        IsOpenEffect_ = PlayerPrefs.GetInt("Effie",1)==1;
    }
	/// <summary>
	/// Turns both switches on in memory only; the saved PlayerPrefs values are left as they were.
	/// </summary>
	public void Initdata()
	{
		IsOpenBackground_ = true;
		IsOpenEffect_ = true;
	}
    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="name">音效文件名</param>
    public void PlayAudio(string name)
    {
        if (!IsOpenEffect_) return;
        if (AudioList.ContainsKey(name))
        {
            // A sound that is still playing restarts only after it has passed 60% of its samples,
            // so rapid repeats do not cut each other off. For a 44100-sample clip, calls before
            // timeSamples reaches 26460 are ignored.
            if (AudioList[name].isPlaying)
            {
                if (AudioList[name].timeSamples >= (int)(AudioList[name].clip.samples * 0.6f))
                {
                    AudioList[name].timeSamples = 0;
                    AudioList[name].Play();
                }
            }
            else
            {
                AudioList[name].Play();
            }
        }
        else
        {
            AudioClip clip = ISingleton<Calratec.CSceneResourceDataManager>.Instance().GetAudioAssetBundleObj(name) as AudioClip;
            // A name that fails to load returns without caching anything, so each later call tries
            // to load it again.
            if (clip == null) return;
            AudioSource source = AudioRoot_.AddComponent<AudioSource>();
            source.clip = clip;
            source.playOnAwake = false;
            source.loop = false;
            // Volume is fixed when the source is created; later config changes do not reach
            // sources already cached.
            source.volume = ISingleton<CLotteryConfig>.Instance().EffectMusic();
            source.Play();
            AudioList.Add(name, source);

        }
    }
    /// <summary>
    /// 播放角色攻击
    /// </summary>
    /// <param name="name"></param>
    public void PlayAttackVioce(string name)
    {
        // Same cache and 60% restart rule as PlayAudio; only a newly created source differs,
        // taking the AttackMusic volume.
        if (!IsOpenEffect_) return;

        if (AudioList.ContainsKey(name))
        {
            if (AudioList[name].isPlaying)
            {
                if (AudioList[name].timeSamples >= (int)(AudioList[name].clip.samples * 0.6f))
                {
                    AudioList[name].timeSamples = 0;
                    AudioList[name].Play();
                }
            }
            else
            {
                AudioList[name].Play();
            }
        }
        else
        {
            AudioClip clip = ISingleton<Calratec.CSceneResourceDataManager>.Instance().GetAudioAssetBundleObj(name) as AudioClip;
            if (clip == null) return;
            AudioSource source = AudioRoot_.AddComponent<AudioSource>();
            source.clip = clip;
            source.playOnAwake = false;
            source.loop = false;
            source.volume = ISingleton<CLotteryConfig>.Instance().AttackMusic();
            source.Play();
            AudioList.Add(name, source);
        }
    }
    public void PlaySkillAttackVioce(string name)
    {
        // Same flow as PlayAudio, with SkillMusic as the volume for a new source.
        if (!IsOpenEffect_) return;
        if (AudioList.ContainsKey(name))
        {
            if (AudioList[name].isPlaying)
            {
                if (AudioList[name].timeSamples >= (int)(AudioList[name].clip.samples * 0.6f))
                {
                    AudioList[name].timeSamples = 0;
                    AudioList[name].Play();
                }
            }
            else
            {
                AudioList[name].Play();
            }

        }
        else
        {

            AudioClip clip = ISingleton<Calratec.CSceneResourceDataManager>.Instance().GetAudioAssetBundleObj(name) as AudioClip;
            if (clip == null) return;
            AudioSource source = AudioRoot_.AddComponent<AudioSource>();
            source.clip = clip;
            source.playOnAwake = false;
            source.loop = false;
            source.volume =  ISingleton<CLotteryConfig>.Instance().SkillMusic();
            source.Play();
            AudioList.Add(name, source);
        }
    }
    /// <summary>
    /// 播放人物配音
    /// </summary>
    /// <param name="name"></param>
    public void PlayVioce(string name)
    {
        // Same flow as PlayAudio, with VoiceMusic as the volume for a new source.
        if (!IsOpenEffect_) return;
        if (AudioList.ContainsKey(name))
        {
            if (AudioList[name].isPlaying)
            {
                if (AudioList[name].timeSamples >= (int)(AudioList[name].clip.samples * 0.6f))
                {
                    AudioList[name].timeSamples = 0;
                    AudioList[name].Play();
                }
            }
            else
            {
                AudioList[name].Play();
            }
        }
        else
        {
            AudioClip clip = ISingleton<Calratec.CSceneResourceDataManager>.Instance().GetAudioAssetBundleObj(name) as AudioClip;
            if (clip == null) return;
            AudioSource source = AudioRoot_.AddComponent<AudioSource>();
            source.clip = clip;
            source.playOnAwake = false;
            source.loop = false;
            source.volume =  ISingleton<CLotteryConfig>.Instance().VoiceMusic();
            source.Play();
            AudioList.Add(name, source);
        }
    }
    public void PlayDeadVioce(string name)
    {
        // Same flow as PlayAudio, with DeadMusic as the volume for a new source.
        if (!IsOpenEffect_) return;
        if (AudioList.ContainsKey(name))
        {
            if (AudioList[name].isPlaying)
            {
                if (AudioList[name].timeSamples >= (int)(AudioList[name].clip.samples * 0.6f))
                {
                    AudioList[name].timeSamples = 0;
                    AudioList[name].Play();
                }
            }
            else
            {
                AudioList[name].Play();
            }
        }
        else
        {
            AudioClip clip = ISingleton<Calratec.CSceneResourceDataManager>.Instance().GetAudioAssetBundleObj(name) as AudioClip;
            if (clip == null) return;
            AudioSource source = AudioRoot_.AddComponent<AudioSource>();
            source.clip = clip;
            source.playOnAwake = false;
            source.loop = false;
            source.volume =  ISingleton<CLotteryConfig>.Instance().DeadMusic();
            source.Play();
            AudioList.Add(name, source);
        }
    }


    /// <summary>
    /// 播放背景音效
    /// </summary>
    /// <param name="name"></param>
    public void PlayBackgroundAudio(string name)
    {
        if (!IsOpenBackground_) return;
        // The current track stops before loading, so a name that fails to load leaves the
        // background silent.
        if (BackgroundAudio_.isPlaying) BackgroundAudio_.Stop();
        AudioClip clip = ISingleton<Calratec.CSceneResourceDataManager>.Instance().GetAudioAssetBundleObj(name) as AudioClip;
        if (clip == null) return;
        BackgroundAudio_.clip = clip;
        BackgroundAudio_.playOnAwake = false;
        BackgroundAudio_.loop = true;
        // Background runs at 40% of the configured level; a config value of 0.5 gives 0.2.
        BackgroundAudio_.volume = 0.4f* ISingleton<CLotteryConfig>.Instance().BackgrondMusic();
        BackgroundAudio_.Play();
    }

    /// <summary>
    /// 背景音量开关
    /// </summary>
    /// <param name="isopen"></param>
    public void SetBackgroundOnOrOff(bool isopen)
    {
        IsOpenBackground_ = isopen;
        if (IsOpenBackground_)
        {
            // Turning music on always starts "logo_bg", whatever track was playing before it was
            // switched off.
            PlayBackgroundAudio("logo_bg");
            PlayerPrefs.SetInt("Music",1);
        }
        else
        {
            PlayerPrefs.SetInt("Music",0);
            BackgroundAudio_.Stop();
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 背景暂停
    /// </summary>
    public void SetBackgroundPause()
    {
        if (!IsOpenBackground_) return;
        // Toggles playback: a playing track is paused, anything else is started with Play. Does
        // nothing while background music is switched off.
        if (BackgroundAudio_.isPlaying)
        {
            BackgroundAudio_.Pause();
        }
        else
        {
            BackgroundAudio_.Play();
        }
    }

    /// <summary>
    /// 设置音效否关
    /// </summary>
    /// <param name="isopen"></param>
    public void SetEffectOnOrOff(bool isopen)
    {
        IsOpenEffect_ = isopen;
        if(IsOpenEffect_)
		{
            PlayerPrefs.SetInt("Effie",1);
        }
        else
		{
            PlayerPrefs.SetInt("Effie",0);
        }
        Debug.Log(PlayerPrefs.GetInt("Effie"));
        PlayerPrefs.Save();
        // Every cached effect is stopped whichever way the switch goes, and each source stays in
        // the cache for reuse.
        foreach (var item in AudioList)
        {
            item.Value.Stop();
        }
    }

    /// <summary>
    /// 设置背景音量大小
    /// </summary>
    /// <param name="volume"></param>
    public void SetVolume(float volume)
    {
        Volume_ = volume;
    }

    /// <summary>
    /// 销毁所有的audiosouce
    /// </summary>
    public void ClearAudioSource()
    {
        // Destroys each cached AudioSource component, keeping the root object, and empties the
        // cache, so the next call for any name loads its clip again.
        foreach (var item in AudioList)
        {
            UnityEngine.MonoBehaviour.Destroy(item.Value);
        }
        AudioList.Clear();
        VolumeCount = 0;
    }
}
