/*
 * These tests drive stage scenes through the text commands given to Run, such as drag, click,
 * frames and hit. They then check object state, the sound and ad lines collected in Output, the
 * saved preference file and the reported achievements. Most tests enter a stage, press StartBtn to
 * begin a run, act during it, and press ReplayBtn to stop it and check what gets reset.
 * StageClearManager.S1C, the PlayerPrefs file and PlayGamesPlatform achievements are read as
 * shared results of clearing a stage.
 */
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StageTests : GameTest
{
    [Theory]
    [InlineData("WallControl")]
    [InlineData("WallDisappear")]
    [InlineData("WallGhost")]
    [InlineData("WallRigidControl")]
    [InlineData("WallRotaterControl")]
    [InlineData("BallRigidControl")]
    [InlineData("TriangleDissappear")]
    [InlineData("TriangleRigidControl")]
    public void DraggedPieceFollowsTheMouseInGreen(string piece)
    {
        EnterStage(1);
        // The drag target 540 768 is expected to place the piece at world x 0, y -1, which the
        // next two asserts check to three decimals.
        Run("drag " + piece + " 540 768");
        Vector3 position = Obj(piece).transform.position;
        Assert.Equal(0, position.x, 3);
        Assert.Equal(-1, position.y, 3);
        Assert.Equal(Color.green, Get<SpriteRenderer>(piece).color);
        Assert.Contains("[sound] Snd_WallSelect", Output);
        // The green highlight lasts only for the drag, so a single frame later the colour must
        // have changed.
        Run("frames 1");
        Assert.NotEqual(Color.green, Get<SpriteRenderer>(piece).color);

        // Nothing is picked up during a run.
        Run("click StartBtn", "frames 1", "drag " + piece + " 0 0");
        // The position recorded before the run is the reference, so a drag to 0 0 during the run
        // must leave the piece exactly where it was.
        Assert.Equal(position, Obj(piece).transform.position);
    }

    [Fact]
    public void StartHidesHintsAndWakesThePieces()
    {
        EnterStage(1);
        // Before the run the rigid wall sleeps and the star's collider is off, so nothing can move
        // or be collected yet.
        Assert.True(Get<Rigidbody2D>("WallRigid").IsSleeping());
        Assert.False(Get<Collider2D>("Star1").enabled);
        Run("click StartBtn", "frames 1");
        Assert.False(Obj("HintArrow").activeSelf);
        Assert.True(Get<Collider2D>("Star1").enabled);
        foreach (string name in new[] { "Ball", "WallRigid", "WallRigidControl", "WallRotater", "WallRotaterControl", "BallRigidControl", "TriangleRigid", "TriangleRigidControl" })
        {
            Assert.False(Get<Rigidbody2D>(name).IsSleeping());
            Assert.True(Get<Collider2D>(name).enabled);
        }
        // Starting frees the three controllable rigid pieces; ReplayBtn puts FreezeAll back, as
        // the last assert of the next test shows.
        foreach (string name in new[] { "WallRigidControl", "BallRigidControl", "TriangleRigidControl" })
            Assert.Equal(RigidbodyConstraints2D.None, Get<Rigidbody2D>(name).constraints);
        Assert.True(Get<HingeJoint2D>("WallRotater").useMotor);
        Assert.True(Get<HingeJoint2D>("WallRotaterControl").useMotor);
        Assert.Contains("[sound] Snd_InteractBtnClick", Output);
    }

    [Fact]
    public void ReplayBringsStarsBackAndPutsPiecesBack()
    {
        EnterStage(1);
        // The three controllable pieces are dragged before starting, so the later check that they
        // come back to y -1 shows that replay restores the dragged position, not the scene's
        // starting one.
        Run("drag WallRigidControl 540 768", "drag BallRigidControl 540 768", "drag TriangleRigidControl 540 768",
            "frames 1", "click StartBtn", "frames 1", "hit Ball Star1", "frames 1");
        Assert.Contains(Engine.Objects, o => o.name == "StarEffect");
        // What the physics run would do: everything falls and turns.
        string[] pieces = { "Ball", "WallRigid", "WallRigidControl", "BallRigidControl", "TriangleRigid", "TriangleRigidControl", "WallRotater", "WallRotaterControl" };
        foreach (string name in pieces)
        {
            // Position 9,9 and the quaternion 0,0,1,0, a half turn about z, differ from every
            // expected reset value, so each later assert proves a reset happened.
            Obj(name).transform.position = new Vector3(9, 9, 0);
            Obj(name).transform.rotation = new Quaternion(0, 0, 1, 0);
        }

        Run("click ReplayBtn", "frames 1");
        Assert.True(Obj("Star1").activeSelf);
        Assert.DoesNotContain(Engine.Objects, o => o.name == "StarEffect");
        // Fixed pieces return to their scene positions, for example Ball at 0,4,0 and
        // TriangleRigid at 0,-4,0.
        Assert.Equal(new Vector3(0, 4, 0), Obj("Ball").transform.position);
        Assert.Equal(new Vector3(3, 0, 0), Obj("WallRigid").transform.position);
        Assert.Equal(new Vector3(0, -4, 0), Obj("TriangleRigid").transform.position);
        foreach (string name in new[] { "WallRigidControl", "BallRigidControl", "TriangleRigidControl" })
            Assert.Equal(-1, Obj(name).transform.position.y, 3);
        foreach (string name in pieces)
            Assert.Equal(Quaternion.identity, Obj(name).transform.rotation);
        Assert.False(Get<HingeJoint2D>("WallRotater").useMotor);
        Assert.False(Get<HingeJoint2D>("WallRotaterControl").useMotor);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, Get<Rigidbody2D>("WallRigidControl").constraints);
    }

    [Theory]
    [InlineData("WallDisappear")]
    [InlineData("TriangleDissappear")]
    public void FadingPieceIsWholeAgainWhenTheRunStops(string piece)
    {
        EnterStage(1);
        SpriteRenderer sr = Get<SpriteRenderer>(piece);
        Collider2D col = Get<Collider2D>(piece);
        Run("click StartBtn", "frames 60");
        // After 60 frames the piece has faded only partway, with alpha between 0.3 and 0.7; after
        // 130 frames it is gone, with renderer and collider both disabled.
        Assert.InRange(sr.color.a, 0.3f, 0.7f);
        Run("click ReplayBtn", "frames 1");
        Assert.Equal(1, sr.color.a);

        Run("click StartBtn", "frames 130");
        Assert.False(sr.enabled);
        Assert.False(col.enabled);
        Run("click ReplayBtn", "frames 1");
        Assert.True(sr.enabled);
        Assert.True(col.enabled);
        Assert.Equal(1, sr.color.a);
    }

    [Fact]
    public void LastStarClearsAndSavesTheStageButAStarLeftDoesNot()
    {
        EnterStage(1);
        // One star of two is taken and 40 frames pass, yet no clear happens: the panel stays
        // hidden, replay stays usable and nothing is saved.
        Run("click StartBtn", "frames 1", "hit Ball Star1", "frames 40");
        Assert.False(Obj("StageClearPanel").activeSelf);
        Assert.True(Get<Button>("ReplayBtn").interactable);
        Assert.Equal(0, StageClearManager.S1C);

        Run("hit Ball Star2", "frames 1");
        Assert.False(Get<Button>("ReplayBtn").interactable);
        // The panel appears 32 frames after the last star, counting the one frame just run plus
        // these 31.
        Run("frames 31");
        Assert.True(Obj("StageClearPanel").activeSelf);
        Assert.Contains(Get<Text>("StageClearText").text, new[] { "Awesome!", "Great!", "Well done!", "Good job!" });
        Run("frames 60");
        // After 60 more frames the clear text has moved down below y 1.
        Assert.True(Obj("StageClearText").transform.position.y < 1);
        Assert.Equal(1, StageClearManager.S1C);
        // The preference file is read as lines, and stage 1's clear must appear as S1C=1.
        Assert.Contains("S1C=1", File.ReadAllLines(PlayerPrefs.path));
        Assert.Equal(2, Count("[sound] Snd_StarGet"));
        Assert.Equal(1, Count("[sound] Snd_StageClear"));
    }

    [Fact]
    public void PickupWhileACheckWaitsStartsNoSecondCheck()
    {
        EnterStage(1);
        // The second star comes 11 frames after the first, and one clear sound after 90 more
        // frames shows the checks did not overlap.
        Run("click StartBtn", "frames 1", "hit Ball Star1", "frames 10", "hit Ball Star2", "frames 1");
        Assert.False(Get<Button>("ReplayBtn").interactable);
        Run("frames 90");
        Assert.Equal(1, Count("[sound] Snd_StageClear"));
    }

    [Fact]
    public void SceneOutsideTheStagesSavesNoClear()
    {
        var buildOrder = Scenes.BuildOrder();
        // A scene named Bonus is built with stage 1's content, so the clear panel still appears
        // but no stage clear is saved.
        buildOrder.Add(("Bonus", () => Scenes.Stage(1)));
        Engine.Begin(buildOrder);
        Run("frames 1");
        SceneManager.LoadScene("Bonus");
        Run("frames 1");
        ClearStage();
        Assert.True(Obj("StageClearPanel").activeSelf);
        Assert.Equal(0, StageClearManager.S1C);
        Assert.DoesNotContain(File.ReadAllLines(PlayerPrefs.path), line => line.EndsWith("C=1"));
    }

    [Fact]
    public void ClearingStage12ReportsTheAchievementAndUnlocksChapter2AtTheNextLaunch()
    {
        EnterStage(12);
        ClearStage();
        // Clearing stage 12 reports the chapter 1 achievement at 100, and it is the only one
        // reported.
        Assert.Equal(100, PlayGamesPlatform.Instance.achievements["ACHIEVEMENT_CHAPTER1_ID"]);
        Assert.Single(PlayGamesPlatform.Instance.achievements);

        // Chapter2Btn is checked only after a fresh Launch, so the unlock is read from saved data
        // at startup.
        Launch();
        Run("frames 1");
        Assert.True(Get<Button>("Chapter2Btn").interactable);
    }

    [Fact]
    public void BallMakesTheGhostWallSolidUntilTheRunStops()
    {
        EnterStage(1);
        Run("click StartBtn", "frames 1", "hit Ball WallGhost");
        // On contact with the ball the ghost wall becomes solid and opaque; replay returns it to a
        // trigger at half alpha.
        Assert.False(Get<BoxCollider2D>("WallGhost").isTrigger);
        Assert.Equal(1, Get<SpriteRenderer>("WallGhost").color.a);
        Run("click ReplayBtn", "frames 1");
        Assert.True(Get<BoxCollider2D>("WallGhost").isTrigger);
        Assert.Equal(0.5f, Get<SpriteRenderer>("WallGhost").color.a);
    }

    [Fact]
    public void ClearPanelAndMenuButtonsLoadTheirScenesWithAnInterstitial()
    {
        EnterStage(1);
        // Before a clear, RestartBtn is inactive, so the click is only logged as such.
        Run("click RestartBtn");
        Assert.Contains("RestartBtn is inactive", Output);
        ClearStage();
        // Restart reloads Stage_1 with the clear panel hidden again.
        Run("click RestartBtn", "frames 1");
        Assert.Equal("Stage_1", Scene);
        Assert.False(Obj("StageClearPanel").activeSelf);
        ClearStage();
        Run("click NextBtn", "frames 1");
        Assert.Equal("Stage_2", Scene);
        // MenuBtn leads to Chapter1 and hides the banner ad.
        Run("click MenuBtn", "frames 1");
        Assert.Equal("Chapter1", Scene);
        Assert.Contains("[ad] banner hidden", Output);
        // One more came with the chapter screen's Stage_1Btn.
        Assert.Equal(4, Count("[ad] interstitial shown"));
    }
}
