/*
 * Reads and writes INI settings through the Win32 profile-string calls, against files in a
 * Config_Claymore folder beside the running assembly. One shared instance holds the current paths:
 * a fixed config file, plus a profile file and a customize-effect profile file whose paths are set
 * only when the matching index setter is called. Until then, profile reads return an empty string
 * and profile writes do nothing. Reads fall back to "0" when a key is missing, and a default
 * routine fills profile1.ini with lighting values and a grid of key-assignment sections.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace Claymore
{
    public class IniHelper
    {
        public IniHelper()
        {
        }

        /// <summary>
        /// Created on the first getInstance call; the public constructor still lets separate
        /// instances exist, each with its own index and paths.
        /// </summary>
        private static IniHelper m_instance;

        /// <summary>
        /// Built once per instance from the assembly's folder with backslash separators, so the
        /// path is in Windows form.
        /// </summary>
        private string CONFIG_INI_PATH = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)
                                        + "\\Config_Claymore\\config.ini";

        private string PROFILE_INI_DIR = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)
                                        + "\\Config_Claymore\\";
        /// <summary>
        /// Stays empty until setProfileIndex runs; the empty string is what makes getProfile and
        /// setProfile skip their work.
        /// </summary>
        private string PROFILE_INI_PATH = string.Empty;
        private string CE_PROFILE_INI_PATH = string.Empty;

        /// <summary>
        /// -1 means no index has been chosen; both index setters write this one field, so the last
        /// call wins, e.g. setProfileIndex(2) then setCEProfileIndex(5) makes getProfileIndex
        /// return 5 while the profile path still names profile2.ini.
        /// </summary>
        private int m_iProfileIndex = -1;

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern int WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Returns the same instance on every call after the first.
        /// </summary>
        public static IniHelper getInstance()
        {
            if (m_instance == null)
            {
                m_instance = new IniHelper();
            }
            return m_instance;
        }

        public string getConfig(string strSection, string strKey)
        {
            StringBuilder temp = new StringBuilder(512);
            // The 512-character buffer caps the length of the returned value; a missing key or
            // file yields "0", so a stored "0" and an absent key read the same, and the call's
            // result count is ignored.
            GetPrivateProfileString(strSection, strKey, "0", temp, 512, CONFIG_INI_PATH);
            return temp.ToString();
        }

        public void setConfig(string strSection, string strKey, string strValue)
        {
            // The API's return value is dropped, so a failed write goes unnoticed by callers.
            WritePrivateProfileString(strSection, strKey, strValue, CONFIG_INI_PATH);
        }

        public int getProfileIndex()
        {
            return m_iProfileIndex;
        }

        public void setProfileIndex(int index)
        {
            m_iProfileIndex = index;
            // No range check on index, e.g. 3 gives "...\Config_Claymore\profile3.ini" and -1
            // gives "profile-1.ini".
            PROFILE_INI_PATH = PROFILE_INI_DIR + "profile" + index + ".ini";
        }

        public void setCEProfileIndex(int index)
        {
            m_iProfileIndex = index;
            // For example index 1 gives the file name "Customize Effect profile1.ini", spaces
            // included.
            CE_PROFILE_INI_PATH = PROFILE_INI_DIR + "Customize Effect profile" + index + ".ini";
        }

        public string getProfile(string strSection, string strKey)
        {
            // With no profile chosen this returns "", which differs from the "0" default returned
            // for a missing key once a path exists.
            if (PROFILE_INI_PATH == null || PROFILE_INI_PATH.Equals(""))
            {
                return "";
            }
            StringBuilder temp = new StringBuilder(512);
            GetPrivateProfileString(strSection, strKey, "0", temp, 512, PROFILE_INI_PATH);
            return temp.ToString();
        }

        public string getCEProfile(string strSection, string strKey)
        {
            if (CE_PROFILE_INI_PATH == null || CE_PROFILE_INI_PATH.Equals(""))
            {
                return "";
            }
            StringBuilder temp = new StringBuilder(512);
            GetPrivateProfileString(strSection, strKey, "0", temp, 512, CE_PROFILE_INI_PATH);
            return temp.ToString();
        }

        public void setProfile(string strSection, string strKey, string strValue)
        {
            // Writes before setProfileIndex are dropped without any signal.
            if (PROFILE_INI_PATH == null || PROFILE_INI_PATH.Equals(""))
            {
                return;
            }
            WritePrivateProfileString(strSection, strKey, strValue, PROFILE_INI_PATH);
        }

        public void setCEProfile(string strSection, string strKey, string strValue)
        {
            if (CE_PROFILE_INI_PATH == null || CE_PROFILE_INI_PATH.Equals(""))
            {
                return;
            }
            WritePrivateProfileString(strSection, strKey, strValue, CE_PROFILE_INI_PATH);
        }

        /// <summary>
        /// Always targets profile1.ini whatever index is current, overwriting any values already
        /// stored under these keys.
        /// </summary>
        public void CreateDefaultIni()
        {
            /** Lighting **/
            WritePrivateProfileString("Lighting", "Effect", "0", PROFILE_INI_DIR + "profile1.ini");
            // Default lighting colour is red: 255, 0, 0.
            WritePrivateProfileString("Lighting", "ColorR", "255", PROFILE_INI_DIR + "profile1.ini");
            WritePrivateProfileString("Lighting", "ColorG", "0", PROFILE_INI_DIR + "profile1.ini");
            WritePrivateProfileString("Lighting", "ColorB", "0", PROFILE_INI_DIR + "profile1.ini");
            WritePrivateProfileString("Lighting", "Random", "0", PROFILE_INI_DIR + "profile1.ini");

            /** Key Assignment **/
            for (int iRow = 0; iRow < 16; iRow++)
            {
                // 16 rows by 8 columns give 128 sections named row first, e.g.
                // "KeyAssignment-3,5", each receiving fourteen keys, so the loop issues 1792
                // separate writes that each reopen the file.
                for (int iCol = 0; iCol < 8; iCol++)
                {
                    //-- Keyboard Function
                    WritePrivateProfileString("KeyAssignment-" + iRow + "," + iCol
                                            , "Keyboard Func", ""
                                            , PROFILE_INI_DIR + "profile1.ini");
                    // Code and selection fields default to -1, text fields such as names and paths
                    // default to empty, and the Disable and Selected Mode flags default to 0.
                    WritePrivateProfileString("KeyAssignment-" + iRow + "," + iCol
                                            , "Keyboard Func-Key Code", "-1"
                                            , PROFILE_INI_DIR + "profile1.ini");

                    //-- Mouse Functuion
                    WritePrivateProfileString("KeyAssignment-" + iRow + "," + iCol
                                            , "Mouse Func", "-1"
                                            , PROFILE_INI_DIR + "profile1.ini");
                    WritePrivateProfileString("KeyAssignment-" + iRow + "," + iCol
                                            , "Mouse Func-Key Code", "-1"
                                            , PROFILE_INI_DIR + "profile1.ini");

                    //-- Marco
                    WritePrivateProfileString("KeyAssignment-" + iRow + "," + iCol
                                            , "Assigned Macro", "-1"
                                            , PROFILE_INI_DIR + "profile1.ini");
                    WritePrivateProfileString("KeyAssignment-" + iRow + "," + iCol
                                            , "Assigned Macro Name", ""
                                            , PROFILE_INI_DIR + "profile1.ini");

                    //-- Launch
                    WritePrivateProfileString("KeyAssignment-" + iRow + "," + iCol
                                            , "Launch", "-1"
                                            , PROFILE_INI_DIR + "profile1.ini");
                    WritePrivateProfileString("KeyAssignment-" + iRow + "," + iCol
                                            , "Launch-Program", ""
                                            , PROFILE_INI_DIR + "profile1.ini");
                    WritePrivateProfileString("KeyAssignment-" + iRow + "," + iCol
                                            , "Launch-Website", ""
                                            , PROFILE_INI_DIR + "profile1.ini");

                    //-- Multimedia
                    WritePrivateProfileString("KeyAssignment-" + iRow + "," + iCol
                                            , "Multimedia", "-1"
                                            , PROFILE_INI_DIR + "profile1.ini");
                    WritePrivateProfileString("KeyAssignment-" + iRow + "," + iCol
                                            , "Multimedia-Key Code", "-1"
                                            , PROFILE_INI_DIR + "profile1.ini");

                    //-- Windows Shortcuts
                    WritePrivateProfileString("KeyAssignment-" + iRow + "," + iCol
                                            , "Windows Shortcuts", "-1"
                                            , PROFILE_INI_DIR + "profile1.ini");

                    //-- Disable
                    WritePrivateProfileString("KeyAssignment-" + iRow + "," + iCol
                                            , "Disable", "0"
                                            , PROFILE_INI_DIR + "profile1.ini");

                    //-- Keyboard Funtions Mode Selection
                    WritePrivateProfileString("KeyAssignment-" + iRow + "," + iCol
                                            , "Selected Mode", "0"
                                            , PROFILE_INI_DIR + "profile1.ini");
                }
            }
        }
    }
}
