using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.CodeDom.Compiler;

namespace Claymore
{
    public partial class NumericUpDown : UserControl
    {
        private const int MAX = 255;
        private const int MIN = 0;

        public bool bDoNotTriggerTextChange;

        public NumericUpDown()
        {
            InitializeComponent();
        }

        public void setColorName(string iColorName)
        {
            tbColorName.Text = iColorName;
        }

        public void setValue(int iValue)
        {
            if (iValue <= 0) { tbColor.Text = (0x0).ToString(); return; };
            if (iValue >= MAX) { tbColor.Text = MAX.ToString(); return; };

            // otherwise
            tbColor.Text = iValue.ToString();
        }

        public int getValue()
        {
            int iParsed;
            if (!int.TryParse(tbColor.Text, out iParsed))
            {
                tbColor.ScrollToEnd();
                setValue((0x0));  //also sets tb.Text
                return 0;
            }

            // Check its 0 -> 255
            tbColor.ScrollToEnd();
            setValue(iParsed);

            if (Convert.ToInt32(tbColor.Text) <= 0) { tbColor.ScrollToEnd(); setValue(0x0); return 0; };
            if (Convert.ToInt32(tbColor.Text) >= MAX) { tbColor.ScrollToEnd(); setValue(MAX); return MAX; };

            return Convert.ToInt32(tbColor.Text);
        }

        private void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            getValue();

            if (e.Delta > 0)
            {
                if (Convert.ToInt32(tbColor.Text) >= MAX) { return; };
                tbColor.Text = (Convert.ToInt32(tbColor.Text) + 1).ToString();
            }

            else
            {
                if (Convert.ToInt32(tbColor.Text) <= 0) { return; };
                tbColor.Text = (Convert.ToInt32(tbColor.Text) - 1).ToString();
            }
        }

        public void OnClick(object sender, EventArgs e)
        {
            getValue();

            // up first
            if ((Button)sender == btnUp) { tbColor.Text = (Convert.ToInt32(tbColor.Text) + 1).ToString(); }
            else if ((Button)sender == btnDown) { tbColor.Text = (Convert.ToInt32(tbColor.Text) - 1).ToString(); }

            // ensure its within range
            if (Convert.ToInt32(tbColor.Text) <= 0) { tbColor.Text = (0x0).ToString(); }
            if (Convert.ToInt32(tbColor.Text) >= MAX) { tbColor.Text = MAX.ToString(); }
        }
    }
}
