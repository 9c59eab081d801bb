/*
 * Runs the shared play-flow checks for every world and level index that AllModes supplies: pause
 * and resume, hints, the coin video offer, the wrong-tap penalty, the idle hint animation and both
 * timer kinds. Each test calls Start, which resets to a first launch, sets the coins and loads the
 * level. It then drives the scene with Click, Tap, Escape and Wait and reads menus, sounds, the
 * time text and controller fields. AssertTimerRuns is the common check after every resume.
 * TimeAttackModes filters the same list through IsTimeAttack, so both lists follow that one rule.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The play flow that every controller carries its own copy of, run in every level mode.</summary>
public class PlayFlowTests
{
    /// <summary>
    /// Yields (world, level) pairs: world 1 with levels 0 to 8 and world 2 with levels 0 to 9,
    /// nineteen cases in all.
    /// </summary>
    public static IEnumerable<object[]> AllModes() =>
        Enumerable.Range(0, 9).Select(l => new object[] { 1, l }).Concat(Enumerable.Range(0, 10).Select(l => new object[] { 2, l }));

    public static IEnumerable<object[]> TimeAttackModes() => AllModes().Where(m => IsTimeAttack((int)m[0], (int)m[1]));

    /// <summary>
    /// In world 1 the even levels above zero (2, 4, 6, 8) count as time attack, and level 0 does
    /// not. In world 2 the odd levels (1, 3, 5, 7, 9) do. So world 1 level 4 gives true and world 2
    /// level 4 gives false.
    /// </summary>
    static bool IsTimeAttack(int world, int level) => world == 1 ? level > 0 && level % 2 == 0 : level % 2 == 1;

    static LevelScene Start(int world, int level, int coins)
    {
        Play.FirstLaunch();
        // Coins are set after FirstLaunch and before the level loads, so the level starts with
        // exactly this count.
        GeneralSettings.coins = coins;
        return Play.Level(world, level);
    }

    // The timer goes on, one second a second: not stopped, and not run twice.
    static void AssertTimerRuns(LevelScene scene)
    {
        var before = scene.timeText.text;
        LevelScene.Wait(1.05f);
        var after = scene.timeText.text;
        // Waiting 1.05 s must change the text, which shows the clock is not stopped.
        Assert.NotEqual(before, after);
        LevelScene.Wait(1f);
        // A second wait of 1 s must move the clock by exactly one second. Abs lets the same check
        // pass for count-down and count-up clocks. A clock ticking twice would differ by 2.
        Assert.Equal(1, System.Math.Abs(Seconds(scene.timeText.text) - Seconds(after)));
    }

    /// <summary>
    /// Reads "mm:ss" as total seconds, so "01:05" gives 1 * 60 + 5 = 65.
    /// </summary>
    static int Seconds(string time) => int.Parse(time.Split(':')[0]) * 60 + int.Parse(time.Split(':')[1]);

    [Theory, MemberData(nameof(AllModes))]
    public void PauseHidesTheBoardAfterItsAnimationAndResumeGoesOnByButtonOrEscape(int world, int level)
    {
        var scene = Start(world, level, 0);
        // Resumed before the pause animation ends: the clock still goes on once a second.
        scene.Click("pause");
        scene.Click("resume");
        AssertTimerRuns(scene);
        // The first pass pauses and resumes with the buttons, the second with Escape both times.
        foreach (var byEscape in new[] { false, true })
        {
            if (byEscape) LevelScene.Escape(); else scene.Click("pause");
            Assert.True(scene.menus.pauseMenu.activeSelf);
            Assert.True(Advertisement.Banner.isShowing);
            // Waiting 1.1 s lets the pause animation finish, and only after that must the board be
            // hidden. The time text must then stay the same across 2 s.
            LevelScene.Wait(1.1f);
            Assert.False(scene.board.activeSelf);
            Assert.True(scene.sounds["backgroundMenuMusic"].isPlaying);
            Assert.False(scene.sounds["backgroundMusic"].isPlaying);
            var frozen = scene.timeText.text;
            LevelScene.Wait(2f);
            Assert.Equal(frozen, scene.timeText.text);

            if (byEscape) LevelScene.Escape(); else scene.Click("resume");
            Assert.False(Advertisement.Banner.isShowing);
            Assert.True(scene.board.activeSelf);
            Assert.True(scene.sounds["backgroundMusic"].isPlaying);
            AssertTimerRuns(scene);
        }
        // After the last resume a background tap counts as exactly one wrong answer, so taps are
        // live again and none were counted while paused.
        scene.Tap("Background");
        Assert.Equal(1, scene.Field<int>("numberOfWrongAnswers"));
    }

    [Theory, MemberData(nameof(AllModes))]
    public void AHintSpendsCoinsMarksAListedObjectAndGoesAfterItsTime(int world, int level)
    {
        // Starting with exactly coinsForHint coins means one hint leaves zero. That zero is
        // checked in memory and in PlayerPrefs, whose default of -1 would show a missing key.
        var scene = Start(world, level, GeneralSettings.coinsForHint);
        scene.Click("hint");
        Assert.Equal(0, GeneralSettings.coins);
        Assert.Equal(0, PlayerPrefs.GetInt("coins", -1));
        var marker = Assert.Single(GameObject.FindGameObjectsWithTag("Hint"));
        // Gathers the positions of the four listed objects. The marker must match one of them in x
        // and y only, and z is not compared.
        var listed = Enumerable.Range(1, 4).Select(scene.Listed).Select(name => scene.hiddenObjects[name].transform.position);
        Assert.Contains(listed, p => p.x == marker.transform.position.x && p.y == marker.transform.position.y);
        Assert.False(scene.hints.btnHint.interactable);
        LevelScene.Wait(1.6f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Hint"));
    }

    [Theory, MemberData(nameof(AllModes))]
    public void TooFewCoinsOfferTheVideoAndYesOrNoResumesWithTheBoardAndTheTimer(int world, int level)
    {
        foreach (var yes in new[] { true, false })
        {
            // Each answer starts from a fresh level with no coins, so the hint opens the video
            // offer instead of spending.
            var scene = Start(world, level, 0);
            LevelScene.Wait(1.2f);
            scene.Click("hint");
            Assert.True(scene.menus.videoForCoinsMenu.activeSelf);
            Assert.False(scene.board.activeSelf);
            scene.Click(yes ? "yes" : "no");
            // Yes adds 20 coins and no leaves 0. Either way the gameplay menu, board and timer
            // come back, and one listed tap counts one find.
            Assert.Equal(yes ? 20 : 0, GeneralSettings.coins);
            Assert.True(scene.menus.gamePlayMenu.activeSelf);
            Assert.True(scene.board.activeSelf);
            AssertTimerRuns(scene);
            scene.Tap(scene.Listed(1));
            Assert.Equal(1, scene.Field<int>("numberOfHiddenObjects"));
        }
    }

    [Theory, MemberData(nameof(AllModes))]
    public void FiveQuickWrongTapsGiveThePenaltyPauseAndPlayResumesAfterIt(int world, int level)
    {
        var scene = Start(world, level, 0);
        // Five background taps in a row with no waits between them. One frame later the penalty
        // pause must be showing and startGame must be false.
        for (int i = 0; i < 5; i++) scene.Tap("Background");
        LevelScene.Wait(LevelScene.Frame);
        Assert.True(scene.menus.penaltyPauseMenu.activeSelf);
        Assert.False(scene.menus.pauseMenu.activeSelf);
        Assert.False(Variables.startGame);
        // After 3.2 s play is back. The next wrong tap counts as 1, so the five penalty taps are
        // not kept.
        LevelScene.Wait(3.2f);
        Assert.True(scene.menus.gamePlayMenu.activeSelf);
        Assert.False(scene.menus.penaltyPauseMenu.activeSelf);
        Assert.True(Variables.startGame);
        scene.Tap("Background");
        Assert.Equal(1, scene.Field<int>("numberOfWrongAnswers"));
    }

    [Theory, MemberData(nameof(AllModes))]
    public void TheHintButtonAnimatesAfterTenSecondsWithoutAFind(int world, int level)
    {
        var scene = Start(world, level, GeneralSettings.coinsForHint);
        var idle = scene.hints.buttonHintAnimHolder.GetComponent<Animation>();
        // No hint animation at 9.5 s, then exactly one animation and one hintInactivity sound by
        // 10.5 s.
        LevelScene.Wait(9.5f);
        Assert.Equal(0, idle.timesPlayed);
        LevelScene.Wait(1f);
        Assert.Equal(1, idle.timesPlayed);
        Assert.Equal(1, scene.sounds["hintInactivity"].timesPlayed);
    }

    [Theory, MemberData(nameof(TimeAttackModes))]
    public void TheClockSoundsInTheLastFiveSecondsAndTheEndSoundAtZero(int world, int level)
    {
        var scene = Start(world, level, 0);
        // At 23.9 s the clock reads 00:06 with no tick. Five seconds later it reads 00:01 with
        // four ticks, and at 00:00 there are five ticks plus the end sound.
        LevelScene.Wait(23.9f);
        Assert.Equal("00:06", scene.timeText.text);
        Assert.Equal(0, scene.sounds["clock"].timesPlayed);
        LevelScene.Wait(5f);
        Assert.Equal("00:01", scene.timeText.text);
        Assert.Equal(4, scene.sounds["clock"].timesPlayed);
        LevelScene.Wait(2f);
        Assert.Equal("00:00", scene.timeText.text);
        Assert.Equal(5, scene.sounds["clock"].timesPlayed);
        Assert.True(scene.sounds["clockEnd"].timesPlayed > 0);
    }

    [Theory, MemberData(nameof(AllModes))]
    public void TheCountUpTimerShowsMinutesAndSeconds(int world, int level)
    {
        // AllModes also feeds this test, so time-attack indices return at once.
        if (IsTimeAttack(world, level)) return;
        var scene = Start(world, level, 0);
        // At 64.9 s the text reads "01:05", which is 65 seconds by Seconds.
        LevelScene.Wait(64.9f);
        Assert.Equal("01:05", scene.timeText.text);
    }
}
