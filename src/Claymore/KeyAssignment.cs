using System.Runtime.CompilerServices;

namespace Claymore
{
	public class KeyAssignment
	{
		public static KeyAssignment getInstance()
		{
			KeyAssignment result;
			if ((result = KeyAssignment.m_instance) == null)
			{
				result = (KeyAssignment.m_instance = new KeyAssignment());
			}
			return result;
		}

		private const int COL = 16;

		private const int ROW = 8;

		private static KeyAssignment m_instance;

		public int[,] iDefault = new int[16, 8];

		public string[,] strKbFunc = new string[16, 8];

		public int[,] iKbFuncKeyCode = new int[16, 8];

		public int[,] iMsFunc = new int[16, 8];

		public int[,] iMsFuncKeyCode = new int[16, 8];

		public int[,] iAssignedMacro = new int[16, 8];

		public string[,] strAssignedMacroName = new string[16, 8];

		public int[,] iLaunch = new int[16, 8];

		public string[,] strLaunchProgram = new string[16, 8];

		public string[,] strLaunchWebsite = new string[16, 8];

		public int[,] iMultimedia = new int[16, 8];

		public int[,] iMultimediaKeyCode = new int[16, 8];

		public int[,] iWindowsShortcuts = new int[16, 8];

		public int[,] iDisable = new int[16, 8];

		public int[,] iSelectedMode = new int[16, 8];
	}
}
