/*
 * Bundles six menu GameObjects and the HighScoreMenu component into one serializable block
 * assigned in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class MenusL7
{
    public GameObject gamePlayMenu;
    public GameObject highScoreMenu;
    public GameObject pauseMenu;
    public GameObject penaltyPauseMenu;
    public GameObject startMenu;
    public GameObject videoForCoinsMenu;
    public HighScoreMenu highScoreMenuScript;
}
