/*
 * Plays whole world 1 games to their end and checks what gets saved. Count-up levels are played by
 * tapping listed objects until all are found, and time-attack levels by waiting out the clock.
 * Then the high-score menu, saved points, coins and the per-level game number are checked, some
 * after Relaunch. A third test checks scoring, list refill and wrong taps.
 */
using UnityEngine;
using Xunit;

public class WorldOneLevelsTests
{
    [Theory]
    [InlineData(0, "levelOneGameNumber", "pointsInLevelOne")]
    [InlineData(1, "levelTwoGameNumber", "pointsInLevelTwo")]
    [InlineData(3, "levelThreeGameNumber", "pointsInLevelThree")]
    [InlineData(5, "levelFourGameNumber", "pointsInLevelFour")]
    public void CountUpGameIsWonWhenEveryObjectIsFound(int level, string gameNumberKey, string pointsKey)
    {
        Play.FirstLaunch();
        var scene = Play.Level(1, level);
        // Taps the first non-null listed slot until the found count reaches the number of hidden
        // objects.
        while (scene.Field<int>("numberOfHiddenObjects") < scene.hiddenObjects.Count)
            scene.Tap(scene.Listed(1) ?? scene.Listed(2) ?? scene.Listed(3) ?? scene.Listed(4));
        LevelScene.Wait(1.2f);
        Assert.True(scene.menus.highScoreMenu.activeSelf);
        Assert.Equal(scene.Field<int>("pointsSum"), PlayerPrefs.GetInt(pointsKey));
        // Relaunch reloads the saved state, so the game number and coins that follow are the
        // stored values.
        Play.Relaunch();
        Assert.Equal(2, GeneralSettings.gameNumberInLevel[level]);
        Assert.Equal(2, PlayerPrefs.GetInt(gameNumberKey));
        Assert.Equal(GeneralSettings.coinsAddedOnEndOfLevel, GeneralSettings.coins);
    }

    [Theory]
    [InlineData(2, "pointsInLevelTwoTA")]
    [InlineData(4, "pointsInLevelThreeTA")]
    [InlineData(6, "pointsInLevelFourTA")]
    public void TimeAttackGameEndsAtZero(int level, string pointsKey)
    {
        Play.FirstLaunch();
        var scene = Play.Level(1, level);
        // One find is worth 10000 points, and the clock then runs out within 31.5 s.
        scene.Tap(scene.Listed(1));
        LevelScene.Wait(31.5f);
        Assert.Equal("00:00", scene.timeText.text);
        Assert.True(scene.menus.highScoreMenu.activeSelf);
        Assert.Equal(10000, PlayerPrefs.GetInt(pointsKey));
        Assert.Equal(GeneralSettings.coinsAddedOnEndOfLevel, PlayerPrefs.GetInt("coins"));
        // Time-attack game numbers use index level - 1, so level 2 reads index 1.
        Assert.Equal(1, GeneralSettings.gameNumberInLevel[level - 1]);
    }

    [Fact]
    public void ListedTapScoresAndRefillsAndBackgroundTapIsWrong()
    {
        Play.FirstLaunch();
        var scene = Play.Level(1, 1);
        string word = scene.items.item1text.text;
        // The first find scores 10000 and refills slot 1 with a new word. The second find brings
        // the total to 30000.
        scene.Tap(scene.Listed(1));
        Assert.Equal(10000, scene.Field<int>("pointsSum"));
        Assert.NotEqual(word, scene.items.item1text.text);
        scene.Tap(scene.Listed(1));
        Assert.Equal(30000, scene.Field<int>("pointsSum"));
        // A background tap adds a wrong answer but no find, so the find count stays at 2.
        scene.Tap("Background");
        Assert.Equal(1, scene.Field<int>("numberOfWrongAnswers"));
        Assert.Equal(2, scene.Field<int>("numberOfHiddenObjects"));
    }
}
