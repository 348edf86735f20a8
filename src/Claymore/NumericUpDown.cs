/*
 * A WPF user control that shows a label and an integer text box kept between 0 and 255, stepped by
 * one with the mouse wheel or the up and down buttons. Both handlers call getValue first, which
 * replaces unparsable text with 0 and clamps the text, so their Convert.ToInt32 calls read a
 * number.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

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

        public void setColorName(string strColorName)
        {
            tbColorName.Text = strColorName;
        }

        public void setValue(int iValue)
        {
            // Out-of-range input is clamped rather than rejected: setValue(300) writes "255" and
            // setValue(-5) writes "0".
            if (iValue <= MIN) { tbColor.Text = MIN.ToString(); return; };
            if (iValue >= MAX) { tbColor.Text = MAX.ToString(); return; };

            // otherwise
            tbColor.Text = iValue.ToString();
        }

        public int getValue()
        {
            int iParsed;
            // Empty or non-numeric text, such as "abc", resets the box to 0.
            if (!int.TryParse(tbColor.Text, out iParsed))
            {
                tbColor.ScrollToEnd();
                setValue(MIN);  //also sets tb.Text
                return MIN;
            }

            // Check its 0 -> 255
            tbColor.ScrollToEnd();
            setValue(iParsed);

            if (Convert.ToInt32(tbColor.Text) <= MIN) { tbColor.ScrollToEnd(); setValue(MIN); return MIN; };
            if (Convert.ToInt32(tbColor.Text) >= MAX) { tbColor.ScrollToEnd(); setValue(MAX); return MAX; };

            return Convert.ToInt32(tbColor.Text);
        }

        private void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            getValue();

            // A positive delta steps up; zero or negative steps down.
            if (e.Delta > 0)
            {
                if (Convert.ToInt32(tbColor.Text) >= MAX) { return; };
                tbColor.Text = (Convert.ToInt32(tbColor.Text) + 1).ToString();
            }

            else
            {
                if (Convert.ToInt32(tbColor.Text) <= MIN) { return; };
                tbColor.Text = (Convert.ToInt32(tbColor.Text) - 1).ToString();
            }
        }

        public void OnClick(object sender, EventArgs e)
        {
            getValue();

            // up first
            if (sender == btnUp) { tbColor.Text = (Convert.ToInt32(tbColor.Text) + 1).ToString(); }
            else if (sender == btnDown) { tbColor.Text = (Convert.ToInt32(tbColor.Text) - 1).ToString(); }

            // ensure its within range
            if (Convert.ToInt32(tbColor.Text) <= MIN) { tbColor.Text = MIN.ToString(); }
            // The step runs before the clamp, so 255 plus one becomes 256 and is written back as
            // 255.
            if (Convert.ToInt32(tbColor.Text) >= MAX) { tbColor.Text = MAX.ToString(); }
        }
    }
}
