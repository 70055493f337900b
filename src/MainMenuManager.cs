/*
 * Runs the main menu: on load it applies the saved sound mute flags and unlocks chapter buttons
 * from StageClearManager's static clear flags. It then starts two coroutines. One fades in the
 * titles, and partway through it starts a single fade-in of every menu image, text and button. The
 * other keeps spawning star effects from a pool. The public methods serve as button handlers for
 * loading a chapter scene, toggling sound, opening achievements, and editing saved progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MainMenuManager : MonoBehaviour {

    [Space(10f)]
    public EZObjectPool starEffectPool;

    [Space(10f)]
    public Image[] mainMenuImagesList;
    public Image[] chapter2Images;
    public Image[] chapter3Images;
    public Image[] chapter4Images;
    public Text titleText, titleText2;
    public Text chapter1Text, chapter2Text, chapter3Text, chapter4Text;
    public Button chapter2Btn, chapter3Btn, chapter4Btn;
    public Image SoundEffectBtn, BGSoundBtn;
    public Image SoundEffectXBtn, BGSoundXBtn;
    public Image AchievementBtn;

    [Space(10f)]
    public GameObject starEffectObj;
    public Transform starEffectTf;


    /// <summary>
    /// Working colours for the four image groups. Start seeds them, and MenuButtonsFadeRoutine
    /// raises their alpha before ImageColor copies them onto the images. Color is a struct, so the
    /// images change only when these are written back.
    /// </summary>
    Color mainMenuImagesColor, chapter2Color, chapter3Color, chapter4Color;

    /// <summary>
    /// Set by the first MenuButtonsFadeRoutine call so that the repeated starts from
    /// MainMenuRoutine run the fade only once.
    /// </summary>
    bool isAlreadyStart = false;

    /// <summary>
    /// Saved mute flags where 1 means muted and anything else, including the default 0, means
    /// unmuted. Awake reads them so that Start, which runs later, can apply them.
    /// </summary>
    public static int SoundEffect;
    public static int BGSound;



    void Awake()
    {
        SoundEffect = PlayerPrefs.GetInt("SoundEffect", 0);
        BGSound = PlayerPrefs.GetInt("BGSound", 0);
    }

    void Start () {
        // Each loop keeps only the last element's colour. An empty array leaves the colour at
        // default(Color), with every channel at 0.
        foreach (var image in mainMenuImagesList)
        {
            mainMenuImagesColor = image.color;
        }
        foreach (var image in chapter2Images)
        {
            chapter2Color = image.color;
        }
        foreach (var image in chapter3Images)
        {
            chapter3Color = image.color;
        }
        foreach (var image in chapter4Images)
        {
            chapter4Color = image.color;
        }
        StartCoroutine(MainMenuRoutine());
        StartCoroutine(StarEffectRoutine());
        // Each chapter button is made interactable only when the matching flag loaded by
        // StageClearManager is exactly 1. Otherwise it keeps the state set in the scene.
        if (StageClearManager.S12C == 1)
            chapter2Btn.interactable = true;
        if (StageClearManager.S24C == 1)
            chapter3Btn.interactable = true;
        if (StageClearManager.S36C == 1)
            chapter4Btn.interactable = true;
        // Passing true mutes, and the call also writes the same value back to PlayerPrefs. The X
        // overlay is shown only while muted.
        if (SoundEffect == 1)
        {
            SoundEffectBtnControl(true);
            SoundEffectXBtn.gameObject.SetActive(true);
        }
        else
        {
            SoundEffectBtnControl(false);
            SoundEffectXBtn.gameObject.SetActive(false);
        }
        if (BGSound == 1)
        {
            BGSoundBtnControl(true);
            BGSoundXBtn.gameObject.SetActive(true);
        }
        else
        {
            BGSoundBtnControl(false);
            BGSoundXBtn.gameObject.SetActive(false);
        }
    }

    IEnumerator MainMenuRoutine()
    {
        // After the delay, title alpha rises by 0.025 per frame for about 40 frames, a total of
        // about +1. A title starting at alpha 0 therefore ends close to fully opaque.
        yield return new WaitForSeconds(0.07f);
        Color titleTextColor = titleText.color;
        Color titleText2Color = titleText2.color;
        float t = 1;
        while (t > 0)
        {
            // True on each of the last 16 frames; the isAlreadyStart guard in
            // MenuButtonsFadeRoutine makes only the first of those calls do anything.
            if (t <= 0.4f)
                StartCoroutine(MenuButtonsFadeRoutine());
            // Starting from t = 1, t reaches about 0.4 after 24 steps. The button fade therefore
            // begins around frame 25 and overlaps the end of the title fade.
            t -= 0.025f;
            titleTextColor.a += 0.025f;
            titleText.color = titleTextColor;
            titleText2Color.a += 0.025f;
            titleText2.color = titleText2Color;
            yield return null;
        }
    }
    /// <summary>
    /// Fades in every menu control over about 40 frames by adding 0.025 alpha per frame to a cached
    /// copy of each colour and assigning it back.
    /// </summary>
    IEnumerator MenuButtonsFadeRoutine()
    {
        if (isAlreadyStart)
            yield break;
        isAlreadyStart = true;

        Color chapter1TextColor = chapter1Text.color;
        Color chapter2TextColor = chapter2Text.color;
        Color chapter3TextColor = chapter3Text.color;
        Color chapter4TextColor = chapter4Text.color;
        Color SEBColor = SoundEffectBtn.color;
        Color BGSColor = BGSoundBtn.color;
        Color SEBXColor = SoundEffectXBtn.color;
        Color BGSXColor = BGSoundXBtn.color;
        Color ABColor = AchievementBtn.color;

        float t = 0;
        while (t < 1)
        {
            t += 0.025f;
            mainMenuImagesColor.a += 0.025f;
            chapter2Color.a += 0.025f;
            chapter3Color.a += 0.025f;
            chapter4Color.a += 0.025f;
            // Image groups go through ImageColor, which skips any chapter group whose flag is 1.
            // This fade therefore leaves an unlocked chapter's images at their own colours.
            ImageColor();

            chapter1TextColor.a += 0.025f;
            chapter1Text.color = chapter1TextColor;
            chapter2TextColor.a += 0.025f;
            chapter2Text.color = chapter2TextColor;
            chapter3TextColor.a += 0.025f;
            chapter3Text.color = chapter3TextColor;
            chapter4TextColor.a += 0.025f;
            chapter4Text.color = chapter4TextColor;
            SEBColor.a += 0.025f;
            SoundEffectBtn.color = SEBColor;
            BGSColor.a += 0.025f;
            BGSoundBtn.color = BGSColor;
            SEBXColor.a += 0.025f;
            SoundEffectXBtn.color = SEBXColor;
            BGSXColor.a += 0.025f;
            BGSoundXBtn.color = BGSXColor;
            ABColor.a += 0.025f;
            AchievementBtn.color = ABColor;
            yield return null;
        }
    }

    /// <summary>
    /// After a 0.5 s start delay, requests one pooled object at starEffectTf every 0.3 s for as
    /// long as this coroutine runs. The returned value is not used here.
    /// </summary>
    IEnumerator StarEffectRoutine()
    {
        yield return new WaitForSeconds(0.5f);

        while (true)
        {
            starEffectPool.TryGetNextObject(starEffectTf.position, Quaternion.identity);
            yield return new WaitForSeconds(0.3f);
        }
    }

    /// <summary>
    /// Copies each working colour onto every image of its group. Chapter 2, 3 and 4 groups are
    /// updated only while their flag (S12C, S24C, S36C) is not 1.
    /// </summary>
    void ImageColor()
    {
        foreach (var image in mainMenuImagesList)
        {
            image.color = mainMenuImagesColor;
        }
        if (StageClearManager.S12C != 1)
        {
            foreach (var image in chapter2Images)
            {
                image.color = chapter2Color;
            }
        }
        if (StageClearManager.S24C != 1)
        {
            foreach (var image in chapter3Images)
            {
                image.color = chapter3Color;
            }
        }
        if (StageClearManager.S36C != 1)
        {
            foreach (var image in chapter4Images)
            {
                image.color = chapter4Color;
            }
        }
    }

    /// <summary>
    /// chapterName comes from the button's event setup and must name a scene in the build. The
    /// click sound is started just before the scene change.
    /// </summary>
    public void Chapter_Btn(string chapterName)
    {
        AudioManager.Instance.Snd_MenuBtnClick.Play();
        SceneManager.LoadScene(chapterName);
    }

    //사운드 이펙트 On/Off버튼
    public void SoundEffectBtnControl(bool mute)
    {
        // true mutes the six effect sources and stores 1 under "SoundEffect", and false unmutes
        // them and stores 0. The static SoundEffect field and the X overlay are not changed here.
        AudioManager.Instance.Snd_StarGet.mute = mute;
        AudioManager.Instance.Snd_StageClear.mute = mute;
        AudioManager.Instance.Snd_WallSelect.mute = mute;
        AudioManager.Instance.Snd_Die.mute = mute;
        AudioManager.Instance.Snd_InteractBtnClick.mute = mute;
        AudioManager.Instance.Snd_MenuBtnClick.mute = mute;

        if (mute)
            PlayerPrefs.SetInt("SoundEffect", 1);
        else
            PlayerPrefs.SetInt("SoundEffect", 0);
    }
    //배경음악 On/Off버튼
    public void BGSoundBtnControl(bool mute)
    {
        // Follows the same pattern for the single background source, stored under "BGSound".
        AudioManager.Instance.Snd_BG.mute = mute;

        if (mute)
            PlayerPrefs.SetInt("BGSound", 1);
        else
            PlayerPrefs.SetInt("BGSound", 0);
    }
    //구글 업적버튼
    public void AchievementBtnControl()
    {
        // Delegates to the GooglePlay singleton's achievement screen.
        GooglePlay.instance.ShowAchievementUI();
    }

    public void TestDeletAllKeys()
    {
        // Clears every PlayerPrefs key, including the sound settings and all stage flags.
        PlayerPrefs.DeleteAll();
    }
    public void TestAllClear()
    {
        // Sets S1C through S48C to 1 and saves. StageClearManager reads these keys only in its
        // first Awake, so its static flags and the chapter buttons show the change only once those
        // keys are loaded again.
        PlayerPrefs.SetInt("S1C", 1);
        PlayerPrefs.SetInt("S2C", 1);
        PlayerPrefs.SetInt("S3C", 1);
        PlayerPrefs.SetInt("S4C", 1);
        PlayerPrefs.SetInt("S5C", 1);
        PlayerPrefs.SetInt("S6C", 1);
        PlayerPrefs.SetInt("S7C", 1);
        PlayerPrefs.SetInt("S8C", 1);
        PlayerPrefs.SetInt("S9C", 1);
        PlayerPrefs.SetInt("S10C", 1);
        PlayerPrefs.SetInt("S11C", 1);
        PlayerPrefs.SetInt("S12C", 1);
        PlayerPrefs.SetInt("S13C", 1);
        PlayerPrefs.SetInt("S14C", 1);
        PlayerPrefs.SetInt("S15C", 1);
        PlayerPrefs.SetInt("S16C", 1);
        PlayerPrefs.SetInt("S17C", 1);
        PlayerPrefs.SetInt("S18C", 1);
        PlayerPrefs.SetInt("S19C", 1);
        PlayerPrefs.SetInt("S20C", 1);
        PlayerPrefs.SetInt("S21C", 1);
        PlayerPrefs.SetInt("S22C", 1);
        PlayerPrefs.SetInt("S23C", 1);
        PlayerPrefs.SetInt("S24C", 1);
        PlayerPrefs.SetInt("S25C", 1);
        PlayerPrefs.SetInt("S26C", 1);
        PlayerPrefs.SetInt("S27C", 1);
        PlayerPrefs.SetInt("S28C", 1);
        PlayerPrefs.SetInt("S29C", 1);
        PlayerPrefs.SetInt("S30C", 1);
        PlayerPrefs.SetInt("S31C", 1);
        PlayerPrefs.SetInt("S32C", 1);
        PlayerPrefs.SetInt("S33C", 1);
        PlayerPrefs.SetInt("S34C", 1);
        PlayerPrefs.SetInt("S35C", 1);
        PlayerPrefs.SetInt("S36C", 1);
        PlayerPrefs.SetInt("S37C", 1);
        PlayerPrefs.SetInt("S38C", 1);
        PlayerPrefs.SetInt("S39C", 1);
        PlayerPrefs.SetInt("S40C", 1);
        PlayerPrefs.SetInt("S41C", 1);
        PlayerPrefs.SetInt("S42C", 1);
        PlayerPrefs.SetInt("S43C", 1);
        PlayerPrefs.SetInt("S44C", 1);
        PlayerPrefs.SetInt("S45C", 1);
        PlayerPrefs.SetInt("S46C", 1);
        PlayerPrefs.SetInt("S47C", 1);
        PlayerPrefs.SetInt("S48C", 1);
        PlayerPrefs.Save();
    }
}
