/*
 * Plays game audio on a set of AudioSource tracks that are picked by indexing targets with a
 * SoundType value, and caches each loaded clip in a dictionary. The first instance's Start
 * publishes it through Self, decides where clips come from and subscribes to
 * MessageLogic.event_SetSound, which later drives the on/off switches and volumes. Clips come
 * either from Resources under "sound/" or from an asset bundle that the LoadSoundRes coroutine
 * downloads. Player card and action voices go to the fixed track targets[5], and each play picks
 * at random among up to four numbered variants of the file.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 播放声音的基本类
/// </summary>
public class SoundHelper :MonoBehaviour
{
    /// <summary>
    /// 音频资源包
    /// </summary>
    private AssetBundle SoundAssetBundle = null;
    /// <summary>
    /// 加载音频模式
    /// </summary>
    private bool IsLoadSoundMode = false;

    /// <summary>
    /// Start fills this only while it is null, so the first instance to start stays the one that
    /// Self returns.
    /// </summary>
    private static SoundHelper self = null;
    public static SoundHelper Self { get { return self; } }
    /// <summary>
    /// 播放的地点
    /// </summary>
    public AudioSource[] targets;
    /// <summary>
    /// Holds the last background volume passed to SetSoundVal(true, ...), unclamped, and
    /// SetSmoothSound uses it as the ceiling for fades.
    /// </summary>
    private float currBackSoundVal = 0.5f;
    private bool backsoundenable = true;
    private bool otherSoundenable = true;
    /// <summary>
    /// 玩家需要播放的中文音效字典
    /// </summary>
    private Dictionary<string, AudioClip[]> AllPlayerSound = new Dictionary<string, AudioClip[]>();
    /// <summary>
    /// 音效文件字典
    /// </summary>
    private Dictionary<string, AudioClip> AllAudio = new Dictionary<string, AudioClip>();
    private void Start()
    {
        if (self == null)
            self = this;
        // In the Windows web player or the editor, bundle mode is forced off, so clips are always
        // read from Resources there.
        if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            IsLoadSoundMode = false;
        }
        // In bundle mode the background music waits until LoadSoundRes has the bundle. Otherwise,
        // assigning the field's own value through BackSoundEnable runs its setter, which starts
        // the "back" clip when music is enabled.
        if (IsLoadSoundMode)
        {
            StartLoadSoundRes(GameConfig.SoundResPath);
        }
        else
        {
            BackSoundEnable = backsoundenable;
        }
        // OnDestroy removes this handler with a new delegate for the same method. That works
        // because delegates compare equal by target and method.
        MessageLogic.event_SetSound += new Event_SetSound(MessageLogic_event_SetSound);
    }
    private void OnDestroy()
    {
        MessageLogic.event_SetSound -= new Event_SetSound(MessageLogic_event_SetSound);
    }
    /// <summary>
    /// Type 1 drives every non-background track and type 2 drives the background track; other types
    /// are ignored. The volume is applied even when the switch turns off. The inequality check
    /// keeps BackSoundEnable's setter from restarting the music when the switch is unchanged.
    /// </summary>
    void MessageLogic_event_SetSound(int type, bool On_Off, float value)
    {
        if (type == 1)
        {
            if (OtherSoundEnable != On_Off)
            {
                OtherSoundEnable = On_Off;
            }
            SetSoundVal(false, value);
        }
        else if (type == 2)
        {
            if (BackSoundEnable != On_Off)
            {
                BackSoundEnable = On_Off;
            }
            SetSoundVal(true, value);
        }
    }
    /// <summary>
    /// 加载声音资源
    /// </summary>
    /// <param name="path">声音路径</param>
    /// <returns></returns>
    private Object LoadResSound(string path)
    {
        // In bundle mode this returns null until the download has set SoundAssetBundle, so a sound
        // asked for before then does not play.
        if (IsLoadSoundMode)
        {
            if (SoundAssetBundle != null)
                return SoundAssetBundle.Load(path);
            else
                return null;
        }
        else
            return Resources.Load("sound/" + path);
    }
    /// <summary>
    /// 加载一组声音资源
    /// </summary>
    /// <param name="path"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    private Object[] LoadAllResSound(string path, System.Type type)
    {
        // Returns null when the bundle is not ready, and an empty array when no numbered file
        // exists; callers check for both.
        if (IsLoadSoundMode && SoundAssetBundle == null)
            return null;
        string tmpPath = string.Empty;
        Object soundObj = null;
        List<Object> soundObjs = new List<Object>();
        // Tries path_1 to path_4 and stops at the first missing one. For example, if "x_1" and
        // "x_2" exist but "x_3" does not, two clips come back and "x_4" is never tried.
        for (int i = 1; i < 5; i++)
        {
            tmpPath = path + "_" + i;
            soundObj = LoadResSound(tmpPath);
            if (soundObj != null)
                soundObjs.Add(soundObj);
            else
                break;
        }
        return soundObjs.ToArray();
    }
    /// <summary>
    /// 播放游戏提示音效
    /// </summary>
    /// <param name="name"></param>
    /// <param name="stype"></param>
    /// <param name="parent"></param>
    public void PlaySound(string name, SoundType stype, Transform parent)
    {
        // The cache key has the track name in front of the file name, so the same file played on
        // two tracks is cached twice. The load itself uses the bare name.
        string soundName = stype.ToString() + name;
        // The background track ignores the other-sound switch; only BackSoundEnable's setter stops
        // it.
        if (!otherSoundenable && stype != SoundType.backSound)
            return;
        // A failed load is not cached, so each later call tries to load it again.
        if (!AllAudio.ContainsKey(soundName))
        {
            Object tmpSoundObj = LoadResSound(name);
            if (tmpSoundObj != null)
            {
                AllAudio.Add(soundName, tmpSoundObj as AudioClip);
            }
        }
        //当前地点播放
        if (parent != null)
        {
            // Reparents the track's AudioSource to parent's origin so the sound plays from there.
            // It stays attached there until another call with a parent moves it.
            targets[(int)stype].transform.parent = parent;
            targets[(int)stype].transform.localPosition = Vector3.zero;
        }
        //播放声音
        if (AllAudio.ContainsKey(soundName) && AllAudio[soundName] != null)
        {
            targets[(int)stype].clip = AllAudio[soundName];
            targets[(int)stype].Play();
        }
    }
    /// <summary>
    /// 播放上聊聊天声音
    /// </summary>
    /// <param name="name"></param>
    /// <param name="stype"></param>
    /// <param name="parent"></param>
    public void PlayChatSound(string name, SoundType stype, Transform parent)
    {
        // Chat clips load from "2_" + name and are cached under that same key, with no track
        // prefix.
        string searchPath = "2_" + name;
        string soundName = searchPath;
        if (!otherSoundenable && stype != SoundType.backSound)
            return;
        if (!AllAudio.ContainsKey(soundName))
        {
            Object tmpSoundObj = LoadResSound(searchPath);
            if (tmpSoundObj != null)
            {
                AllAudio.Add(soundName, tmpSoundObj as AudioClip);
            }
        }
        //当前地点播放
        if (parent != null)
        {
            targets[(int)stype].transform.parent = parent;
            targets[(int)stype].transform.localPosition = Vector3.zero;
        }
        //播放声音
        if (AllAudio.ContainsKey(soundName) && AllAudio[soundName] != null)
        {
            targets[(int)stype].clip = AllAudio[soundName];
            targets[(int)stype].Play();
        }
    }
    /// <summary>
    /// 播放指定游戏提示声音
    /// </summary>
    /// <param name="name">声音名字</param>
    /// <param name="stype">指定轨道</param>
    public void PlaySound(string name, SoundType stype)
    {
        this.PlaySound(name, stype, null);
    }
    /// <summary>
    /// 播放指定音效
    /// </summary>
    /// <param name="name">声音名字</param>
    /// <param name="stype">指定轨道是背景音效轨道或者为游戏音效</param>
    /// <param name="isloop">是否循环播放</param>
    public void PlaySound(string name, SoundType stype, bool isloop)
    {
        // The loop flag stays set on that track for every later play until it is changed again.
        targets[(int)stype].loop = isloop;
        this.PlaySound(name, stype, null);
    }
    /// <summary>
    /// 停止指定轨道上的声音
    /// </summary>
    /// <param name="stype"></param>
    public void StopSound(SoundType stype)
    {
        targets[(int)stype].Stop();
    }
    /// <summary>
    /// 播放玩家出牌声音
    /// </summary>
    /// <param name="pai">牌下标:0-52</param>
    /// <param name="soundIdx">音色下标：0或1</param>
    public void playDapaiSound(byte pai, int soundIdx)
    {
        if (!otherSoundenable)
            return;
        // Card indices above 43 play nothing.
        if (pai > 43)//不是男声加密音效
            return;
        int idx = 0;//播放的音效下标
        // For soundIdx 1 and pai 7 the key is "1_1_0_7", and LoadAllResSound looks for "1_1_0_7_1"
        // up to "1_1_0_7_4".
        string searchPath = "1_" + soundIdx.ToString() + "_" + idx + "_" + pai.ToString();
        if (!AllPlayerSound.ContainsKey(searchPath))
        {
            Object[] objs = LoadAllResSound(searchPath, typeof(AudioClip));
            if (objs != null && objs.Length > 0)
            {
                AudioClip[] tmpSounds = new AudioClip[objs.Length];
                for (int i = 0; i < objs.Length; i++)
                {
                    tmpSounds[i] = objs[i] as AudioClip;
                }
                AllPlayerSound.Add(searchPath, tmpSounds);
            }
        }
        if (AllPlayerSound.ContainsKey(searchPath) && AllPlayerSound[searchPath] != null)
        {
            // Only non-empty arrays are cached, so the length is at least 1 here.
            int rndIdx = AllPlayerSound[searchPath].Length - 1;
            if (rndIdx > -1)
            {
                // Random.Range(0, 100) gives 0 to 99, and the modulo maps that onto the variants.
                // With 3 variants, index 0 gets 34 of the 100 values and indices 1 and 2 get 33
                // each.
                rndIdx = Random.Range(0, 100) % AllPlayerSound[searchPath].Length;
            }
            if (AllPlayerSound[searchPath][rndIdx] != null)
            {
                // Track 5 is the player-voice track, so targets must hold at least six sources.
                targets[5].clip = AllPlayerSound[searchPath][rndIdx];
                targets[5].Play();
            }
        }
    }
    /// <summary>
    /// 播放玩家操作声音
    /// </summary>
    /// <param name="name">对应需要文件名</param>
    /// <param name="soundIdx">音色下标：0或1</param>
    public void playOperSound(string name, int soundIdx)
    {
        if (!otherSoundenable)
            return;
        int idx = 0;
        string searchPath = "1_" + soundIdx.ToString() + "_" + idx + "_" + name;
        if (!AllPlayerSound.ContainsKey(searchPath))
        {
            Object[] objs = LoadAllResSound(searchPath, typeof(AudioClip));
            if (objs != null && objs.Length > 0)
            {
                AudioClip[] tmpSounds = new AudioClip[objs.Length];
                for (int i = 0; i < objs.Length; i++)
                {
                    tmpSounds[i] = objs[i] as AudioClip;
                }
                AllPlayerSound.Add(searchPath, tmpSounds);
            }
        }
        if (AllPlayerSound.ContainsKey(searchPath) && AllPlayerSound[searchPath] != null)
        {
            int rndIdx = AllPlayerSound[searchPath].Length - 1;
            if (rndIdx > -1)
            {
                rndIdx = Random.Range(0, 100) % AllPlayerSound[searchPath].Length;
            }
            if (AllPlayerSound[searchPath][rndIdx] != null)
            {
                targets[5].clip = AllPlayerSound[searchPath][rndIdx];
                targets[5].Play();
            }
        }
    }
    /// <summary>
    /// The target volume is capped at the last background volume. For example, asking for 0.8 while
    /// currBackSoundVal is 0.5 fades only to 0.5, whichever track is named.
    /// </summary>
    public void SetSmoothSound(SoundType st, float val, int count)
    {
        if (currBackSoundVal < val)
        {
            val = currBackSoundVal;
        }
        StartCoroutine(setSmoothsound(st, val, count));
    }

    IEnumerator setSmoothsound(SoundType st, float val, int count)
    {
        float volume = targets[(int)st].volume;
        // Splits the change into count equal per-frame steps. For example, going from 0.2 to 0.5
        // over 3 frames adds 0.1 each frame. A count of 0 makes no change, because the loop never
        // runs.
        float tmp = (val - volume) / count;
        while (count-- > 0)
        {
            targets[(int)st].volume += tmp;
            yield return 1;
        }
    }
    /// <summary>
    /// 设置音量(默认背景音乐)
    /// </summary>
    /// <param name="val"></param>
    public void SetSoundVal(float val)
    {
        // This sets the global listener volume, so it scales every track, the background included.
        AudioListener.volume = Mathf.Clamp01(val);
    }
    /// <summary>
    /// 设置指定音量
    /// </summary>
    /// <param name="isBack"></param>
    /// <param name="val"></param>
    public void SetSoundVal(bool isBack, float val)
    {
        if (isBack)
        {
            currBackSoundVal = val;
            targets[(int)SoundType.backSound].volume = Mathf.Clamp01(val);
        }
        else
        {
            // This covers every track except the background one, so the player-voice track follows
            // the effects volume.
            for (int i = 0; i < targets.Length; i++)
            {
                if (i != (int)SoundType.backSound)
                {
                    targets[i].volume = Mathf.Clamp01(val);
                }
            }
        }
    }
    /// <summary>
    /// 是否开启其他声音
    /// </summary>
    public bool OtherSoundEnable
    {
        get { return otherSoundenable; }
        set { otherSoundenable = value; }
    }
    /// <summary>
    /// 是否开启背景声音
    /// </summary>
    public bool BackSoundEnable
    {
        get
        {
            return backsoundenable;
        }
        set
        {
            // Each assignment of true restarts "back" on the background track, even if it is
            // already playing.
            backsoundenable = value;
            if (backsoundenable)
                PlaySound("back", SoundType.backSound);
            else
                targets[(int)SoundType.backSound].Stop();
        }
    }

    /// <summary>
    /// 开始加载声音资源(单机)
    /// </summary>
    /// <param name="soundURL"></param>
    private void StartLoadSoundRes(string soundURL)
    {
        StartCoroutine(LoadSoundRes(soundURL));
    }
    /// <summary>
    /// 加载声音资源(单机下使用)
    /// </summary>
    /// <param name="soundURL"></param>
    /// <returns></returns>
    IEnumerator LoadSoundRes(string soundURL)
    {
        // When the download fails, SoundAssetBundle stays null and every load in bundle mode
        // returns null. BackSoundEnable is still applied.
        WWW www = new WWW(soundURL);
        yield return www;
        if (www.error == null)
        {
            SoundAssetBundle = www.assetBundle;
        }
        BackSoundEnable = backsoundenable;
    }
}
