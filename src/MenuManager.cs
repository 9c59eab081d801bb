using UnityEngine;

/// <summary>
/// Shows one menu at a time out of the menus that the level's controller lists.
/// </summary>
public class MenuManager : MonoBehaviour
{
    [HideInInspector]
    public GameObject[] disabledObjects;
    public Animator highscoreMenuAnimator;

    public void DisableObject(GameObject menu)
    {
        menu.SetActive(false);
    }

    public void ShowMenu(GameObject menu)
    {
        foreach (var other in disabledObjects)
        {
            if (other != menu)
            {
                other.SetActive(false);
            }
        }
        menu.SetActive(true);
    }
}
