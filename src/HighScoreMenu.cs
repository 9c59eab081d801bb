using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu shown when a game is finished: its points and the coins.
/// </summary>
public class HighScoreMenu : MonoBehaviour
{
    public Text pointsText;
    public Text coinsText;

    void Start()
    {
        FinishHolderInHighScoreMenu();
    }

    public void FinishHolderInHighScoreMenu()
    {
        int points = GeneralSettings.currentWorld == 2 ? GeneralSettings.world2PointsSum : GeneralSettings.pointsSum;
        pointsText.text = points.ToString();
        coinsText.text = GeneralSettings.coins.ToString();
    }
}
