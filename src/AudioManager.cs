using UnityEngine;


/// <summary>
/// Holds the game's sounds, set in the main menu scene, and keeps them across scenes. The first
/// copy wins and later copies destroy themselves.
/// </summary>
public class AudioManager : MonoBehaviour {

    static AudioManager instance = null;
    public static AudioManager Instance
    {
        get
        {
            return instance;
        }
    }

    // 배경음악
    public AudioSource Snd_BG;
    // 효과음
    public AudioSource Snd_StarGet, Snd_StageClear, Snd_WallSelect, Snd_Die;
    public AudioSource Snd_InteractBtnClick, Snd_MenuBtnClick;

    void Awake()
    {
        if (instance)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start () {
        // 배경음악 재생
        Snd_BG.Play();
    }
}
