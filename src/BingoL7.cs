using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class BingoL7
{
    public GameObject bingo;
    public Text bingoMultiplierText;
    public Animator bingoAnimator;

    /// <summary>
    /// Filled at runtime, so hidden; an int matching Animator state hashes, compared against
    /// bingoAnimator's current state.
    /// </summary>
    [HideInInspector]
    public int bingoStateHash;
    /// <summary>
    /// Set once the bingo has played in a game of level nine.
    /// </summary>
    [HideInInspector]
    public bool bingoTrigger;
}
