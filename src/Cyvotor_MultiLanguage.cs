/*
 * A serializable text in several languages. ToString gives the one for the system language, else
 * the first.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Cyvotor_MultiLanguage
{
    [System.Serializable]
    public class LanguageText
    {
        public SystemLanguage language;
        public string text;
    }

    [SerializeField]
    private List<LanguageText> m_texts = new List<LanguageText>();

    public override string ToString()
    {
        foreach (LanguageText languageText in m_texts)
        {
            if (languageText.language == Application.systemLanguage)
                return languageText.text;
        }

        if (m_texts.Count > 0)
            return m_texts[0].text;

        return string.Empty;
    }
}
