using UnityEngine;

/// <summary>
/// A hidden object of a level: the name that its controller knows it by, and the word shown in
/// the item list.
/// </summary>
public class HiddenObject : MonoBehaviour
{
    public string hiddenObjectName;
    public string translatedWord;
}
