/*
 * Drives the game through Player calls (Aim, Turn, Align, Tap, Click, Label, Wait) and
 * Engine.Quit, then checks scene objects, GameManager state, the lines the game prints for sounds,
 * animations, ads and the microphone, and the saved prefs JSON. Each test begins with GameTest's
 * Launch, sometimes from a saved step. The seconds passed to Player.Wait add up to points on the
 * game's timeline, so each assertion is placed between two such points. Persistence is tested by
 * quitting and launching again inside one test, because the prefs file belongs to the test
 * instance and lasts until it is disposed.
 */
using System.Globalization;
using CompleteProject;
using Game;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// One test for each thing the player does, through the game as the example loads and plays it.
public class PlayTests : GameTest
{
    [Fact]
    public void SplashFadesInHoldsFadesOutAndGoes()
    {
        Launch();
        OpenScreen splash = GameObject.Find("OpenScreen").GetComponent<OpenScreen>();
        Player.Wait(0.5f);
        // Half a second in, the title is about half faded in while the image is already fully
        // opaque.
        Assert.InRange(splash.title.color.a, 0.4f, 0.6f);
        Assert.Equal(1, splash.image.color.a);
        Player.Wait(2);
        // By 2.5 s the content is fully shown.
        Assert.Equal(1, splash.content.color.a);
        Player.Wait(1);
        // At 3.5 s the image is half faded out, and by 4.2 s the splash object has left the scene.
        Assert.InRange(splash.image.color.a, 0.4f, 0.6f);
        Player.Wait(0.7f);
        Assert.False(Shown("OpenScreen"));
    }

    [Theory]
    [InlineData("zh-CN", "跳过当前步骤", "请输入内容")]
    [InlineData("en-US", "Next Step", "Please input the text")]
    public void TextsAreInTheMachinesLanguage(string culture, string nextStep, string placeholder)
    {
        // The culture is set before Launch so the scene loads with it; GameTest's constructor
        // already sets en-US, so only the zh-CN case differs from every other test.
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        Launch();
        Assert.Equal(nextStep, GameObject.Find("NextStep").GetComponent<Text>().text);
        Player.Click("edit");
        Player.Wait(0.1f);
        // The placeholder field is typed as a Graphic, so it is cast to Text to read its string.
        Assert.Equal(placeholder, ((Text)Manager.baseGameFrameList[0].label.placeholder).text);
    }

    [Fact]
    public void GazingAtStartGrowsItThenStartsFromTheSavedStep()
    {
        // Saved step 2, so play should resume on the third constellation rather than the first.
        Launch(2);
        Player.Aim("start");
        Player.Wait(1);
        // After one second of gaze the button has grown from its resting x scale of 60, checked in
        // RuleTests, to about 65.
        Assert.InRange(StartGame.Instance.transform.localScale.x, 64, 66);
        Player.Wait(1.1f);
        // The explosion appears by 2.1 s and is gone by 3.1 s; start and logo are both gone by 5.2
        // s.
        Assert.True(Shown("start_explode"));
        Player.Wait(1);
        Assert.False(Shown("start_explode"));
        Player.Wait(2.1f);
        Assert.False(Shown("start"));
        Assert.False(Shown("logo"));
        // Play resumes at the saved index with a fresh three-point triangle and the input ray
        // hidden.
        Assert.Equal(2, Manager.curFrameIndex);
        Assert.True(Current.gameObject.activeInHierarchy);
        Assert.Equal(3, CheckObj.Instance.objList.Count);
        Assert.False(InputRayObj.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void FittingTheStartTriangleStartsPlay()
    {
        Launch();
        Player.Wait(0.2f);
        CheckObj triangle = CheckObj.Instance;
        // The start guide draws a closed triangle: three lines, the last ending where the first
        // corner sits.
        Assert.Equal(3, triangle.lineRendererList.Count);
        Assert.Equal(triangle.objList[0].transform.position, triangle.lineRendererList[2].endPos);
        Assert.True(Player.Align());
        Player.Wait(0.2f);
        Assert.False(Shown("StartGuide"));
        Assert.False(InputRayObj.Instance.gameObject.activeSelf);
        // About 3.4 s after the fit, the start screen is gone and the first constellation is
        // active.
        Player.Wait(3.2f);
        Assert.False(Shown("start"));
        Assert.True(Current.gameObject.activeInHierarchy);
    }

    [Fact]
    public void FittingTheTriangleLightsAStarAndGrowsItsLine()
    {
        Launch();
        StartPlay();
        Player.Wait(2.1f);
        Player.Turn(-30, 30);
        Player.Wait(0.2f);
        // Nothing is lit before the fit, so the single star counted after Align comes from it.
        Assert.Equal(0, Lit(Current));
        // Output is cleared here so the pick sound found below can only come from the fit.
        output.GetStringBuilder().Clear();
        Assert.True(Player.Align());
        Player.Wait(0.1f);
        Assert.Equal(1, Lit(Current));
        Assert.Contains("[sound] pick", output.ToString());
        LineRenderGradient line = Current.lineList[0].GetComponent<LineRenderGradient>();
        // Right after the fit the line has not yet reached its end point; one second later it has.
        Assert.NotEqual(line.endPos, line.lineRender.GetPosition(1));
        Assert.False(BallFunction.enable);
        Player.Wait(1);
        Assert.Equal(line.endPos, line.lineRender.GetPosition(1));
        Assert.False(BallFunction.enable);
        Player.Wait(1.1f);
        // Stars stay disabled for over a second after the fit and are enabled again by about 2.2
        // s.
        Assert.True(BallFunction.enable);
        // The triangle's first line is fully opaque again once stars are re-enabled.
        Assert.Equal(1, CheckObj.Instance.lineRendererList[0].GetComponent<Renderer>().material.color.a);
    }

    /// <summary>
    /// Index 0 to 11 is the saved step, one case per constellation, each paired with a line its
    /// completion effect prints.
    /// </summary>
    [Theory]
    [InlineData(0, "[animation] aquarius_move: Take 001")]
    [InlineData(1, "[sound] ram")]
    [InlineData(2, "[animation] Cancer: walk")]
    [InlineData(3, "[sound] splash")]
    [InlineData(4, "[sound] appear")]
    [InlineData(5, "[sound] lion")]
    [InlineData(6, "[sound] arrow")]
    [InlineData(7, "[sound] appear")]
    [InlineData(8, "[sound] bull")]
    [InlineData(9, "[animation] xiezi: walk")]
    [InlineData(10, "[sound] appear")]
    [InlineData(11, "[animation] lu_star: run")]
    public void ACompletedConstellationPlaysItsEffectThenShowsItsPicture(int index, string effect)
    {
        // Launching at step index makes that constellation current, and completing it should raise
        // the finish count to index + 1.
        Launch(index);
        StartPlay();
        BaseGameFrame frame = Current;
        Player.Click("unlock");
        // 7.5 s is past the 6.5 s that unlocking a constellation takes in the unlock test below.
        Player.Wait(7.5f);
        Assert.Equal(index + 1, Manager.curFinishCount);
        // Forty more seconds cover the effect, after which the picture and label show and the
        // stars and lines are hidden.
        Player.Wait(40);
        Assert.Contains(effect, output.ToString());
        Assert.True(frame.staticObjBase.activeInHierarchy);
        Assert.Equal(1, frame.staticObjBase.GetComponentInChildren<Renderer>().material.color.a);
        Assert.True(frame.label.gameObject.activeInHierarchy);
        Assert.All(frame.ballFunctionList, ball => Assert.False(ball.gameObject.activeInHierarchy));
        Assert.All(frame.lineList, line => Assert.False(line.activeInHierarchy));
        // Index 11 is the last constellation, so finishing it shows restart instead of moving on.
        if (index < 11)
        {
            Assert.Equal(index + 1, Manager.curFrameIndex);
            Assert.True(Current.gameObject.activeInHierarchy);
        }
        else
        {
            Assert.True(Restart.Instance.gameObject.activeSelf);
        }
    }

    [Fact]
    public void NextStepLightsTheCurrentStarAndDrawsANewTriangle()
    {
        Launch();
        StartPlay();
        Vector3 before = CheckObj.Instance.objList[0].transform.position;
        // One click, with no wait, both lights a star and moves the triangle elsewhere.
        Player.Click("next-step");
        Assert.Equal(1, Lit(Current));
        Assert.NotEqual(before, CheckObj.Instance.objList[0].transform.position);
    }

    [Fact]
    public void UnlockLightsAStarASecondUntilTheConstellationIsComplete()
    {
        Launch();
        StartPlay();
        BaseGameFrame frame = Current;
        Player.Click("unlock");
        // Unlock hides the triangle and lights the first star at once.
        Assert.False(CheckObj.Instance.gameObject.activeSelf);
        Assert.Equal(1, Lit(frame));
        Player.Wait(1);
        // Stars then light one per second: 2 after one second, 7 after 6.5 s.
        Assert.Equal(2, Lit(frame));
        Player.Wait(5.5f);
        Assert.Equal(7, Lit(frame));
        // Seven lit stars out of the frame's eight complete it, which raises the finish count to
        // 1.
        Assert.Equal(1, Manager.curFinishCount);
        Player.Wait(0.6f);
        // The triangle comes back about half a second after the constellation completes.
        Assert.True(CheckObj.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void AfterTheLastConstellationGazingAtRestartResetsTheBoard()
    {
        Launch(11);
        StartPlay();
        // Seven next-steps, 2.1 s apart, complete the last constellation; the triangle is then
        // hidden and stars disabled.
        for (int i = 0; i < 7; i++)
        {
            Player.Click("next-step");
            Player.Wait(2.1f);
        }
        Assert.False(CheckObj.Instance.gameObject.activeSelf);
        Assert.False(BallFunction.enable);
        // After forty seconds of effect, the restart button shows.
        Player.Wait(40);
        Assert.True(Restart.Instance.gameObject.activeSelf);
        Player.Aim("restart");
        // A 3.1 s gaze fires restart, while RuleTests shows 2.9 s is not enough.
        Player.Wait(3.1f);
        Assert.False(Restart.Instance.gameObject.activeSelf);
        Player.Wait(1);
        // A second later the board is back at frame 0: no lines, eight unlit stars and a new
        // triangle.
        Assert.Empty(LineRenderLogic.Instance.lineRenderObjList);
        Assert.Equal(0, Manager.curFrameIndex);
        Assert.Equal(8, Current.ballFunctionList.Count);
        Assert.Equal(0, Lit(Current));
        Assert.True(CheckObj.Instance.gameObject.activeSelf);
        Assert.Equal(3, CheckObj.Instance.objList.Count);
    }

    [Fact]
    public void EditModeAfterAnAdLetsLabelsBeTypedAndTheyComeBack()
    {
        Launch();
        StartPlay();
        Player.Click("edit");
        // Entering edit mode first plays a rewarded ad, and the mode opens only because the ad
        // finished.
        Assert.Contains("[ad] rewardedVideo: Finished", output.ToString());
        Assert.All(Manager.baseGameFrameList, frame => Assert.True(frame.staticObjBase.activeInHierarchy && frame.label.enabled));
        Assert.False(Shown("GameUI"));
        // Label numbers are one-based: label 1 is frame 0, as RuleTests shows label 2 saving under
        // Aries, the frame for ram.
        Player.Label(1, "Water");
        Player.Click("exit-edit");
        Assert.Contains("labels changed: 1", output.ToString());
        Assert.True(Shown("GameUI"));
        Player.Wait(1);
        Engine.Quit();
        Launch();
        Player.Wait(0.1f);
        // Frame 0 still shows the typed label after quitting and launching again.
        Assert.Equal("Water", Manager.baseGameFrameList[0].label.text);
    }

    [Fact]
    public void RemoveAdsFailsUnpaidAndAPaidPurchaseDropsTheAd()
    {
        Launch();
        Player.Click("remove-ads");
        // Without payment the purchase fails and the remove-ads button stays.
        Assert.Contains("OnPurchaseFailed", output.ToString());
        Assert.True(Shown("RemoveAds"));
        // Completing the purchase relabels the edit button and hides the remove-ads and restore
        // buttons.
        UnityPurchasing.CompletePurchaseForTest(Purchaser.kProductIDNonConsumable);
        Assert.Equal("Edit Mode", GameObject.Find("EditMode").GetComponent<Text>().text);
        Assert.False(Shown("RemoveAds"));
        Assert.False(Shown("Restore"));
        Player.Click("edit");
        // After the purchase, edit mode opens with no ad printed.
        Assert.DoesNotContain("[ad]", output.ToString());
        Assert.True(Manager.baseGameFrameList[0].label.enabled);
        Engine.Quit();
        Launch();
        // The purchase outlasts a relaunch.
        Assert.False(Shown("RemoveAds"));
    }

    [Theory]
    [InlineData(RuntimePlatform.LinuxPlayer, "RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer")]
    [InlineData(RuntimePlatform.IPhonePlayer, "RestorePurchases continuing: True")]
    public void RestoreRunsOnAppleOnly(RuntimePlatform platform, string reported)
    {
        Launch();
        // The platform is changed after Launch, so only the restore click sees it.
        Application.platform = platform;
        Player.Click("restore");
        Assert.Contains(reported, output.ToString());
    }

    [Fact]
    public void QuittingSavesTheStepAndTheNextLaunchResumesThere()
    {
        Launch();
        StartPlay();
        Player.Click("unlock");
        // Seven seconds is enough to finish frame 0, so quitting saves step 1.
        Player.Wait(7);
        Engine.Quit();
        Assert.Contains("\"GameFrameStep\":1", Saved);
        Launch();
        StartPlay();
        Assert.Equal(1, Manager.curFrameIndex);
        Assert.Equal(1, Manager.curFinishCount);
        Assert.True(Manager.baseGameFrameList[0].staticObjBase.activeInHierarchy);
        Assert.True(Manager.baseGameFrameList[0].label.gameObject.activeInHierarchy);
        Assert.True(Current.gameObject.activeInHierarchy);
        // On resuming, frame 0 shows as finished, frame 1 is active and frame 2 has not started.
        Assert.False(Manager.baseGameFrameList[2].gameObject.activeInHierarchy);
    }

    [Fact]
    public void AFinishedGameIsStillFinishedAtTheNextLaunch()
    {
        Launch(11);
        StartPlay();
        Player.Click("unlock");
        Player.Wait(45);
        Engine.Quit();
        // The 45 s cover unlocking plus the forty-second effect, and the saved step becomes 12,
        // one past the last index.
        Assert.Contains("\"GameFrameStep\":12", Saved);
        Launch();
        StartPlay();
        Assert.Equal(12, Manager.curFinishCount);
        Assert.True(Current.staticObjBase.activeInHierarchy);
        // A finished game relaunches with all twelve constellations counted as finished and the
        // restart button already showing.
        Assert.True(Shown("restart"));
    }

    [Fact]
    public void QuittingAtTheTitleKeepsTheSavedStep()
    {
        Launch(3);
        Engine.Quit();
        // Quitting before play starts leaves the saved step at 3.
        Assert.Contains("\"GameFrameStep\":3", Saved);
    }

    [Fact]
    public void GazingAtRecordRecordsAndLookingAwayPlaysItBack()
    {
        Launch();
        Player.Aim("Record");
        Player.Wait(0.1f);
        // Gazing at Record enlarges it from x scale 3 to 4 and starts recording.
        Assert.Equal(4, GameObject.Find("Record").transform.localScale.x);
        Assert.Contains("[microphone] recording", output.ToString());
        Player.Turn(0, 0);
        Player.Wait(0.1f);
        Assert.Equal(3, GameObject.Find("Record").transform.localScale.x);
        Assert.Contains("[microphone] stopped", output.ToString());
        // Looking away shrinks it back, stops recording and plays back the recorded clip.
        Assert.Contains("[sound] Microphone", output.ToString());
    }
}
