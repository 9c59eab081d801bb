/*
 * Serializable reference groups, set in the Inspector and used by both level controllers: penalty
 * and high-score menu scripts, the four item slots, the combo bar with its multiplier flags, and
 * the game board.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ScriptsL7
{
    public HighScoreMenu highScoreScript;
    public PenaltyPauseMenu penaltyPauseMenuScript;
}
[System.Serializable]
public class ItemsL7
{
    public Image item1, item2, item3, item4;
    public Text item1text, item2text, item3text, item4text;
    public GameObject item1AnimHolder, item2AnimHolder, item3AnimHolder, item4AnimHolder;
}
[System.Serializable]
public class CombosL7
{
    public Image comboFull;
    [HideInInspector]
    public bool combo2x, combo3x, combo4x, combo5x, combo6x;
}
[System.Serializable]
public class GamesL7
{
    public GameObject game1;
}
