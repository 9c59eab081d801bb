using UnityEngine;
using Xunit;

public class LevelFiveTests
{
    [Fact]
    public void RoundOneIsWonWhenItsFourObjectsAreFound()
    {
        Play.FirstLaunch();
        var scene = Play.Level(1, 7);
        for (int i = 0; i < 4; i++) scene.Tap(scene.Listed(1) ?? scene.Listed(2) ?? scene.Listed(3) ?? scene.Listed(4));
        Play.Wait(1.2f);
        Assert.True(scene.menus.highScoreMenu.activeSelf);
        Assert.Equal(2, GeneralSettings.gameNumberInLevel[7]);
        Assert.Equal(2, PlayerPrefs.GetInt("levelFiveGameNumber"));
        Assert.Equal(GeneralSettings.coinsAddedOnEndOfLevel, PlayerPrefs.GetInt("coins"));
    }
}
