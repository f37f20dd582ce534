using UnityEngine;

/// <summary>
/// Texts and pictures for the current language. Texts come from the Localization table (column
/// "key", one column per language); a key with no text there shows as itself.
/// </summary>
public static class Localization
{
    /// <summary>
    /// With the default language, CSVReader loads every table from "english/".
    /// </summary>
    public static string language = "DefaultLanguage";

    static CSVReader m_table;
    static string m_tableLanguage;

    public static string Get(string key)
    {
        // The table's folder follows the language, so it is read again after a change.
        if (m_table == null || m_tableLanguage != language)
        {
            m_tableLanguage = language;
            m_table = new CSVReader("Localization");
        }
        string text = m_table.getById(key, language);
        return text == "-1" ? key : text;
    }

    /// <summary>
    /// The picture of the current language: "language/name" from Resources, else the one given.
    /// </summary>
    public static Sprite GetSprite(Sprite sprite, string name)
    {
        if (language == "DefaultLanguage")
        {
            return sprite;
        }
        Sprite local = Resources.Load<Sprite>(language + "/" + name);
        return local != null ? local : sprite;
    }
}
