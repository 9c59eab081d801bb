/*
 * Checks language choice and fonts through the Play helper. A first launch maps the device locale
 * to a saved language code, with a German locale giving _ger and a Japanese one falling back to
 * _eng. A later launch keeps the saved code whatever LANG says. A Russian choice puts the Russian
 * font on texts, and ChangeFontForRussian switches back once the saved language changes.
 */
using UnityEngine;
using Xunit;

public class LanguageTests
{
    [Fact]
    public void AFirstLaunchMapsTheDeviceLanguageAndSavesIt()
    {
        Play.FirstLaunch("de_DE");
        var scene = Play.Level(1, 7);
        Assert.Equal("_ger", PlayerPrefs.GetString("choosenLanguage"));
        Assert.Equal("Löwe", LanguageManager.lion);
        // The translated word must reach the scene's own hidden object, not just LanguageManager.
        Assert.Equal("Löwe", scene.hiddenObjects["Object_2"].GetComponent<HiddenObject>().translatedWord);

        Play.FirstLaunch("ja_JP");
        Play.Level(1, 7);
        Assert.Equal("_eng", PlayerPrefs.GetString("choosenLanguage"));
    }

    [Fact]
    public void ALaterLaunchKeepsTheSavedChoiceWhateverTheDeviceSays()
    {
        Play.FirstLaunch("de_DE");
        Play.Level(1, 7);
        // The device language changes only after the first launch has saved _ger, so the check
        // shows the saved choice wins.
        System.Environment.SetEnvironmentVariable("LANG", "ru_RU");
        Play.Relaunch();
        Play.Level(1, 7);
        Assert.Equal("_ger", PlayerPrefs.GetString("choosenLanguage"));
        Assert.Equal("Löwe", LanguageManager.lion);
    }

    [Theory]
    [InlineData(1, 0), InlineData(1, 1), InlineData(1, 3), InlineData(1, 5), InlineData(1, 7)]
    [InlineData(2, 0), InlineData(2, 2), InlineData(2, 4), InlineData(2, 6), InlineData(2, 8)]
    public void RussianSwapsEveryTextToTheRussianFontAndAnotherLanguageSwapsBack(int world, int level)
    {
        Play.FirstLaunch("ru_RU");
        var scene = Play.Level(world, level);
        Assert.Same(scene.russianFont, scene.timeText.font);
        Assert.Same(scene.russianFont, scene.highScorePoints.font);

        PlayerPrefs.SetString("choosenLanguage", "_eng");
        // Re-runs the font swap by name after the saved language becomes _eng.
        scene.controller.SendMessage("ChangeFontForRussian");
        Assert.Same(scene.normalFont, scene.timeText.font);
        Assert.Same(scene.normalFont, scene.highScorePoints.font);
    }
}
