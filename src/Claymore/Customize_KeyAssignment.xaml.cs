/*
 * Holds a UserControl built from its XAML by InitializeComponent. getInstance creates one shared
 * instance on its first call, though the public constructor allows other instances.
 */
using System.Windows.Controls;

namespace Claymore
{
    /// <summary>
    /// The key assignment panel of the Customize tab.
    /// </summary>
    public partial class Customize_KeyAssignment : UserControl
    {
        private static Customize_KeyAssignment m_instance = null;

        public static Customize_KeyAssignment getInstance()
        {
            if (m_instance == null)
            {
                m_instance = new Customize_KeyAssignment();
            }
            return m_instance;
        }

        public Customize_KeyAssignment()
        {
            InitializeComponent();
        }
    }
}
