using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Sign-in and achievement bridge that persists across scenes. The first copy wins and later copies
/// destroy themselves.
/// </summary>
public class GooglePlay : MonoBehaviour
{
    public static GooglePlay instance;

    private void Awake()
    {
        if(instance)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;

        // Kept alive across scene loads so Play Games is initialized and signed in only once per
        // session.
        DontDestroyOnLoad(gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Google play service를 사용하기 위해 초기화
        PlayGamesPlatform.InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
        // google play game services의 디버깅을 사용할지 여부
        PlayGamesPlatform.DebugLogEnabled = true;
        // google play game services API 활성화
        PlayGamesPlatform.Activate();
        // 로그인 진행
        SignIn();
    }

    // 로그인 진행
    public void SignIn()
    {
        // The result is only logged. Sign-in is attempted again when achievements are opened.
        Social.localUser.Authenticate(
            (bool success) =>
            {
                if(success)
                {
                    Debug.Log("Succes login");
                }
                else
                {
                    Debug.Log("Fail login");
                }
            }
        );
    }

    // 챕터 1 모든 스테이지 클리어 업적
    public void Chapter1UnlockAchievement()
    {
        // Progress of 100 unlocks the achievement in one call. Passing null means the result is
        // not observed.
        PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_CHAPTER1_ID", 100f, null);
    }

    // 챕터 2 모든 스테이지 클리어 업적
    public void Chapter2UnlockAchievement()
    {
        PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_CHAPTER2_ID", 100f, null);
    }

    // 챕터 3 모든 스테이지 클리어 업적
    public void Chapter3UnlockAchievement()
    {
        PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_CHAPTER3_ID", 100f, null);
    }

    // 챕터 4 모든 스테이지 클리어 업적
    public void Chapter4UnlockAchievement()
    {
        PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_CHAPTER4_ID", 100f, null);
    }

    // 업적 보기
    public void ShowAchievementUI()
    {
        // When the player is not signed in, authentication is tried first and the list is shown on
        // success.
        if(!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate(
            (bool success) =>
            {
                if(success)
                {
                    Social.ShowAchievementsUI();
                    Debug.Log("Succes Show");
                }
                else
                {
                    Debug.Log("Fail Show");
                }
            }
        );
        }
        else
        {
            Social.ShowAchievementsUI();
        }
    }
}
