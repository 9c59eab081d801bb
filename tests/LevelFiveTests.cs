/*
 * Plays world 1 levels 7 and 8, which both map to GameControllerLevelFive. Round one is won after
 * four listed finds, and a relaunch advances to round two, which needs six. The first two objects
 * shown in round one carry over while the other two are not offered again. The time-attack mode
 * ends at 00:00 with its points and coins saved.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelFiveTests
{
    static void FindListed(LevelScene scene, int count)
    {
        // Each tap takes the first of list slots 1 to 4 that gives an object.
        for (int i = 0; i < count; i++) scene.Tap(scene.Listed(1) ?? scene.Listed(2) ?? scene.Listed(3) ?? scene.Listed(4));
    }

    [Fact]
    public void RoundOneIsWonWhenItsFourObjectsAreFoundAndTheNextLaunchPlaysRoundTwo()
    {
        Play.FirstLaunch();
        var scene = Play.Level(1, 7);
        FindListed(scene, 4);
        // 1.2 s is 24 frames, enough for the round's ending to show the high score menu.
        LevelScene.Wait(1.2f);
        Assert.True(scene.menus.highScoreMenu.activeSelf);
        Assert.Equal("100000", scene.highScorePoints.text);

        Play.Relaunch();
        Assert.Equal(2, GeneralSettings.gameNumberInLevel[7]);
        Assert.Equal(GeneralSettings.coinsAddedOnEndOfLevel, GeneralSettings.coins);
        Assert.Equal(100000, GeneralSettings.points[7]);
        scene = Play.Level(1, 7);
        // Five finds leave round two open, and the sixth ends it.
        FindListed(scene, 5);
        LevelScene.Wait(1.2f);
        Assert.False(scene.menus.highScoreMenu.activeSelf);
        FindListed(scene, 1);
        LevelScene.Wait(1.2f);
        Assert.True(scene.menus.highScoreMenu.activeSelf);
    }

    [Fact]
    public void TheFirstTwoObjectsShownAreCarriedIntoTheNextRoundAndTheOthersAreNotOfferedAgain()
    {
        Play.FirstLaunch();
        var scene = Play.Level(1, 7);
        var shown = Enumerable.Range(1, 4).Select(scene.Listed).ToList();
        FindListed(scene, 4);
        LevelScene.Wait(1.2f);

        SceneManager.UnloadScene(false);
        scene = Play.Level(1, 7);
        // Counts objects whose collider is still enabled, plus those still waiting in
        // hiddenObjectsDictionary, mapped back to scene objects through hiddenObjectName.
        var offered = scene.hiddenObjects.Values.Where(o => o.GetComponent<Collider2D>().enabled).Select(o => o.name)
            .Concat(scene.Field<System.Collections.Generic.Dictionary<string, string>>("hiddenObjectsDictionary").Keys
                .Select(k => scene.hiddenObjects.Values.First(o => o.GetComponent<HiddenObject>().hiddenObjectName == k).name))
            .ToList();
        // Round two offers six objects in all.
        Assert.Equal(6, offered.Count);
        Assert.Contains(shown[0], offered);
        Assert.Contains(shown[1], offered);
        Assert.DoesNotContain(shown[2], offered);
        Assert.DoesNotContain(shown[3], offered);
    }

    [Fact]
    public void TimeAttackEndsAtZeroWithItsPointsSaved()
    {
        Play.FirstLaunch();
        var scene = Play.Level(1, 8);
        FindListed(scene, 1);
        // After one find and 29 s, the clock reads 00:01, so it counts down from about 30 s. Two
        // more seconds take it to zero and end the run.
        LevelScene.Wait(29f);
        Assert.Equal("00:01", scene.timeText.text);
        Assert.False(scene.menus.highScoreMenu.activeSelf);
        LevelScene.Wait(2f);
        Assert.Equal("00:00", scene.timeText.text);
        Assert.True(scene.menus.highScoreMenu.activeSelf);
        // One find in time attack is worth 10000 points.
        Assert.Equal(10000, PlayerPrefs.GetInt("pointsInLevelFiveTA"));
        Assert.Equal(GeneralSettings.coinsAddedOnEndOfLevel, PlayerPrefs.GetInt("coins"));
    }
}
