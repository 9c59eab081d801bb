/*
 * Groups hint references, two timing values and two animators with their state numbers into one
 * serializable block edited in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class HintL7
{
    public GameObject hint;
    public Button btnHint;
    /// <summary>
    /// Public, so still serialized, just hidden in the Inspector.
    /// </summary>
    [HideInInspector]
    public bool hintOn;
    public GameObject buttonHintAnimHolder;
    public float hintInactivityTime;
    public float hintDisableTime;

    [HideInInspector]
    public int lostCoinsState;
    [HideInInspector]
    public int buyCoinsState;

    public Animator lostCoinsAnimator;
    public Animator buyCoinsAnimator;
}
