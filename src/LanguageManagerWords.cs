using UnityEngine;

public partial class LanguageManager : MonoBehaviour
{
    public string choosenLanguage;

    // Level five hidden object names, in the order LevelFiveGameX uses (0..43).
    public static string BottleOfChampagne, lion, sword, Figurine, lobster, letterK, wrench, HandDrill;
    public static string bell, book, buddha, anchor, clock, heart, ribbon, BlackUmbrella;
    public static string woodenDoll, hammer, comb, saber, wreath, target, VaseOfRoses, key;
    public static string angels, frenchHorn, mask, firelock, drum, blueVase, backpack, HighVoltageSign;
    public static string record, butterfly, goblet, lemon, rope, playingCards, baseballGlove, sandwich;
    public static string cocktail, bread, Carnation, billiardBall;

    // Resources/Words is tab separated: the header row names the language columns, and each
    // following row starts with the name of the static field it fills.
    public void RefreshTexts()
    {
        string[] rows = Resources.Load<TextAsset>("Words").text.Split('\n');
        int column = System.Array.IndexOf(rows[0].Trim().Split('\t'), choosenLanguage);

        for (int i = 1; i < rows.Length; i++)
        {
            string[] cells = rows[i].Trim().Split('\t');
            if (cells.Length > column)
            {
                typeof(LanguageManager).GetField(cells[0]).SetValue(null, cells[column]);
            }
        }
    }
}
