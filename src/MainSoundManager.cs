/*
 * Plays the game's music and sound effects through two AudioSources on one object that is kept
 * across scene loads. Awake makes the first instance the shared one and destroys the object of any
 * later copy, so callers go through the static instance. Music goes through PlayBGM, which swaps
 * in a clip and loops it; effects go through PlayEffect, which layers one-shots on the second
 * source. SoundInit reads the mute flag from PlayerPrefs and applies it to both sources, so it has
 * to run again whenever that flag changes.
 */
using UnityEngine;

/*  Main Sound Manager
 *  타이틀 씬에서 만들어져 씬이 바뀌어도 유지됩니다.
 *  배경음(BGM)과 효과음(Effect)을 각각의 AudioSource로 재생합니다.
 */

public class MainSoundManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake and never cleared here; callers reach every public method through it.
    /// </summary>
    public static MainSoundManager instance;

    /// <summary>
    /// m_BGM carries the looping music and m_Effect the one-shot effects; SoundInit mutes both
    /// together.
    /// </summary>
    [Header("Audio Source")]
    public AudioSource m_BGM;
    public AudioSource m_Effect;

    [Header("BGM")]
    public AudioClip bgm_Title;
    public AudioClip bgm_MainScene;
    public AudioClip bgm_ChallangeTower;
    public AudioClip bgm_ThiefCat;

    [Header("UI")]
    public AudioClip effect_UI_Btn;

    [Header("Character")]
    public AudioClip effect_Char_Atk_Beagle;
    public AudioClip effect_Char_Atk_Daeng;
    public AudioClip effect_Char_Atk_French;
    public AudioClip effect_Char_Atk_Schnauzer;
    public AudioClip effect_Char_Dead;
    public AudioClip effect_Char_Move;
    public AudioClip effect_Char_Skill_Beagle;
    public AudioClip effect_Char_Skill_Daeng;
    public AudioClip effect_Char_Skill_French;
    public AudioClip effect_Char_Skill_Schnauzer;
    public AudioClip effect_Char_Warning;

    [Header("Monster & Stage")]
    public AudioClip effect_Monster_Dead;
    public AudioClip effect_Stage_Boss_Warning;
    public AudioClip effect_Stage_Portal;

    [Header("Item")]
    public AudioClip effect_Item_Gold_Drop;
    public AudioClip effect_Item_Gold_Get;
    public AudioClip effect_Item_Tap_Gold_Get;

    [Header("Tap Skill")]
    public AudioClip effect_Tap_Skill_Atk;
    public AudioClip effect_Tap_Skill_Heal;

    [Header("Dungeon")]
    public AudioClip effect_Dungeon_Boss_Monster_Encount;
    public AudioClip effect_Dungeon_Clear;

    private void Awake()
    {
        // The first manager to wake becomes the shared instance.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            // A later copy, e.g. one made by loading the title scene again, destroys its own
            // object so the first manager keeps playing.
            Destroy(this.gameObject);
        }

        // Keeps the surviving manager, and with it both AudioSources, across scene loads.
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Applies PlayerPrefs "Sound": 0 (or unset) plays, 1 mutes both sources.
    /// UI_Popup_Config flips the flag first, then calls this.
    /// </summary>
    public void SoundInit()
    {
        bool mute = PlayerPrefs.GetInt("Sound", 0) == 1;

        // Muting silences output without stopping playback, so the music keeps its position and
        // unmuting resumes it mid-track.
        m_BGM.mute = mute;
        m_Effect.mute = mute;
    }

    // 배경음은 반복 재생합니다.
    void PlayBGM(AudioClip clip)
    {
        // A new clip replaces the current track, and Play starts it from the beginning, even when
        // the same clip was already playing.
        m_BGM.clip = clip;
        m_BGM.loop = true;
        m_BGM.Play();
    }

    // 효과음은 한 번만 재생하며, 재생 중인 다른 효과음과 겹쳐도 됩니다.
    void PlayEffect(AudioClip clip)
    {
        // PlayOneShot leaves m_Effect.clip unchanged and stops no earlier one-shot, and the
        // source's mute still applies.
        m_Effect.PlayOneShot(clip);
    }

    #region BGM
    /// <summary>
    /// Each BGM method only picks a clip for PlayBGM, so calling one while its own track plays
    /// restarts that track.
    /// </summary>
    public void BGM_Title() { PlayBGM(bgm_Title); }
    public void BGM_MainScene() { PlayBGM(bgm_MainScene); }
    public void BGM_ChallangeTower() { PlayBGM(bgm_ChallangeTower); }
    public void BGM_ThiefCat() { PlayBGM(bgm_ThiefCat); }
    #endregion

    #region UI
    /// <summary>
    /// Parameterless public methods like these can be picked as UnityEvent targets, e.g. a button's
    /// onClick.
    /// </summary>
    public void _UI_Btn_Sound() { PlayEffect(effect_UI_Btn); }
    #endregion

    #region Character
    /// <summary>
    /// Attack and skill sounds are split per dog, one method per clip, all on the shared effect
    /// source.
    /// </summary>
    public void _Effect_Char_Atk_Beagle_Sound() { PlayEffect(effect_Char_Atk_Beagle); }
    public void _Effect_Char_Atk_Daeng_Sound() { PlayEffect(effect_Char_Atk_Daeng); }
    public void _Effect_Char_Atk_French_Sound() { PlayEffect(effect_Char_Atk_French); }
    public void _Effect_Char_Atk_Schnauzer_Sound() { PlayEffect(effect_Char_Atk_Schnauzer); }
    public void _Effect_Char_Dead_Sound() { PlayEffect(effect_Char_Dead); }
    public void _Effect_Char_Move_Sound() { PlayEffect(effect_Char_Move); }
    public void _Effect_Char_Skill_Beagle_Sound() { PlayEffect(effect_Char_Skill_Beagle); }
    public void _Effect_Char_Skill_Daeng_Sound() { PlayEffect(effect_Char_Skill_Daeng); }
    public void _Effect_Char_Skill_French_Sound() { PlayEffect(effect_Char_Skill_French); }
    public void _Effect_Char_Skill_Schnauzer_Sound() { PlayEffect(effect_Char_Skill_Schnauzer); }
    public void _Effect_Char_Warning_Sound() { PlayEffect(effect_Char_Warning); }
    #endregion

    #region Monster & Stage
    /// <summary>
    /// Monster and stage cues share the effect source with every other effect, so they can overlap.
    /// </summary>
    public void _Effect_Monster_Dead_Sound() { PlayEffect(effect_Monster_Dead); }
    public void _Effect_Stage_Boss_Warning_Sound() { PlayEffect(effect_Stage_Boss_Warning); }
    public void _Effect_Stage_Portal_Sound() { PlayEffect(effect_Stage_Portal); }
    #endregion

    #region Item
    /// <summary>
    /// Gold sounds come in three clips: dropping, picking up, and picking up by tap.
    /// </summary>
    public void _Effect_Item_Gold_Drop_Sound() { PlayEffect(effect_Item_Gold_Drop); }
    public void _Effect_Item_Gold_Get_Sound() { PlayEffect(effect_Item_Gold_Get); }
    public void _Effect_Item_Tap_Gold_Get_Sound() { PlayEffect(effect_Item_Tap_Gold_Get); }
    #endregion

    #region Tap Skill
    /// <summary>
    /// The two tap-skill cues, attack and heal, each have their own clip.
    /// </summary>
    public void _Effect_Tap_Skill_Atk_Sound() { PlayEffect(effect_Tap_Skill_Atk); }
    public void _Effect_Tap_Skill_Heal_Sound() { PlayEffect(effect_Tap_Skill_Heal); }
    #endregion

    #region Dungeon
    /// <summary>
    /// Dungeon cues play once each, like every other effect.
    /// </summary>
    public void _Effect_Dungeon_Boss_Monster_Encount_Sound() { PlayEffect(effect_Dungeon_Boss_Monster_Encount); }
    public void _Effect_Dungeon_Clear_Sound() { PlayEffect(effect_Dungeon_Clear); }
    #endregion
}
