/*
 * Keeps a single instance that survives scene loads and, on its first Awake, settles on a language
 * suffix string. The suffix comes from PlayerPrefs if one was stored; otherwise it is derived from
 * the system language and then stored. RefreshTexts runs only after the suffix is set.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class LanguageManager : MonoBehaviour
{
    public static LanguageManager Instance;
    public SystemLanguage systemLanguage;

    void Awake()
    {
        // A later copy is destroyed at once, so Instance keeps the first object and its state.
        if (Instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;

            // A stored suffix wins over the system language on every later launch.
            if (PlayerPrefs.HasKey("choosenLanguage")){
                choosenLanguage = PlayerPrefs.GetString("choosenLanguage");
            }
            else{
                systemLanguage = Application.systemLanguage;

                // Maps the system language to a suffix; for example, German gives "_ger".
                switch (systemLanguage) 
                {
                    case SystemLanguage.English:
                        choosenLanguage = "_eng";
                        break;
                    case SystemLanguage.German:
                        choosenLanguage = "_ger";
                        break;
                    case SystemLanguage.French:
                        choosenLanguage = "_fra";
                        break;
                    case SystemLanguage.Italian:
                        choosenLanguage = "_ita";
                        break;
                    case SystemLanguage.Spanish:
                        choosenLanguage = "_esp";
                        break;
                    case SystemLanguage.Portuguese:
                        choosenLanguage = "_por";
                        break;
                    case SystemLanguage.Turkish:
                        choosenLanguage = "_tur";
                        break;
                    case SystemLanguage.SerboCroatian:
                        choosenLanguage = "_srb";
                        break;
                    case SystemLanguage.Russian:
                        choosenLanguage = "_rus";
                        break;
                    case SystemLanguage.Polish:
                        choosenLanguage = "_pol";
                        break;      
                    // Any unlisted language, such as Japanese, falls back to "_eng".
                    default:
                        choosenLanguage = "_eng";
                        break;
                }

                // Storing the suffix means detection runs only while the key is absent.
                PlayerPrefs.SetString("choosenLanguage", choosenLanguage);
                PlayerPrefs.Save();

            }

            // Both branches have set choosenLanguage by this point.
            RefreshTexts();

            Debug.Log("Chosen Language iz Language Manager: " + choosenLanguage);
        }
    }
}
