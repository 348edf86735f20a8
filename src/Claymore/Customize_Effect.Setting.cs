/*
 * Holds the list of effect names offered by the control, plus a private per-effect settings record
 * whose fields all start with fixed defaults.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.Windows.Media;

namespace Claymore
{
    /// <summary>
    /// Interaction logic for Customize_Effect.xaml
    /// </summary>
    public partial class Customize_Effect : UserControl
    {
        /// <summary>
        /// Public and static, so one array is shared by every instance, and any caller can reassign
        /// its entries.
        /// </summary>
        public static string[] EFFECT = { "Static", "Breathing", "Color Cycle", "Wave", "Ripple", "Reactive", "Starry Night", "Quicksand" };

        /// <summary>
        /// Plain field container with no methods; each new instance gets its own default arrays.
        /// </summary>
        private class Setting
        {
            public bool bRandom = false;
            public int iDirection = 0;
            public int iType1_ColorOrPattern = 0;
            public int iType2_ColorOrRandom = 0;
            public int iType4_StarOnOrRandom = 0;
            /// <summary>
            /// Each color field is a separate three-element int array, and all of them start as
            /// 255, 0, 0.
            /// </summary>
            public int[] iColor = { 255, 0, 0 };
            public int[] iBackground = { 255, 0, 0 };
            public int iSpeed = 1;
            public int iType3_SkyOnOrSkyOff = 1;
            public int[] iColorRow1 = { 255, 0, 0 };
            public int[] iColorRow2 = { 255, 0, 0 };
            public int[] iColorRow3 = { 255, 0, 0 };
            public int[] iColorRow4 = { 255, 0, 0 };
            public int[] iColorRow5 = { 255, 0, 0 };
            public int[] iColorRow6 = { 255, 0, 0 };
        }
    }
}
