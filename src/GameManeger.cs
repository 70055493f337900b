/*
 * Runs one stage scene: a single shared instance polls flags in Update, plays the stage-clear
 * sequence and records progress. When isStarGet is set, GetTheStarRoutine waits half a second and,
 * if no active Star-tagged object remains, sets isStageClear. The next Update plays the clear
 * sound, starts the panel fade and text slide coroutines, and calls ClearStage. ClearStage stores
 * the clear under the scene's name in StageClearManager and PlayerPrefs. The button handlers start
 * the stage, restore the stars, or load another scene after asking AdManager to load an
 * interstitial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManeger : MonoBehaviour
{
    // 메인 카메라
    public Camera mainCamera;
    // 스테이지 클리어 시 나타날 패널
    public GameObject stageClearPanel;
    // 다시하기 시 다시 활성화될 별 오브젝트들
    public GameObject[] Stars;
    // 스테이지 시작 시 나타날 힌트 화살표들
    public GameObject[] HintArrows;
    // 스테이지 클리어 시 나타날 텍스트
    public Text stageClearText;
    // 스테이지 시작 버튼
    public Button replayBtn;
    // 스테이지가 시작됐는지 안됐는지 판별하는 부울값
    [HideInInspector]
    public bool isStageStart;
    // 스테이지가 클리어 되었될 때 쓰일 부울값
    [HideInInspector]
    public bool isStageClear;
    // 별 먹은 것을 판별하기 위한 부울값
    [HideInInspector]
    public bool isStarGet;

    /// <summary>
    /// True only while one GetTheStarRoutine is inside its half-second wait, so pickups in that
    /// window do not start overlapping checks.
    /// </summary>
    private bool alreadyStarGet;

    /// <summary>
    /// The first manager to run Awake claims this slot, and the rest of the game reaches it through
    /// Instance.
    /// </summary>
    private static GameManeger instance;
    public static GameManeger Instance { get { return instance; } }

    private void Awake()
    {
        // Unity treats a destroyed object as false here. After a scene load destroys the old
        // manager, the new scene's manager claims the slot instead of destroying itself.
        if (instance)
        {
            // A second manager in the same scene removes its own GameObject; the return keeps it
            // from overwriting instance.
            Destroy(gameObject);
            return;
        }
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        // isStageClear가 참이 되면 각종 함수에 대입된다.
        // 스테이지 클리어 연출, 클리어한 스테이지 정보를 저장.
        if(isStageClear)
        {
            // The flag is cleared before anything starts, so the clear sequence runs once per set
            // instead of restarting its coroutines every frame.
            isStageClear = false;
            AudioManager.Instance.Snd_StageClear.Play();
            // 스테이지 클리어 패널 활성화
            StartCoroutine(StageClearRoutine());
            // 스테이지 클리어 글씨, 패널 애니메이션
            StartCoroutine(StageClearTextRoutine());
            // Progress is saved in the same frame the clear is detected, before either animation
            // has finished.
            ClearStage();
        }

        if(isStarGet)
        {
            // Cleared at once so each pickup starts the routine only once.
            isStarGet = false;
            StartCoroutine(GetTheStarRoutine());
        }
        
    }

    IEnumerator GetTheStarRoutine()
    {
        // Star 테그가 붙은 오브젝트가 남아 있지 않다면 더 이상 다시하기 버튼을 누를 수 없게
        if(GameObject.FindGameObjectWithTag("Star") == null)
        {
            // Replay is locked at once, also by a pickup that arrives while a check is waiting, so
            // the stars cannot be brought back before the clear.
            replayBtn.interactable = false;
        }
        // A pickup that arrives while a check is still waiting starts no second check. The check
        // that is already waiting still sees the final state.
        if(alreadyStarGet)
        {
            // An early exit also skips the reset below, which stays with the check that is already
            // waiting.
            yield break;
        }
        // 별 획득에 관한 코루틴 함수가 중복되지 않게 하기 위해 부이값을 쓴다.
        alreadyStarGet = true;
        // FindGameObjectWithTag returns only active objects. Stars hidden with SetActive(false)
        // therefore count as collected, and ReplayBtn reactivating them makes them count again.
        yield return new WaitForSeconds(0.5f);
        // Star 테그가 붙은 오브젝트가 남아 있지 않다면 isStageClear에 true를 대입하여 StageClearRoutine()가 실행 됨
        if(GameObject.FindGameObjectWithTag("Star") == null)
        {
            // Update reads this on the next frame and runs the clear sequence.
            isStageClear = true;
        }
        // Reset after the check so a later pickup can start a fresh wait.
        alreadyStarGet = false;
    }

    IEnumerator StageClearRoutine()
    {

        // 스테이지 클리어 확인 시 패널을 켜고 배경의 투명도를 올려 줄 코루틴 함수
        stageClearPanel.gameObject.SetActive(true);
        // 스테이지 클리어 텍스트 설정
        float randomValue = Random.Range(0f, 4f);

        // The float range 0 to 4 is split into four unit bands, one phrase each; for example 2.7
        // gives "Well done!". The last branch uses >= 3 so a result of exactly 4 still gets text.
        if(randomValue < 1f)
        {
            stageClearText.text = "Awesome!";
        }
        else if(randomValue >= 1f && randomValue < 2f)
        {
            stageClearText.text = "Great!";
        }
        else if(randomValue >= 2f && randomValue < 3f)
        {
            stageClearText.text = "Well done!";
        }
        else if(randomValue >= 3f)
        {
            stageClearText.text = "Good job!";
        }

        // Color is a struct, so this is a copy; each change must be written back to the Image, as
        // the loop does.
        Color stageClearPanelColor = stageClearPanel.GetComponent<Image>().color;

        // t steps 1, 0.95, … down past zero, about 20 frames. Alpha rises 0.02 per frame, so the
        // panel gains roughly 0.4 opacity over its starting alpha.
        for(float t = 1; t > 0; t -= 0.05f)
        {
            stageClearPanelColor.a += 0.02f;
            stageClearPanel.GetComponent<Image>().color = stageClearPanelColor;
            yield return null;
        }
    }

    IEnumerator StageClearTextRoutine()
    {
        float t = 1f;
        // The step scales with the camera's orthographic size, so the slide covers the same share
        // of the screen at any zoom; for example, a size of 5 gives f = 0.2.
        float f = mainCamera.orthographicSize / 25;
        // t drops 0.02 per pass, about 50 passes, and each move is f*t, so steps shrink toward
        // zero and the text eases out. The moves add up to about 24.5*f, roughly one orthographic
        // size (about 4.9 units when the size is 5).
        while(t > 0)
        {
            t -= 0.02f;
            stageClearText.transform.position -= new Vector3(0, f * t, 0);
            // Each pass waits at least one frame, so the slide takes at least about 50 frames
            // whatever the frame rate.
            yield return new WaitForSeconds(0.01f);
        }
    }

    // 스테이지 시작
    public void StartBtn()
    {
        // Stays true until ReplayBtn clears it.
        isStageStart = true;
        AudioManager.Instance.Snd_InteractBtnClick.Play();
        // 힌트 화살표 오브젝트가 존재 할 시 비활성화
        if(GameObject.FindWithTag("HintArrow"))
        {
            // The tag check only asks whether any hint arrow is still active; if one is, every
            // object in HintArrows is hidden.
            foreach(GameObject i in HintArrows)
            {
                i.SetActive(false);
            }
        }
    }
    // 메뉴 버튼 (인게임 -> 맵 선택화면)
    public void MenuBtn(string chapterSelect)
    {
        AudioManager.Instance.Snd_InteractBtnClick.Play();
        // The banner is hidden before the stage scene is left for the selection scene named by the
        // button.
        AdManager.Instance.ShowBannerView(false);
        AdManager.Instance.InterstitalLoad();
        SceneManager.LoadScene(chapterSelect);
    }

    // 스테이지 클리어 시 나타나는 다시하기 버튼
    public void RestartStageBtn()
    {
        AudioManager.Instance.Snd_InteractBtnClick.Play();
        AdManager.Instance.InterstitalLoad();
        // Reloading the active scene by build index rebuilds the stage from its saved scene, so
        // stars, flags and this manager all start fresh.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void NextStageBtn(string nextStage)
    {
        AudioManager.Instance.Snd_InteractBtnClick.Play();
        AdManager.Instance.InterstitalLoad();
        // The scene name comes from the button's configured argument.
        SceneManager.LoadScene(nextStage);
    }

    public void ReplayBtn()
    {
        // 스테이지 시작 버튼을 누르고 다시하기 버튼을 눌렀을 때 별 생성
        foreach(GameObject i in Stars)
        {
            // Reactivated stars are found again by the Star tag search, so a clear requires
            // collecting them all anew.
            i.SetActive(true);
        }
        // 스테이지 시작 상태를 비활성화
        isStageStart = false;
        AudioManager.Instance.Snd_InteractBtnClick.Play();
    }

    // 스테이지 클리어 시 실행될 함수
    void ClearStage()
    {
        // The scene name is matched against Stage_1 to Stage_48; a match sets the stage's static
        // flag for the running game and a PlayerPrefs key of the same name for later sessions. A
        // scene with any other name writes nothing.
        if(gameObject.scene.name.Equals("Stage_1"))
        {
            StageClearManager.S1C = 1;
            PlayerPrefs.SetInt("S1C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_2"))
        {
            StageClearManager.S2C = 1;
            PlayerPrefs.SetInt("S2C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_3"))
        {
            StageClearManager.S3C = 1;
            PlayerPrefs.SetInt("S3C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_4"))
        {
            StageClearManager.S4C = 1;
            PlayerPrefs.SetInt("S4C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_5"))
        {
            StageClearManager.S5C = 1;
            PlayerPrefs.SetInt("S5C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_6"))
        {
            StageClearManager.S6C = 1;
            PlayerPrefs.SetInt("S6C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_7"))
        {
            StageClearManager.S7C = 1;
            PlayerPrefs.SetInt("S7C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_8"))
        {
            StageClearManager.S8C = 1;
            PlayerPrefs.SetInt("S8C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_9"))
        {
            StageClearManager.S9C = 1;
            PlayerPrefs.SetInt("S9C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_10"))
        {
            StageClearManager.S10C = 1;
            PlayerPrefs.SetInt("S10C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_11"))
        {
            StageClearManager.S11C = 1;
            PlayerPrefs.SetInt("S11C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_12"))
        {
            StageClearManager.S12C = 1;
            PlayerPrefs.SetInt("S12C", 1);
            // Stages 12, 24, 36 and 48 also report a chapter achievement at full progress. The
            // report is sent again on every clear of that stage, not only the first.
            GooglePlay.instance.Chapter1UnlockAchievement();
        }

        if(gameObject.scene.name.Equals("Stage_13"))
        {
            StageClearManager.S13C = 1;
            PlayerPrefs.SetInt("S13C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_14"))
        {
            StageClearManager.S14C = 1;
            PlayerPrefs.SetInt("S14C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_15"))
        {
            StageClearManager.S15C = 1;
            PlayerPrefs.SetInt("S15C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_16"))
        {
            StageClearManager.S16C = 1;
            PlayerPrefs.SetInt("S16C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_17"))
        {
            StageClearManager.S17C = 1;
            PlayerPrefs.SetInt("S17C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_18"))
        {
            StageClearManager.S18C = 1;
            PlayerPrefs.SetInt("S18C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_19"))
        {
            StageClearManager.S19C = 1;
            PlayerPrefs.SetInt("S19C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_20"))
        {
            StageClearManager.S20C = 1;
            PlayerPrefs.SetInt("S20C", 1);
        }
        
        if(gameObject.scene.name.Equals("Stage_21"))
        {
            StageClearManager.S21C = 1;
            PlayerPrefs.SetInt("S21C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_22"))
        {
            StageClearManager.S22C = 1;
            PlayerPrefs.SetInt("S22C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_23"))
        {
            StageClearManager.S23C = 1;
            PlayerPrefs.SetInt("S23C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_24"))
        {
            StageClearManager.S24C = 1;
            PlayerPrefs.SetInt("S24C", 1);
            GooglePlay.instance.Chapter2UnlockAchievement();
        }

        if(gameObject.scene.name.Equals("Stage_25"))
        {
            StageClearManager.S25C = 1;
            PlayerPrefs.SetInt("S25C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_26"))
        {
            StageClearManager.S26C = 1;
            PlayerPrefs.SetInt("S26C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_27"))
        {
            StageClearManager.S27C = 1;
            PlayerPrefs.SetInt("S27C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_28"))
        {
            StageClearManager.S28C = 1;
            PlayerPrefs.SetInt("S28C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_29"))
        {
            StageClearManager.S29C = 1;
            PlayerPrefs.SetInt("S29C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_30"))
        {
            StageClearManager.S30C = 1;
            PlayerPrefs.SetInt("S30C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_31"))
        {
            StageClearManager.S31C = 1;
            PlayerPrefs.SetInt("S31C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_32"))
        {
            StageClearManager.S32C = 1;
            PlayerPrefs.SetInt("S32C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_33"))
        {
            StageClearManager.S33C = 1;
            PlayerPrefs.SetInt("S33C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_34"))
        {
            StageClearManager.S34C = 1;
            PlayerPrefs.SetInt("S34C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_35"))
        {
            StageClearManager.S35C = 1;
            PlayerPrefs.SetInt("S35C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_36"))
        {
            StageClearManager.S36C = 1;
            PlayerPrefs.SetInt("S36C", 1);
            GooglePlay.instance.Chapter3UnlockAchievement();
        }

        if(gameObject.scene.name.Equals("Stage_37"))
        {
            StageClearManager.S37C = 1;
            PlayerPrefs.SetInt("S37C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_38"))
        {
            StageClearManager.S38C = 1;
            PlayerPrefs.SetInt("S38C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_39"))
        {
            StageClearManager.S39C = 1;
            PlayerPrefs.SetInt("S39C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_40"))
        {
            StageClearManager.S40C = 1;
            PlayerPrefs.SetInt("S40C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_41"))
        {
            StageClearManager.S41C = 1;
            PlayerPrefs.SetInt("S41C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_42"))
        {
            StageClearManager.S42C = 1;
            PlayerPrefs.SetInt("S42C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_43"))
        {
            StageClearManager.S43C = 1;
            PlayerPrefs.SetInt("S43C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_44"))
        {
            StageClearManager.S44C = 1;
            PlayerPrefs.SetInt("S44C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_45"))
        {
            StageClearManager.S45C = 1;
            PlayerPrefs.SetInt("S45C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_46"))
        {
            StageClearManager.S46C = 1;
            PlayerPrefs.SetInt("S46C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_47"))
        {
            StageClearManager.S47C = 1;
            PlayerPrefs.SetInt("S47C", 1);
        }

        if(gameObject.scene.name.Equals("Stage_48"))
        {
            StageClearManager.S48C = 1;
            PlayerPrefs.SetInt("S48C", 1);
            GooglePlay.instance.Chapter4UnlockAchievement();
        }

        // Save runs even when no key was written, flushing any PlayerPrefs changes to disk now
        // rather than at quit.
        PlayerPrefs.Save();
    }
}
