/*
 * Translates English UI texts into the language given by an LCID. English and null keys are
 * returned as they are. For any other language, the first request reads that language's XML file
 * once, stores it in m_languages, and later lookups use the stored copy. A text with no
 * translation comes back as its English key. A missing or unreadable file gives an empty
 * dictionary that is cached too, so every text stays in English for that instance's lifetime.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Claymore
{
    /// <summary>
    /// The plug-in's texts in the host's language (a Windows LCID). The keys are the English
    /// texts; each translation is Language\{LCID}.xml beside the plug-in.
    /// </summary>
    public class MultiLang
    {
        private const int ENGLISH = 1033;

        private static MultiLang m_instance;

        /// <summary>
        /// The directory comes from the executing assembly's location, not from the process's
        /// working directory.
        /// </summary>
        private string LANGUAGE_XML_DIR = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Language");

        private Dictionary<int, Dictionary<string, string>> m_languages = new Dictionary<int, Dictionary<string, string>>();

        [DllImport("kernel32.dll")]
        public static extern void OutputDebugString(string message);

        public static MultiLang getInstance()
        {
            if (m_instance == null)
            {
                m_instance = new MultiLang();
            }
            return m_instance;
        }

        public string getLanguageString(int iLanguageCode, string strKey)
        {
            if (iLanguageCode == ENGLISH || strKey == null)
            {
                return strKey;
            }

            Dictionary<string, string> texts;
            // Checking and inserting under one lock means each language file is read at most once,
            // even when threads ask for it at the same time.
            lock (m_languages)
            {
                if (!m_languages.TryGetValue(iLanguageCode, out texts))
                {
                    texts = ReadLanguage(iLanguageCode);
                    m_languages[iLanguageCode] = texts;
                }
            }

            string strText;
            // For example, a key absent from 1041.xml returns the key itself, the English text.
            return texts.TryGetValue(strKey, out strText) ? strText : strKey;
        }

        private Dictionary<string, string> ReadLanguage(int iLanguageCode)
        {
            Dictionary<string, string> texts = new Dictionary<string, string>();
            string strPath = Path.Combine(LANGUAGE_XML_DIR, iLanguageCode + ".xml");
            if (!File.Exists(strPath))
            {
                return texts;
            }

            try
            {
                using (FileStream fs = new FileStream(strPath, FileMode.Open, FileAccess.Read))
                {
                    LanguageInfo info = (LanguageInfo)new XmlSerializer(typeof(LanguageInfo)).Deserialize(fs);
                    foreach (LanguageText text in info.textList)
                    {
                        // When keys are duplicated, the later entry wins. An exception partway
                        // through the loop keeps the entries already added.
                        texts[text.strKey] = text.strText;
                    }
                }
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][MultiLang][ReadLanguage] Exception: " + ex.Message.ToString());
            }
            return texts;
        }
    }

    /// <summary>
    /// Expected shape: a LanguageInfo root holding Text elements, each with a Key attribute and the
    /// translation as its element text.
    /// </summary>
    [XmlRoot("LanguageInfo")]
    public class LanguageInfo
    {
        [XmlElement("Text")]
        public List<LanguageText> textList { get; set; }
    }

    public class LanguageText
    {
        [XmlAttribute("Key")]
        public string strKey { get; set; }
        [XmlText]
        public string strText { get; set; }
    }
}
