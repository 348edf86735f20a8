/*
 * Loads the current profile's key assignments and copies them, one key at a time, into the
 * KeyAssignment singleton. LoadProfile takes the profile index from IniHelper and reads that
 * profile through XmlHelper, creating a default profile first when its file is missing.
 * updateSelectedMode takes one key's string fields from the flat list, converts most of them to
 * numbers, and writes them into KeyAssignment's two-dimensional arrays at [i, j]. LoadProfile must
 * run first. Until it does, m_keyAssignmentInfo is null, and updateSelectedMode only logs the
 * resulting exception.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Controls;

namespace Claymore
{
    /// <summary>
    /// The Customize tab: the current profile's key assignments.
    /// </summary>
    public partial class Customize : UserControl
    {
        /// <summary>
        /// The width used to flatten a (i, j) key position into a list index, ROW * i + j; for
        /// example, (2, 3) gives 8 * 2 + 3 = 19.
        /// </summary>
        private const int ROW = 8;

        /// <summary>
        /// Created on the first getInstance call and shared afterwards. The constructor is still
        /// public, so other instances, each with its own profile data, can exist.
        /// </summary>
        private static Customize m_instance = null;

        private KeyAssignmentInfo m_keyAssignmentInfo;

        [DllImport("kernel32.dll")]
        public static extern void OutputDebugString(string message);

        public static Customize getInstance()
        {
            if (m_instance == null)
            {
                m_instance = new Customize();
            }
            return m_instance;
        }

        public Customize()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the current profile's key assignments, made with their defaults the first time.
        /// </summary>
        public void LoadProfile()
        {
            int iProfile = IniHelper.getInstance().getProfileIndex();
            try
            {
                m_keyAssignmentInfo = XmlHelper.getInstance().ReadProfile(iProfile);
            }
            catch (FileNotFoundException)
            {
                // An exception thrown by this second read is not caught by the sibling catch
                // below, so it reaches the caller.
                XmlHelper.getInstance().CreateDefaultProfile(iProfile);
                m_keyAssignmentInfo = XmlHelper.getInstance().ReadProfile(iProfile);
            }
            catch (Exception ex)
            {
                // After any other failure, m_keyAssignmentInfo keeps its earlier value: null on a
                // first load, otherwise the previously read profile.
                OutputDebugString("[Claymore][Customize][LoadProfile] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Puts key (i, j)'s entry of the profile into KeyAssignment.
        /// </summary>
        public void updateSelectedMode(int i, int j)
        {
            try
            {
                // An index outside the list, or a profile that never loaded, throws here; the
                // catch below logs it and leaves KeyAssignment unchanged.
                KeyFunction key = m_keyAssignmentInfo.keyAssignmentList[ROW * i + j];
                KeyAssignment keyAssignment = KeyAssignment.getInstance();
                keyAssignment.iSelectedMode[i, j] = Convert.ToInt32(key.strSelectedMode);
                // The key counts as default exactly when its selected mode is 0.
                keyAssignment.iDefault[i, j] = (keyAssignment.iSelectedMode[i, j] == 0) ? 1 : 0;
                keyAssignment.strKbFunc[i, j] = key.strKeyboardFunc;
                // Convert.ToInt32 turns a null string into 0 but throws on non-numeric text. The
                // fields assigned before the failing one keep their new values, and the fields
                // after it keep their old ones.
                keyAssignment.iKbFuncKeyCode[i, j] = Convert.ToInt32(key.strKeyboardFuncKeyCode);
                keyAssignment.iMsFunc[i, j] = Convert.ToInt32(key.strMouseFunc);
                keyAssignment.iMsFuncKeyCode[i, j] = Convert.ToInt32(key.strMouseFuncKey);
                keyAssignment.iAssignedMacro[i, j] = Convert.ToInt32(key.strAssignedMacro);
                keyAssignment.strAssignedMacroName[i, j] = key.strAssignedMacroName;
                keyAssignment.iLaunch[i, j] = Convert.ToInt32(key.strLaunch);
                keyAssignment.strLaunchProgram[i, j] = key.strLaunchProgram;
                keyAssignment.strLaunchWebsite[i, j] = key.strLaunchWebsite;
                keyAssignment.iMultimedia[i, j] = Convert.ToInt32(key.strMultimedia);
                keyAssignment.iMultimediaKeyCode[i, j] = Convert.ToInt32(key.strMultimediaKeyCode);
                keyAssignment.iWindowsShortcuts[i, j] = Convert.ToInt32(key.strWindowsShortcuts);
                keyAssignment.iDisable[i, j] = Convert.ToInt32(key.strDisable);
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Customize][updateSelectedMode] Exception: " + ex.Message.ToString());
            }
        }
    }
}
