using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pause forced by five quick wrong taps: a short countdown on the menu, then play resumes
/// through the level's controller.
/// </summary>
public class PenaltyPauseMenu : MonoBehaviour
{
    public GameObject gameController;
    public Text countdownText;
    public int penaltySeconds = 3;

    // Run again by the controller each time the penalty is given, so the countdown starts over.
    void Start()
    {
        StopAllCoroutines();
        StartCoroutine(Countdown());
    }

    IEnumerator Countdown()
    {
        for (int second = penaltySeconds; second > 0; second--)
        {
            countdownText.text = second.ToString();
            yield return new WaitForSeconds(1f);
        }
        gameController.SendMessage("ResumeGame");
    }
}
