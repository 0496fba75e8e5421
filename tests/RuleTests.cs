/*
 * Checks the game's rules directly: the cover test in GameUtility, how a constellation's stars
 * link, when a constellation is finished, which labels are saved, when edit mode opens after an
 * ad, purchase and restore refusals, pick-sound variety, and the gaze timers on the restart and
 * start buttons. Most tests use GameTest's Launch and then call game members or set the ad and
 * purchase test flags, rather than playing through. Printed output is the evidence for sounds,
 * purchase failures and restore refusals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CompleteProject;
using Game;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The rules, branches and error paths that play rests on.
public class RuleTests : GameTest
{
    [Fact]
    public void ACoverNeedsEveryPointNearSomeBall()
    {
        Launch();
        Player.Wait(0.2f);
        BaseGameFrame guide = StartGame.Instance.startGameFrame;
        List<Vector3> balls = guide.ballFunctionList.Select(b => b.transform.position).ToList();
        List<Vector3> near = balls.Select(p => p + new Vector3(5, 5, 0)).ToList();
        // Each point sits 5 units from a ball in x and y, about 7.07 away, and still counts as
        // covered.
        Assert.True(GameUtility.CheckHasCover(guide, near, 0.01f));
        Assert.True(GameUtility.CheckHasCover(balls, near, 0.01f));
        near.Add(new Vector3(300, -300, 1700));
        // One far point breaks the cover, so every point must be near some ball, for a frame and
        // for a plain list alike.
        Assert.False(GameUtility.CheckHasCover(guide, near, 0.01f));
        Assert.False(GameUtility.CheckHasCover(balls, near, 0.01f));
    }

    [Fact]
    public void EachStarLinksToTheNextAndTheLastToNone()
    {
        Launch();
        Player.Wait(0.2f);
        List<BallFunction> stars = Manager.baseGameFrameList[0].ballFunctionList;
        Assert.Equal(8, stars.Count);
        List<GameObject> next = stars.Where(s => s.connectObjList.Count == 1).Select(s => s.connectObjList[0]).ToList();
        // Seven stars each link to a different star and one links to none, forming a single chain
        // of seven links.
        Assert.Equal(7, next.Distinct().Count());
        Assert.Single(stars, s => s.connectObjList.Count == 0);
        // Links point to a star's parent object, and exactly one star, the chain's start, is
        // linked to by none.
        Assert.Single(stars, s => !next.Contains(s.transform.parent.gameObject));
    }

    [Fact]
    public void TheSeventhLinkFinishesTheConstellation()
    {
        Launch();
        StartPlay();
        for (int i = 0; i < 6; i++)
        {
            // Clicks follow each other with no wait, so each next-step links at once.
            Player.Click("next-step");
        }
        Assert.Equal(0, Manager.curFinishCount);
        Player.Click("next-step");
        Assert.Equal(1, Manager.curFinishCount);
        Assert.Equal(1, Manager.curFrameIndex);
    }

    [Fact]
    public void OnlyChangedLabelsAreCountedAndSaved()
    {
        Launch();
        // EnterEditMode is called directly, so no ad is involved.
        Manager.EnterEditMode();
        Player.Label(2, "Ram");
        Player.Label(3, "Crab");
        // Label 2 is frame 1, saved under Aries; label 3 is frame 2; both count as changed.
        Assert.Equal(2, Manager.GetChangeStringCount());
        Manager.SaveAllCustomString();
        Engine.Quit();
        Assert.Contains("\"Aries\":\"Ram\"", Saved);
        // Unchanged labels, such as frame 0's Aquarius, are not written to the prefs.
        Assert.DoesNotContain("Aquarius", Saved);
        // Saving does not reset the change count.
        Assert.Equal(2, Manager.GetChangeStringCount());
    }

    [Theory]
    [InlineData(true, ShowResult.Skipped, false)]
    [InlineData(true, ShowResult.Failed, false)]
    [InlineData(false, ShowResult.Failed, true)]
    public void OnlyAFinishedAdOrNoAdOpensEditMode(bool ready, ShowResult result, bool opens)
    {
        Launch();
        Advertisement.readyForTest = ready;
        Advertisement.resultForTest = result;
        Player.Click("edit");
        // A ready ad opens edit mode only if it finishes; with no ad ready, edit mode opens
        // whatever the result.
        Assert.Equal(opens, Manager.baseGameFrameList[0].label.gameObject.activeInHierarchy);
        Assert.Equal(!opens, Shown("GameUI"));
    }

    [Fact]
    public void AnUnavailableProductIsNotBought()
    {
        Launch();
        Purchaser.kProductIDNonConsumable = "unknown";
        Player.Click("remove-ads");
        Assert.Contains("BuyProductID: FAIL. Not purchasing product", output.ToString());
        // With an unknown product the purchase is refused before it starts, so no purchase failure
        // is printed.
        Assert.DoesNotContain("OnPurchaseFailed", output.ToString());
    }

    [Fact]
    public void RestoreBeforeTheStoreIsReadyIsRefused()
    {
        // Launch skips the first frame here, and restore then reports that the store is not
        // initialised and never starts.
        Launch(firstFrame: false);
        Application.platform = RuntimePlatform.IPhonePlayer;
        Player.Click("restore");
        Assert.Contains("RestorePurchases FAIL. Not initialized.", output.ToString());
        Assert.DoesNotContain("RestorePurchases started", output.ToString());
    }

    [Fact]
    public void PickSoundsNeverRepeatTheLastOne()
    {
        Launch();
        output.GetStringBuilder().Clear();
        for (int i = 0; i < 40; i++)
        {
            SoundManager.Instance.PlayPickAudio();
        }
        string[] sounds = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(40, sounds.Length);
        Assert.All(sounds, sound => Assert.StartsWith("[sound] pick", sound));
        // Forty plays print forty pick sounds, and no sound repeats the one just before it.
        Assert.All(Enumerable.Range(1, 39), i => Assert.NotEqual(sounds[i - 1], sounds[i]));
    }

    [Fact]
    public void RestartGrowsOverThreeSecondsAndResetsWhenTheGazeLeaves()
    {
        Launch();
        Restart.Instance.gameObject.SetActive(true);
        Player.Aim("restart");
        Player.Wait(1.5f);
        // After 1.5 s of gaze the button has grown from 62 by 62 to about 93 by 48.
        Assert.InRange(Restart.Instance.transform.localScale.x, 92, 94);
        Assert.InRange(Restart.Instance.transform.localScale.y, 47, 49);
        Player.Turn(0, 0);
        Player.Wait(0.1f);
        // Looking away resets the x scale to 62.
        Assert.Equal(62, Restart.Instance.transform.localScale.x);
        Player.Aim("restart");
        Player.Wait(2.9f);
        // A fresh 2.9 s gaze is not enough, so the timer restarted from zero.
        Assert.True(Restart.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void LookingAwayFromStartResetsItAndATapStartsAtOnce()
    {
        Launch();
        Player.Aim("start");
        Player.Wait(1);
        Player.Turn(0, 0);
        Player.Wait(0.1f);
        // Looking away resets start to 60, and no explosion follows later.
        Assert.Equal(60, StartGame.Instance.transform.localScale.x);
        Player.Wait(2);
        Assert.False(Shown("start_explode"));
        Player.Aim("start");
        Player.Tap();
        // A tap while aiming at start explodes it at once, with no gaze wait.
        Assert.True(Shown("start_explode"));
    }
}
