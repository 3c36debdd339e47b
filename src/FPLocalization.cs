/*
 * Loads a language's string table from an XML TextAsset into a singleton, then answers key lookups
 * and turns digits into localized ones. Awake keeps the first instance and gets an ISO code from
 * forceLanguage or the system language. It sets the static font flags for Arabic and some Asian
 * codes and loads the language file, falling back to the default one. It then fills TextStrings
 * and ArrayStrings and picks a font through FontCleanup. Start then sets the Arabic or the normal
 * font on Config.guiskin. Arabic text is shaped with ArabicFixer at load time, so lookups give
 * back shaped strings.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

using System;
using System.Text.RegularExpressions;

using ArabicSupport;

public class FPLocalization : MonoBehaviour
{

    // Singleton Pattern
    public static FPLocalization Instance;

    public bool replaceTest = false;
    /// <summary>
    /// Set only to true, in Awake, for ar, ko, ja or zh; being static, it is shared by all code and
    /// never cleared here.
    /// </summary>
    public static bool laterByLater = false;
    /// <summary>
    /// Set true in Awake for ar; Start reads it to pick arabicFont over normFont.
    /// </summary>
    public static bool replaceFonts = false;

    public string LocalizationPath = "Localization/values";
    public string LocalizationFile = "strings";
    /// <summary>
    /// Takes a language name as GetISOLanguage expects, such as "French", not an ISO code; "fr"
    /// would fall through to "en". Empty means use the system language.
    /// </summary>
    public string forceLanguage = string.Empty;

    /// <summary>
    /// Keyed by the first attribute of each string element, whatever that attribute is called.
    /// </summary>
    Dictionary<string, string> _TextStrings = new Dictionary<string, string>();

    public Dictionary<string, string> TextStrings
    {
        get { return _TextStrings; }
        private set { _TextStrings = value; }
    }

    /// <summary>
    /// Lists keep child order; the "numbers" entry must hold the ten digit forms at indices 0 to 9
    /// for the number methods.
    /// </summary>
    Dictionary<string, List<string>> _ArrayStrings = new Dictionary<string, List<string>>();

    public Dictionary<string, List<string>> ArrayStrings
    {
        get { return _ArrayStrings; }
        private set { _ArrayStrings = value; }
    }

    /// <summary>
    /// Indexed by SelectedFontID: 0 general, 1 tr, 2 ar, 3 ko, 4 th, so it needs at least five
    /// entries when th is chosen; FontCleanup empties it after picking.
    /// </summary>
    public List<Font> LocalizedFonts = new List<Font>();
    public Font arabicFont; // to be used in arabic, chinese and other fonts
    public Font normFont; // to serve present, norm and latin characters (upper and lower)
    Font LocalizedFont;

    private int _SelectedFontID;
    public int SelectedFontID
    {
        get { return _SelectedFontID; }
        set { _SelectedFontID = value; }
    }
    
    string _ISOLanguage;
    public string ISOLanguage
    {
        get { return _ISOLanguage; }
        set { _ISOLanguage = value; }
    }
    
    public string GetTS(string RequestedString)
    {
        string result = "?";

        // TryGetValue sets result to null on a miss, so "?" has to be assigned again for missing
        // keys.
        if (!TextStrings.TryGetValue(RequestedString, out result))
            result = "?";

        return result;
    }

    /// <summary>
    /// Gives "?" when the array name is unknown or ID is at or past the end of the list.
    /// </summary>
    public string GetAS(string RequestedString, int ID)
    {
        if (ArrayStrings.ContainsKey(RequestedString))
        {
            if (ArrayStrings[RequestedString].Count > ID)
            {
                return ArrayStrings[RequestedString][ID];
            }
            else
                return "?";
        }
        else
            return "?";
    }

    /// <summary>
    /// Each numeric overload formats with ToString under the current culture, so the signs and
    /// separators it yields are copied through unchanged.
    /// </summary>
    public string NumberToLocalizedString(int input)
    {
        return NumberToLocalizedString(input.ToString());
    }

    public string NumberToLocalizedString(float input)
    {
        return NumberToLocalizedString(input.ToString());
    }

    public string NumberToLocalizedString(double input)
    {
        return NumberToLocalizedString(input.ToString());
    }

    public string NumberToLocalizedString(long input)
    {
        return NumberToLocalizedString(input.ToString());
    }

    public string NumberToLocalizedString(string input)
    {
        // Every digit is swapped for the first character of its "numbers" entry, and other
        // characters are copied; "12.5" becomes entries 1, 2, '.', 5. It reads the static
        // Instance, not this object, and throws KeyNotFoundException if no "numbers" array was
        // loaded.
        System.Text.StringBuilder sb = new System.Text.StringBuilder(input.Length);
        // Setting Length pads with null characters so each slot can be written by index; the
        // output is always as long as the input.
        sb.Length = input.Length;
        for (int i = 0; i < sb.Length; i++)
        {

            if (Char.IsDigit(input[i]))
            {
                string c = Instance.ArrayStrings["numbers"][int.Parse(input[i].ToString())];
                sb[i] = c[0];
            }
            else
            {
                sb[i] = input[i];
            }
        }
        return sb.ToString();
    }

    void Start()
    {
        // Start runs after Awake has set replaceFonts, so the choice follows the resolved
        // language; the guiskin must define the three named styles.
        if (replaceFonts)
        {
            Config.guiskin.font = arabicFont;
            Config.guiskin.label.font = arabicFont;
            // toasts and things like that
            Config.guiskin.GetStyle("GameLabelSpeed").font = arabicFont;
            Config.guiskin.GetStyle("GameLabelDist").font = arabicFont;
            Config.guiskin.GetStyle("GameLabelMission").font = arabicFont;
        }
        else
        {
            Config.guiskin.font = normFont;
            Config.guiskin.label.font = normFont;
            // toasts and things like that
            Config.guiskin.GetStyle("GameLabelSpeed").font = normFont;
            Config.guiskin.GetStyle("GameLabelDist").font = normFont;
            Config.guiskin.GetStyle("GameLabelMission").font = normFont;
        }
    }

    void Awake()
    {
        // The first instance wins; any later one destroys its whole GameObject and returns before
        // loading anything.
        if (!Instance)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        // Any non-empty forceLanguage overrides Application.systemLanguage, whose enum names
        // ("Arabic", "German") match the switch in GetISOLanguage.
        if (forceLanguage != string.Empty)
            ISOLanguage = GetISOLanguage(forceLanguage);
        else
            ISOLanguage = GetISOLanguage(Application.systemLanguage.ToString());

        if (ISOLanguage == "ar")
        {
            replaceFonts = true;
        }

        // this part is for "Later-By-Later" torturing technique dear

        if (ISOLanguage == "ar" | ISOLanguage == "ko" | ISOLanguage == "ja" | ISOLanguage == "zh")
        {
            laterByLater = true;
        }


        // With the defaults and French this loads "Localization/values-fr/strings"; Resources.Load
        // gives null when absent, and then the unsuffixed "Localization/values/strings" is tried,
        // which must exist for LoadXml below.
        TextAsset xmlAsset = Resources.Load(LocalizationPath + "-" + ISOLanguage + "/" + LocalizationFile, typeof (TextAsset)) as TextAsset;
        Debug.Log(string.Empty + LocalizationPath + "/" + LocalizationFile);
        if (!xmlAsset)
        {
            xmlAsset = Resources.Load(LocalizationPath + "/" + LocalizationFile, typeof (TextAsset)) as TextAsset;

        }
        XmlReaderSettings settings = new XmlReaderSettings();

        //we don't want comments from the file
        settings.IgnoreComments = true;

        //create a new document using the XmlDocument class
        XmlDocument doc = new XmlDocument();
        // With no resolver, no external DTD or entity is fetched while the text is parsed.
        doc.XmlResolver = null;

        //load the xml from the xml file
        doc.LoadXml(xmlAsset.text);


        // Exact tag-name matches across the whole document, so "string-array" elements are not
        // picked up by the first list and their children are read separately.
        XmlNodeList stringNodes = doc.GetElementsByTagName("string");
        XmlNodeList arrayNodes = doc.GetElementsByTagName("string-array");

        foreach (XmlNode node in stringNodes)
        {
            try
            {
                if (node.NodeType != XmlNodeType.Comment)
                {
                    // Arabic values are shaped with ArabicFixer, except the "toastRate" key, which
                    // is stored as it is.
                    if (ISOLanguage != "ar" || node.Attributes[0].Value == "toastRate")
                    {
                        // Dictionary.Add throws ArgumentException on a duplicate key; the catch
                        // below logs it and keeps the first value.
                        TextStrings.Add(node.Attributes[0].Value, UnescapeString(node.InnerText));
                    }
                    else
                    {
						
                        TextStrings.Add(node.Attributes[0].Value, ArabicFixer.Fix(UnescapeString(node.InnerText), true, true));
                    }
                }
            }
            catch (ArgumentException e)
            {
                Debug.Log(e.Message + " - " + node.Attributes[0].Value);
            }
        }

        foreach (XmlNode arrayNode in arrayNodes)
        {
            if (arrayNode.NodeType != XmlNodeType.Comment)
            {
                List<string> items = new List<string>();
                foreach (XmlNode item in arrayNode.ChildNodes)
                {
                    if (item.NodeType != XmlNodeType.Comment)
                    {
                        if (ISOLanguage != "ar")
                        {

                            // Array items are trimmed before unescaping; plain string values are
                            // not.
                            items.Add(UnescapeString(item.InnerText.Trim()));
                        }
                        else
                        {

                            // For Arabic, array items use ArabicFixer.Fix's one-argument form,
                            // unlike the three-argument call for strings.
                            items.Add(ArabicFixer.Fix(UnescapeString(item.InnerText.Trim())));
                        }
                    }
                }
                // A duplicate array name throws here with no catch, which ends Awake before
                // FontCleanup runs.
                this.ArrayStrings.Add(arrayNode.Attributes[0].Value, items);
            }
        }


        // Must come after ISOLanguage is set, since the font is chosen from it.
        FontCleanup();
    }

    public string LocalizedNumbers(int inNumbers)
    {
        return LocalizedNumbers(inNumbers.ToString());
    }

    public string LocalizedNumbers(float inNumbers)
    {
        return LocalizedNumbers(inNumbers.ToString());
    }

    /// <summary>
    /// Unlike NumberToLocalizedString, this appends the whole "numbers" entry and reads this
    /// instance's table; "42" becomes numbers[4] followed by numbers[2].
    /// </summary>
    public string LocalizedNumbers(string inNumbers)
    {
        string localized = string.Empty;

        for (int i = 0; i < inNumbers.Length; i++)
        {
            if (char.IsDigit(inNumbers[i]))
            {
                localized += ArrayStrings["numbers"][int.Parse(inNumbers[i].ToString())];
            }
            else
            {
                localized += inNumbers[i];
            }
        }
        return localized;
    }

    string UnescapeString(string input)
    {
        return Regex.Unescape(input).Replace("%26", "&");
    }

    string GetISOLanguage(string Language)
    {
        string result = string.Empty;

        // Matching ignores case; any unlisted name, or an empty one, becomes "en", and "debug"
        // maps to itself.
        switch (Language.ToLower())
        {
			case ("arabic"):
                result = "ar";
                break;
            // All three Chinese variants share the "zh" code and so one file.
            case ("chinesesimplified"):
			case ("chinesetraditional"):
			case ("chinese"):
                result = "zh";
                break;
            case ("english"):
                result = "en";
                break;
            case ("french"):
				result = "fr";
                break;
            case ("german"):
                result = "de";
                break;
            case ("indonesian"):
                result = "id";
                break;
            case ("italian"):
                result = "it";
                break;
            case ("japanese"):
                result = "ja";
                break;
            case ("korean"):
                result = "ko";
                break;
            case ("polish"):
                result = "pl";
                break;
			case ("portuguese"):
                result = "pt";
                break;
            case ("russian"):
                result = "ru";
                break;
			case ("spanish"):
                result = "es";
                break;
            case ("thai"):
                result = "th";
                break;
            case ("turkish"):
                result = "tr";
                break;
            case ("ukrainian"):
                result = "uk";
                break;
            case ("debug"):
                result = "debug";
                break;
            default:
                result = "en";
                break;
        }
        return result;
    }

    public void FontCleanup()
    {
        // With no fonts assigned, LocalizedFont stays null and GetFont returns null.
        if (LocalizedFonts.Count <= 0) return;

        // Every code other than tr, ar, ko and th, including the default case, ends at font 0.
        switch (ISOLanguage.ToLower())
        {
            case ("af"):
            case ("eu"):
            case ("be"):
            case ("bg"):
            case ("ca"):
            case ("zh"):
            case ("cs"):
            case ("da"):
            case ("nl"):
            case ("en"):
            case ("et"):
            case ("fo"):
            case ("fl"):
            case ("fr"):
            case ("de"):
            case ("el"):
            case ("he"):
            case ("is"):
            case ("id"):
            case ("ja"):
            case ("lv"):
            case ("lt"):
            case ("nb"):
            case ("pl"):
            case ("pt"):
            case ("ro"):
            case ("ru"):
            case ("sh"):
            case ("sk"):
            case ("si"):
            case ("es"):
            case ("sv"):
            case ("uk"):
            case ("vo"):
            case ("hu"):
            case ("it"):
                SelectedFontID = 0;
                break;
            case ("tr"):
                SelectedFontID = 1;
                break;
            case ("ar"):
                SelectedFontID = 2;
                break;
            case ("ko"):
                SelectedFontID = 3;
                break;
            case ("th"):
                SelectedFontID = 4;
                break;
            default:
                SelectedFontID = 0;
                break;
        }

        LocalizedFont = LocalizedFonts[SelectedFontID];
        // After the list is cleared, a later FontCleanup call returns at once and keeps the font
        // already chosen.
        LocalizedFonts.Clear();
    }

    public Font GetFont()
    {
        return LocalizedFont;
    }
}
