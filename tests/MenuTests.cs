using System;
using System.Linq;
using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Games;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void LaunchLoadsClearsSignsInStartsMusicAndBannerAndKeepsOneCopyOfEach()
    {
        // Both keys are written to the preferences file before scene 0 loads, so the values read
        // on the first frame come only from that file.
        Launch("S5C=1", "S12FC=1");
        Run("frames 1");
        Assert.Equal(1, StageClearManager.S5C);
        Assert.Equal(0, StageClearManager.S6C);
        Assert.Equal(1, StageClearManager.S12FC);
        Assert.True(Social.localUser.authenticated);
        AudioManager audio = AudioManager.Instance;

        // Going to Chapter1 and back loads MainMenu a second time, so a count of one for each
        // persistent object, music line and banner line shows that the second load neither copies
        // them nor starts them again.
        Run("click Chapter1Btn", "frames 1", "click BackBtn", "frames 2");
        Assert.Equal("MainMenu", Scene);
        foreach (string name in new[] { "StageClearManager", "GooglePlay", "AudioManager", "AdManager", "Snd_BG" })
            Assert.Single(Engine.Objects, o => o.name == name);
        Assert.Same(audio, AudioManager.Instance);
        Assert.Equal(1, Count("[sound] Snd_BG"));
        Assert.Equal(1, Count("[ad] banner shown"));
    }

    [Fact]
    public void MenuFadesInTheTitleThenTheChapters()
    {
        Launch();
        // Ten frames is 1/6 s, since Engine frames are 1/60 s: the title is partly visible and the
        // chapter text has not yet begun.
        Run("frames 10");
        Assert.InRange(Get<Text>("TitleText").color.a, 0.05f, 0.5f);
        Assert.Equal(0, Get<Text>("Chapter1Text").color.a);
        Run("frames 90");
        Assert.True(Get<Text>("TitleText").color.a >= 1);
        Assert.True(Get<Text>("Chapter1Text").color.a >= 0.99f);
        Assert.True(Get<Image>("MainMenuImage").color.a >= 0.99f);
    }

    [Fact]
    public void StarEffectsComeFromThePoolEveryFewFrames()
    {
        Launch();
        Run("frames 30");
        // No star appears in the first 30 frames, and exactly one appears within the next two.
        Assert.DoesNotContain(Engine.Objects, o => o.name == "StarEffect" && o.activeSelf);
        Run("frames 2");
        GameObject star = Engine.Objects.Single(o => o.name == "StarEffect" && o.activeSelf);
        Rigidbody2D rb = star.GetComponent<Rigidbody2D>();
        Vector2 launch = rb.velocity;
        Assert.True(launch.y > 0);
        Run("frames 1");
        // The stub Rigidbody2D changes velocity only in AddForce, so an unchanged value means the
        // star was pushed once and not on every frame.
        Assert.Equal(launch, rb.velocity);

        // Back to the pool when it leaves the screen, and launched again when reused.
        Run("offscreen StarEffect");
        Assert.False(star.activeSelf);
        // The same object becomes active again, which shows that the pool reuses it instead of
        // creating a new one.
        Run("frames 18");
        Assert.True(star.activeSelf);
        Assert.NotEqual(launch, rb.velocity);

        // A full pool skips the star.
        Run("frames 300");
        // After 300 more frames there are still only ten stars, and all of them are active, so a
        // new star is skipped rather than created.
        Assert.Equal(10, Engine.Objects.Count(o => o.name == "StarEffect"));
        Assert.All(Engine.Objects.Where(o => o.name == "StarEffect"), o => Assert.True(o.activeSelf));
    }

    [Fact]
    public void SavedLastStageUnlocksTheNextChapterWhoseImagesKeepTheirColour()
    {
        // With only S12C saved, chapter 2 opens and chapter 3 stays locked. The unlocked chapter's
        // image ends at alpha 0, while the locked one fades in fully.
        Launch("S12C=1");
        Run("frames 100");
        Assert.True(Get<Button>("Chapter2Btn").interactable);
        Assert.False(Get<Button>("Chapter3Btn").interactable);
        Assert.Equal(0, Get<Image>("Chapter2Image").color.a);
        Assert.True(Get<Image>("Chapter3Image").color.a >= 0.99f);
    }

    [Theory]
    [InlineData("SoundEffectBtn", "SoundEffectXBtn", "SoundEffect", "Snd_WallSelect")]
    [InlineData("BGSoundBtn", "BGSoundXBtn", "BGSound", "Snd_BG")]
    public void MuteIsSavedAndAppliedWithItsXIconAtTheNextMenu(string button, string xIcon, string key, string sound)
    {
        Launch();
        Run("frames 1", "click " + button);
        Assert.True(Get<AudioSource>(sound).mute);
        Assert.True(Obj(xIcon).activeSelf);
        // This Save is needed because Launch calls PlayerPrefs.Reload, which would drop any key
        // that had not been written to the file.
        PlayerPrefs.Save();

        Launch();
        Run("frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt(key));
        Assert.True(Get<AudioSource>(sound).mute);
        Assert.True(Obj(xIcon).activeSelf);
        Run("click " + xIcon);
        Assert.False(Get<AudioSource>(sound).mute);
        Assert.False(Obj(xIcon).activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt(key));
    }

    [Fact]
    public void ChapterButtonPlaysTheClickAndLoadsTheChapter()
    {
        Launch();
        // With nothing saved, the click on Chapter2Btn plays no click sound, so the single counted
        // line comes from Chapter1Btn.
        Run("frames 1", "click Chapter2Btn", "click Chapter1Btn", "frames 1");
        Assert.Equal("Chapter1", Scene);
        Assert.Equal(1, Count("[sound] Snd_MenuBtnClick"));
    }

    [Fact]
    public void AchievementsButtonSignsInFirstThenShowsTheAchievements()
    {
        Launch();
        Run("frames 1");
        // A fresh, signed-out platform.
        PlayGamesPlatform.InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
        PlayGamesPlatform.Activate();
        Run("click AchievementBtn");
        Assert.True(Social.localUser.authenticated);
        Assert.Equal(1, Count("[achievements]"));
    }

    [Fact]
    public void TestButtonsSaveEveryStageClearedThenWipeEveryKey()
    {
        Launch();
        // The test does not call Save before relaunching, so keys that are present after the
        // relaunch were written to the file by the button itself.
        Run("frames 1", "click TestAllClear");
        Launch();
        Run("frames 1");
        Assert.Equal(1, StageClearManager.S1C);
        Assert.Equal(1, StageClearManager.S48C);
        Assert.True(Get<Button>("Chapter4Btn").interactable);

        Run("click TestDeletAllKeys");
        PlayerPrefs.Save();
        Launch();
        Assert.Equal(0, StageClearManager.S48C);
        // DeleteAll followed by Save leaves the file empty, so every key falls back to its
        // default, here -1.
        Assert.Equal(-1, PlayerPrefs.GetInt("SoundEffect", -1));
    }

    [Fact]
    public void BaseGamesApiMethodImplWrapsOrCreatesTheJavaObject()
    {
        // The IntPtr constructor only wraps the given handle. The GoogleApiClient constructor goes
        // through CreateInstance, which in the stub records the Java class name and the client as
        // the only argument and hands out a non-zero handle.
        var wrapped = new Games_BaseGamesApiMethodImpl<Result>(new IntPtr(42));
        Assert.Equal(new IntPtr(42), wrapped.RawObject);

        var client = new GoogleApiClient(new IntPtr(7));
        var created = new Games_BaseGamesApiMethodImpl<Result>(client);
        Assert.NotEqual(IntPtr.Zero, created.RawObject);
        Assert.Equal("com/google/android/gms/games/Games$BaseGamesApiMethodImpl", created.ClassName);
        Assert.Same(client, created.Arguments.Single());
    }
}
