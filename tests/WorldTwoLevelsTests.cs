/*
 * Plays whole world 2 games to their end. Count-up levels are played by tapping listed objects,
 * time-attack levels by waiting for zero, and level index 6 by tapping in a fixed scene order.
 * Each test then checks the high-score menu and the saved game number, reading the key through
 * PlayerPrefsController.GameNumberKey.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTwoLevelsTests
{
    // Each game script has its own mode test, so every count-up and time-attack index is played.
    [Theory]
    [InlineData(0)]
    [InlineData(2)]
    [InlineData(4)]
    [InlineData(8)]
    public void CountUpIsWonWhenEveryObjectIsFound(int level)
    {
        Play.FirstLaunch();
        var scene = Play.Level(2, level);
        for (int found = 0; found < scene.hiddenObjects.Count; found++)
        {
            // startGame must stay true before every tap, so no find halts play before the last
            // one.
            Assert.True(Variables.startGame);
            scene.Tap(scene.Listed(1) ?? scene.Listed(2) ?? scene.Listed(3) ?? scene.Listed(4));
        }
        LevelScene.Wait(1.2f);
        Assert.True(scene.menus.highScoreMenu.activeSelf);
        Play.Relaunch();
        Assert.Equal(2, GeneralSettings.world2GameNumberInLevel[level]);
        Assert.Equal(GeneralSettings.coinsAddedOnEndOfLevel, GeneralSettings.coins);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(3)]
    [InlineData(5)]
    [InlineData(7)]
    [InlineData(9)]
    public void TimeAttackEndsAtZero(int level)
    {
        Play.FirstLaunch();
        var scene = Play.Level(2, level);
        // At 29 s the clock reads 00:01 and there is no high-score menu yet. By 31.5 s it reads
        // 00:00 and the menu is showing.
        LevelScene.Wait(29);
        Assert.Equal("00:01", scene.timeText.text);
        Assert.False(scene.menus.highScoreMenu.activeSelf);
        LevelScene.Wait(2.5f);
        Assert.Equal("00:00", scene.timeText.text);
        Assert.True(scene.menus.highScoreMenu.activeSelf);
        // The key is built from level + 1, so level index 3 reads GameNumberKey(4).
        Assert.Equal(2, PlayerPrefs.GetInt(PlayerPrefsController.GameNumberKey(level + 1)));
    }

    [Fact]
    public void LevelNineReplacesAFoundWordAndEndsAtTheLastFind()
    {
        Play.FirstLaunch();
        var scene = Play.Level(2, 6);
        // The rest is listed in scene order and the lowest listed object is tapped, so early finds
        // are named like other objects would be if the found-name suffix clashed (Object_1 + 2).
        var controller = (GameControllerLevelNine)scene.controller;
        // order holds each HiddenObject's hiddenObjectName in hiddenObjects order, and the
        // controller's dictionary is rebuilt sorted by that position.
        var order = scene.hiddenObjects.Values.Select(o => o.GetComponent<HiddenObject>().hiddenObjectName).ToList();
        controller.hiddenObjectsDictionary = controller.hiddenObjectsDictionary.OrderBy(e => order.IndexOf(e.Key)).ToDictionary(e => e.Key, e => e.Value);
        for (int found = 0; found < scene.hiddenObjects.Count; found++)
        {
            Assert.False(scene.menus.highScoreMenu.activeSelf);
            var listed = new[] { scene.Listed(1), scene.Listed(2), scene.Listed(3), scene.Listed(4) };
            // Taps the first object in scene order that appears in any of the four slots.
            var tapped = scene.hiddenObjects.Keys.First(listed.Contains);
            scene.Tap(tapped);
            // After the tap, the found name must be gone from every slot.
            Assert.DoesNotContain(tapped, new[] { scene.Listed(1), scene.Listed(2), scene.Listed(3), scene.Listed(4) });
        }
        // The high-score menu must be up straight after the last find, with no wait.
        Assert.True(scene.menus.highScoreMenu.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt(PlayerPrefsController.GameNumberKey(7)));
    }
}
