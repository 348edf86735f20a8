/*
 * Drives the lighting settings page: a list of effects chooses which per-effect panel is visible,
 * and each panel holds R, G and B entry boxes tied to a colour picker. The chosen effect and its
 * colour are written to the profile through IniHelper and sent to the device through
 * Interface.setEffect, setRainbow or switchCustomEffect. LoadProfile and LoadDefault fill the
 * controls from stored or per-profile default colours, SaveEffect goes the other way, and OnClick,
 * _IsVisibleChanged and Choice decide which of them runs. Programmatic writes to the colour boxes
 * are bracketed by bDoNotTriggerTextChange so the text handlers do not revert them, picker drags
 * bypass the range check through m_bUsingPicker, and edits enable Save only once LoadProfile or
 * the Customize Effect path has set m_bLoadProfile.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Runtime.InteropServices;

namespace Claymore
{
    /// <summary>
    /// Lighting.xaml 的互動邏輯
    /// </summary>
    public partial class Lighting : UserControl
    {
        /// <summary>
        /// Set true only while a picker mouse handler writes its converted R, G and B into the
        /// boxes. The TextChanged handlers skip their whole check while it is set, so a colour
        /// taken straight from the picker is neither range-tested nor reverted, and it also does
        /// not become the last accepted colour.
        /// </summary>
        private bool m_bUsingPicker = false;
        /// <summary>
        /// Stays false from construction until LoadProfile finishes or the Customize Effect branch
        /// of _IsVisibleChanged or Choice runs. Every TextChanged, radio and selection handler
        /// enables btnSave only when it is true, so the filling of controls during start-up does
        /// not mark the page as changed.
        /// </summary>
        private bool m_bLoadProfile = false;

        /// <summary>
        /// Last R, G, B triple of the Static boxes that passed the picker bounds test.
        /// OnTextChanged_Static restores all three when a box goes negative or the colour falls
        /// outside the bounds. They are 0 until a colour is accepted.
        /// </summary>
        private int m_iLastColorR_Static;
        private int m_iLastColorG_Static;
        private int m_iLastColorB_Static;

        /// <summary>
        /// Same role as the Static triple, for the Breathing boxes and OnTextChanged_Breathing.
        /// </summary>
        private int m_iLastColorR_Breathing;
        private int m_iLastColorG_Breathing;
        private int m_iLastColorB_Breathing;

        /// <summary>
        /// Same role for the Wave boxes and OnTextChanged_Wave; kept even while the rainbow radio
        /// is chosen.
        /// </summary>
        private int m_iLastColorR_Wave;
        private int m_iLastColorG_Wave;
        private int m_iLastColorB_Wave;

        /// <summary>
        /// Same role for the Ripple boxes and OnTextChanged_Ripple.
        /// </summary>
        private int m_iLastColorR_Ripple;
        private int m_iLastColorG_Ripple;
        private int m_iLastColorB_Ripple;

        /// <summary>
        /// Same role for the Reactive boxes and OnTextChanged_Reactive.
        /// </summary>
        private int m_iLastColorR_Reactive;
        private int m_iLastColorG_Reactive;
        private int m_iLastColorB_Reactive;

        /// <summary>
        /// Same role for the Starry Night boxes and OnTextChanged_StarryNight.
        /// </summary>
        private int m_iLastColorR_StarryNight;
        private int m_iLastColorG_StarryNight;
        private int m_iLastColorB_StarryNight;

        /// <summary>
        /// Same role for the Quicksand boxes and OnTextChanged_Quicksand. Color Cycle has no such
        /// triple because its boxes have no TextChanged handler.
        /// </summary>
        private int m_iLastColorR_Quicksand;
        private int m_iLastColorG_Quicksand;
        private int m_iLastColorB_Quicksand;

        /// <summary>
        /// Shared instance returned by getInstance. It is set by getInstance or by the first
        /// constructor that runs, whichever comes first, and a later constructor does not replace
        /// it.
        /// </summary>
        private static Lighting m_instance = null;
        /// <summary>
        /// Lazy accessor: if no Lighting exists yet it constructs one, whose constructor then finds
        /// m_instance still null and claims it; otherwise it returns the first instance created.
        /// </summary>
        public static Lighting getInstance()
        {
            if (null == m_instance)
                m_instance = new Lighting();

            return m_instance;
        }

        /// <summary>
        /// Win32 OutputDebugString from kernel32. Every catch block here uses it to send the
        /// exception text to an attached debugger or debug-output viewer, so failures are not shown
        /// to the user.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "OutputDebugString")]
        public static extern void OutputDebugString(string message);

        /// <summary>
        /// Loading indicator owned by this control; the constructor adds it to MainCanvas at (2, 4)
        /// and hides it.
        /// </summary>
        public LoadingAnimation loadingAnimation = new LoadingAnimation();

        /// <summary>
        /// Builds the XAML tree, claims the shared instance if none exists, hooks visibility
        /// changes, labels and wires the colour boxes, and adds the hidden loading animation. An
        /// exception is only logged, so a failure part-way leaves the control constructed with just
        /// the steps that ran before it.
        /// </summary>
        public Lighting()
        {
            try
            {
                InitializeComponent();

                // Only the first Lighting built claims m_instance, so a page created from XAML
                // becomes what getInstance returns unless getInstance had already built one.
                if (null == m_instance)
                    m_instance = this;

                // Each time the page becomes visible the lighting state is reloaded from the
                // device work state and the stored profile; see _IsVisibleChanged.
                IsVisibleChanged += _IsVisibleChanged;
                // Runs after InitializeComponent because it uses the named colour controls that
                // InitializeComponent creates.
                MakeListView();
                // The animation is added as a child of MainCanvas so the Canvas.SetLeft and
                // Canvas.SetTop attached properties below position it.
                MainCanvas.Children.Add(loadingAnimation);

                Canvas.SetLeft(loadingAnimation, 2);
                Canvas.SetTop(loadingAnimation, 4);

                // Hidden from the start; nothing else in this class makes it visible again.
                loadingAnimation.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Effect names in the same order as the lvEffect indices the handlers switch on: 0 Off, 1
        /// Static, 2 Breathing, 3 Color Cycle, 4 Wave, 5 Ripple, 6 Reactive, 7 Starry Night, 8
        /// Quicksand, 9 Custom Effect.
        /// </summary>
        public static string[] EFFECT = new string[]{
            "Off",
            "Static",
            "Breathing",
			"Color Cycle",
			"Wave",
			"Ripple",
			"Reactive",
			"Starry Night",
			"Quicksand",
            "Custom Effect",
        };

        /// <summary>
        /// Gives each of the eight colour panels its R, G and B labels and subscribes the three
        /// text boxes of seven of them to that panel's own TextChanged handler. The Color Cycle
        /// boxes are labelled but not subscribed, so edits there never run a bounds test and never
        /// enable Save.
        /// </summary>
        private void MakeListView()
        {
            ucColorR_Static.setColorName("R");
            ucColorG_Static.setColorName("G");
            ucColorB_Static.setColorName("B");

            ucColorR_Breathing.setColorName("R");
            ucColorG_Breathing.setColorName("G");
            ucColorB_Breathing.setColorName("B");

            // Color Cycle boxes are labelled only; no handler is attached to them below.
            ucColorR_ColorCycle.setColorName("R");
            ucColorG_ColorCycle.setColorName("G");
            ucColorB_ColorCycle.setColorName("B");

            ucColorR_Wave.setColorName("R");
            ucColorG_Wave.setColorName("G");
            ucColorB_Wave.setColorName("B");

            ucColorR_Ripple.setColorName("R");
            ucColorG_Ripple.setColorName("G");
            ucColorB_Ripple.setColorName("B");

            ucColorR_Reactive.setColorName("R");
            ucColorG_Reactive.setColorName("G");
            ucColorB_Reactive.setColorName("B");

            ucColorR_StarryNight.setColorName("R");
            ucColorG_StarryNight.setColorName("G");
            ucColorB_StarryNight.setColorName("B");

            ucColorR_Quicksand.setColorName("R");
            ucColorG_Quicksand.setColorName("G");
            ucColorB_Quicksand.setColorName("B");

            // All three boxes of a panel share one handler, which re-reads all three values, so
            // changing any single channel re-validates the whole colour of that panel.
            ucColorR_Static.tbColor.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnTextChanged_Static);
            ucColorG_Static.tbColor.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnTextChanged_Static);
            ucColorB_Static.tbColor.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnTextChanged_Static);

            ucColorR_Breathing.tbColor.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnTextChanged_Breathing);
            ucColorG_Breathing.tbColor.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnTextChanged_Breathing);
            ucColorB_Breathing.tbColor.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnTextChanged_Breathing);

            ucColorR_Wave.tbColor.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnTextChanged_Wave);
            ucColorG_Wave.tbColor.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnTextChanged_Wave);
            ucColorB_Wave.tbColor.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnTextChanged_Wave);

            ucColorR_Ripple.tbColor.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnTextChanged_Ripple);
            ucColorG_Ripple.tbColor.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnTextChanged_Ripple);
            ucColorB_Ripple.tbColor.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnTextChanged_Ripple);

            ucColorR_Reactive.tbColor.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnTextChanged_Reactive);
            ucColorG_Reactive.tbColor.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnTextChanged_Reactive);
            ucColorB_Reactive.tbColor.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnTextChanged_Reactive);

            ucColorR_StarryNight.tbColor.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnTextChanged_StarryNight);
            ucColorG_StarryNight.tbColor.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnTextChanged_StarryNight);
            ucColorB_StarryNight.tbColor.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnTextChanged_StarryNight);

            ucColorR_Quicksand.tbColor.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnTextChanged_Quicksand);
            ucColorG_Quicksand.tbColor.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnTextChanged_Quicksand);
            ucColorB_Quicksand.tbColor.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnTextChanged_Quicksand);
        }

        /// <summary>
        /// When the page turns visible it asks the device for its work state and, unless the
        /// reported profile index is 0, restores either the plain lighting profile or the Customize
        /// Effect view according to the stored Customize Effect flag. Becoming hidden does nothing.
        /// </summary>
        private void _IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                // NewValue carries the new IsVisible value as a boxed bool; true means the control
                // just became visible.
                if (Convert.ToBoolean(e.NewValue))
                {
                    // getConstantValue fills info through an out parameter; only
                    // workState.iProfileIndex is read from it here.
                    ProtocolInfo info = new ProtocolInfo();
                    Protocol.getInstance().getConstantValue(ProtocolDefine.CONSTANT_VALUE_WORK_STATE, out info);

                    // A reported profile index of 0 leaves every control as it is and sends
                    // nothing to the device.
                    if (info.constantValue.workState.iProfileIndex == 0)
                        return;

                    // The flag is stored as text in the CE profile; Convert.ToInt32 throws on
                    // non-numeric text, which the catch below logs. Values other than 0 and 1
                    // match neither branch, so nothing is loaded.
                    int iCustomizeEffect = Convert.ToInt32(IniHelper.getInstance().getCEProfile("Profile", "Customize Effect"));

                    // Flag 0: the stored effect, colour and radio modes are restored and sent by
                    // LoadProfile.
                    if (0 == iCustomizeEffect)
                        LoadProfile();
                    else if (1 == iCustomizeEffect)
                    {
						// Set before the selection change so OnSelectionChanged runs with
						// m_bLoadProfile true; for index 9 that handler enables and then disables
						// btnSave, so Save ends up disabled.
						m_bLoadProfile = true;
                        lvEffect.SelectedIndex = 9;
                        // The Customize Effect editor does its own initialisation; this page only
                        // selects and shows its Custom Effect panel.
                        Customize_Effect.getInstance().Customize_init();
                    }
                }
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][_IsVisibleChanged] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Resets the colour boxes of every effect except the one at iSelectedEffect, an lvEffect
        /// index, to the default colour of the current MainPage profile, so that after a load only
        /// the selected effect shows the stored colour. Color Cycle boxes are never touched, and
        /// for a profile index outside 1 to 5 no box changes. Example: profile 3 with
        /// iSelectedEffect 5 sets Static, Breathing, Wave, Reactive, Starry Night and Quicksand to
        /// (0, 0, 255) and leaves Ripple alone.
        /// </summary>
        private void LoadDefaultColorPicker(int iSelectedEffect)
        {
                // The five cases differ only in the colour: 1 is (255, 0, 0), 2 is (255, 0, 255),
                // 3 is (0, 0, 255), 4 is (0, 255, 0) and 5 is (255, 255, 0). Each case applies its
                // colour to all seven regions except the selected one.
                switch (MainPage.getInstance().iProfileIndex)
                {
                    case 1: // Z series -- Red
                        {
                            #region != Static Effect
                            // 1 is the Static index in lvEffect; the selected effect's boxes are
                            // skipped because LoadProfile fills them from the stored profile right
                            // after this call.
                            if (1 != iSelectedEffect)
                            {
                                // The flags go up on all three boxes before any setValue and come
                                // down only after the last one. The TextChanged handler checks the
                                // R box's flag before reverting, so a colour such as (255, old G,
                                // old B) that exists only between two writes is not rolled back to
                                // the last accepted colour.
                                ucColorR_Static.bDoNotTriggerTextChange = true;
                                ucColorG_Static.bDoNotTriggerTextChange = true;
                                ucColorB_Static.bDoNotTriggerTextChange = true;

                                ucColorR_Static.setValue(255);
                                ucColorG_Static.setValue(0);
                                ucColorB_Static.setValue(0);

                                ucColorR_Static.bDoNotTriggerTextChange = false;
                                ucColorG_Static.bDoNotTriggerTextChange = false;
                                ucColorB_Static.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Breathing Effect
                            // Index 2 is Breathing. There is no region for index 3, Color Cycle,
                            // because its boxes are neither tracked nor used when that effect is
                            // sent.
                            if (2 != iSelectedEffect)
                            {
                                ucColorR_Breathing.bDoNotTriggerTextChange = true;
                                ucColorG_Breathing.bDoNotTriggerTextChange = true;
                                ucColorB_Breathing.bDoNotTriggerTextChange = true;

                                ucColorR_Breathing.setValue(255);
                                ucColorG_Breathing.setValue(0);
                                ucColorB_Breathing.setValue(0);

                                ucColorR_Breathing.bDoNotTriggerTextChange = false;
                                ucColorG_Breathing.bDoNotTriggerTextChange = false;
                                ucColorB_Breathing.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Wave Effect
                            // Index 4 is Wave; its boxes are reset even if the stored Wave mode is
                            // rainbow.
                            if (4 != iSelectedEffect)
                            {
                                ucColorR_Wave.bDoNotTriggerTextChange = true;
                                ucColorG_Wave.bDoNotTriggerTextChange = true;
                                ucColorB_Wave.bDoNotTriggerTextChange = true;

                                ucColorR_Wave.setValue(255);
                                ucColorG_Wave.setValue(0);
                                ucColorB_Wave.setValue(0);

                                ucColorR_Wave.bDoNotTriggerTextChange = false;
                                ucColorG_Wave.bDoNotTriggerTextChange = false;
                                ucColorB_Wave.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Ripple Effect
                            // Index 5 is Ripple.
                            if (5 != iSelectedEffect)
                            {
                                ucColorR_Ripple.bDoNotTriggerTextChange = true;
                                ucColorG_Ripple.bDoNotTriggerTextChange = true;
                                ucColorB_Ripple.bDoNotTriggerTextChange = true;

                                ucColorR_Ripple.setValue(255);
                                ucColorG_Ripple.setValue(0);
                                ucColorB_Ripple.setValue(0);

                                ucColorR_Ripple.bDoNotTriggerTextChange = false;
                                ucColorG_Ripple.bDoNotTriggerTextChange = false;
                                ucColorB_Ripple.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Reactive Effect
                            // Index 6 is Reactive.
                            if (6 != iSelectedEffect)
                            {
                                ucColorR_Reactive.bDoNotTriggerTextChange = true;
                                ucColorG_Reactive.bDoNotTriggerTextChange = true;
                                ucColorB_Reactive.bDoNotTriggerTextChange = true;

                                ucColorR_Reactive.setValue(255);
                                ucColorG_Reactive.setValue(0);
                                ucColorB_Reactive.setValue(0);

                                ucColorR_Reactive.bDoNotTriggerTextChange = false;
                                ucColorG_Reactive.bDoNotTriggerTextChange = false;
                                ucColorB_Reactive.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != StarryNight Effect
                            // Index 7 is Starry Night.
                            if (7 != iSelectedEffect)
                            {
                                ucColorR_StarryNight.bDoNotTriggerTextChange = true;
                                ucColorG_StarryNight.bDoNotTriggerTextChange = true;
                                ucColorB_StarryNight.bDoNotTriggerTextChange = true;

                                ucColorR_StarryNight.setValue(255);
                                ucColorG_StarryNight.setValue(0);
                                ucColorB_StarryNight.setValue(0);

                                ucColorR_StarryNight.bDoNotTriggerTextChange = false;
                                ucColorG_StarryNight.bDoNotTriggerTextChange = false;
                                ucColorB_StarryNight.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Quicksand Effect
                            // Index 8 is Quicksand; Off (0) and Custom Effect (9) match no region,
                            // so for them all seven panels are reset.
                            if (8 != iSelectedEffect)
                            {
                                ucColorR_Quicksand.bDoNotTriggerTextChange = true;
                                ucColorG_Quicksand.bDoNotTriggerTextChange = true;
                                ucColorB_Quicksand.bDoNotTriggerTextChange = true;

                                ucColorR_Quicksand.setValue(255);
                                ucColorG_Quicksand.setValue(0);
                                ucColorB_Quicksand.setValue(0);

                                ucColorR_Quicksand.bDoNotTriggerTextChange = false;
                                ucColorG_Quicksand.bDoNotTriggerTextChange = false;
                                ucColorB_Quicksand.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            break;
                        }
                    // Purple profile: red and blue at 255, green at 0, with the same per-effect
                    // skip rule as case 1.
                    case 2: // Z series -- Purple
                        {
                            #region != Static Effect
                            if (1 != iSelectedEffect)
                            {
                                ucColorR_Static.bDoNotTriggerTextChange = true;
                                ucColorG_Static.bDoNotTriggerTextChange = true;
                                ucColorB_Static.bDoNotTriggerTextChange = true;

                                ucColorR_Static.setValue(255);
                                ucColorG_Static.setValue(0);
                                ucColorB_Static.setValue(255);

                                ucColorR_Static.bDoNotTriggerTextChange = false;
                                ucColorG_Static.bDoNotTriggerTextChange = false;
                                ucColorB_Static.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Breathing Effect
                            if (2 != iSelectedEffect)
                            {
                                ucColorR_Breathing.bDoNotTriggerTextChange = true;
                                ucColorG_Breathing.bDoNotTriggerTextChange = true;
                                ucColorB_Breathing.bDoNotTriggerTextChange = true;

                                ucColorR_Breathing.setValue(255);
                                ucColorG_Breathing.setValue(0);
                                ucColorB_Breathing.setValue(255);

                                ucColorR_Breathing.bDoNotTriggerTextChange = false;
                                ucColorG_Breathing.bDoNotTriggerTextChange = false;
                                ucColorB_Breathing.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Wave Effect
                            if (4 != iSelectedEffect)
                            {
                                ucColorR_Wave.bDoNotTriggerTextChange = true;
                                ucColorG_Wave.bDoNotTriggerTextChange = true;
                                ucColorB_Wave.bDoNotTriggerTextChange = true;

                                ucColorR_Wave.setValue(255);
                                ucColorG_Wave.setValue(0);
                                ucColorB_Wave.setValue(255);

                                ucColorR_Wave.bDoNotTriggerTextChange = false;
                                ucColorG_Wave.bDoNotTriggerTextChange = false;
                                ucColorB_Wave.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Ripple Effect
                            if (5 != iSelectedEffect)
                            {
                                ucColorR_Ripple.bDoNotTriggerTextChange = true;
                                ucColorG_Ripple.bDoNotTriggerTextChange = true;
                                ucColorB_Ripple.bDoNotTriggerTextChange = true;

                                ucColorR_Ripple.setValue(255);
                                ucColorG_Ripple.setValue(0);
                                ucColorB_Ripple.setValue(255);

                                ucColorR_Ripple.bDoNotTriggerTextChange = false;
                                ucColorG_Ripple.bDoNotTriggerTextChange = false;
                                ucColorB_Ripple.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Reactive Effect
                            if (6 != iSelectedEffect)
                            {
                                ucColorR_Reactive.bDoNotTriggerTextChange = true;
                                ucColorG_Reactive.bDoNotTriggerTextChange = true;
                                ucColorB_Reactive.bDoNotTriggerTextChange = true;

                                ucColorR_Reactive.setValue(255);
                                ucColorG_Reactive.setValue(0);
                                ucColorB_Reactive.setValue(255);

                                ucColorR_Reactive.bDoNotTriggerTextChange = false;
                                ucColorG_Reactive.bDoNotTriggerTextChange = false;
                                ucColorB_Reactive.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != StarryNight Effect
                            if (7 != iSelectedEffect)
                            {
                                ucColorR_StarryNight.bDoNotTriggerTextChange = true;
                                ucColorG_StarryNight.bDoNotTriggerTextChange = true;
                                ucColorB_StarryNight.bDoNotTriggerTextChange = true;

                                ucColorR_StarryNight.setValue(255);
                                ucColorG_StarryNight.setValue(0);
                                ucColorB_StarryNight.setValue(255);

                                ucColorR_StarryNight.bDoNotTriggerTextChange = false;
                                ucColorG_StarryNight.bDoNotTriggerTextChange = false;
                                ucColorB_StarryNight.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Quicksand Effect
                            if (8 != iSelectedEffect)
                            {
                                ucColorR_Quicksand.bDoNotTriggerTextChange = true;
                                ucColorG_Quicksand.bDoNotTriggerTextChange = true;
                                ucColorB_Quicksand.bDoNotTriggerTextChange = true;

                                ucColorR_Quicksand.setValue(255);
                                ucColorG_Quicksand.setValue(0);
                                ucColorB_Quicksand.setValue(255);

                                ucColorR_Quicksand.bDoNotTriggerTextChange = false;
                                ucColorG_Quicksand.bDoNotTriggerTextChange = false;
                                ucColorB_Quicksand.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            break;
                        }
                    // Blue profile: only blue at 255.
                    case 3: // Z series -- Blue
                        {
                            #region != Static Effect
                            if (1 != iSelectedEffect)
                            {
                                ucColorR_Static.bDoNotTriggerTextChange = true;
                                ucColorG_Static.bDoNotTriggerTextChange = true;
                                ucColorB_Static.bDoNotTriggerTextChange = true;

                                ucColorR_Static.setValue(0);
                                ucColorG_Static.setValue(0);
                                ucColorB_Static.setValue(255);

                                ucColorR_Static.bDoNotTriggerTextChange = false;
                                ucColorG_Static.bDoNotTriggerTextChange = false;
                                ucColorB_Static.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Breathing Effect
                            if (2 != iSelectedEffect)
                            {
                                ucColorR_Breathing.bDoNotTriggerTextChange = true;
                                ucColorG_Breathing.bDoNotTriggerTextChange = true;
                                ucColorB_Breathing.bDoNotTriggerTextChange = true;

                                ucColorR_Breathing.setValue(0);
                                ucColorG_Breathing.setValue(0);
                                ucColorB_Breathing.setValue(255);

                                ucColorR_Breathing.bDoNotTriggerTextChange = false;
                                ucColorG_Breathing.bDoNotTriggerTextChange = false;
                                ucColorB_Breathing.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Wave Effect
                            if (4 != iSelectedEffect)
                            {
                                ucColorR_Wave.bDoNotTriggerTextChange = true;
                                ucColorG_Wave.bDoNotTriggerTextChange = true;
                                ucColorB_Wave.bDoNotTriggerTextChange = true;

                                ucColorR_Wave.setValue(0);
                                ucColorG_Wave.setValue(0);
                                ucColorB_Wave.setValue(255);

                                ucColorR_Wave.bDoNotTriggerTextChange = false;
                                ucColorG_Wave.bDoNotTriggerTextChange = false;
                                ucColorB_Wave.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Ripple Effect
                            if (5 != iSelectedEffect)
                            {
                                ucColorR_Ripple.bDoNotTriggerTextChange = true;
                                ucColorG_Ripple.bDoNotTriggerTextChange = true;
                                ucColorB_Ripple.bDoNotTriggerTextChange = true;

                                ucColorR_Ripple.setValue(0);
                                ucColorG_Ripple.setValue(0);
                                ucColorB_Ripple.setValue(255);

                                ucColorR_Ripple.bDoNotTriggerTextChange = false;
                                ucColorG_Ripple.bDoNotTriggerTextChange = false;
                                ucColorB_Ripple.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Reactive Effect
                            if (6 != iSelectedEffect)
                            {
                                ucColorR_Reactive.bDoNotTriggerTextChange = true;
                                ucColorG_Reactive.bDoNotTriggerTextChange = true;
                                ucColorB_Reactive.bDoNotTriggerTextChange = true;

                                ucColorR_Reactive.setValue(0);
                                ucColorG_Reactive.setValue(0);
                                ucColorB_Reactive.setValue(255);

                                ucColorR_Reactive.bDoNotTriggerTextChange = false;
                                ucColorG_Reactive.bDoNotTriggerTextChange = false;
                                ucColorB_Reactive.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != StarryNight Effect
                            if (7 != iSelectedEffect)
                            {
                                ucColorR_StarryNight.bDoNotTriggerTextChange = true;
                                ucColorG_StarryNight.bDoNotTriggerTextChange = true;
                                ucColorB_StarryNight.bDoNotTriggerTextChange = true;

                                ucColorR_StarryNight.setValue(0);
                                ucColorG_StarryNight.setValue(0);
                                ucColorB_StarryNight.setValue(255);

                                ucColorR_StarryNight.bDoNotTriggerTextChange = false;
                                ucColorG_StarryNight.bDoNotTriggerTextChange = false;
                                ucColorB_StarryNight.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Quicksand Effect
                            if (8 != iSelectedEffect)
                            {
                                ucColorR_Quicksand.bDoNotTriggerTextChange = true;
                                ucColorG_Quicksand.bDoNotTriggerTextChange = true;
                                ucColorB_Quicksand.bDoNotTriggerTextChange = true;

                                ucColorR_Quicksand.setValue(0);
                                ucColorG_Quicksand.setValue(0);
                                ucColorB_Quicksand.setValue(255);

                                ucColorR_Quicksand.bDoNotTriggerTextChange = false;
                                ucColorG_Quicksand.bDoNotTriggerTextChange = false;
                                ucColorB_Quicksand.bDoNotTriggerTextChange = false;
                            }
                            #endregion
                            break;
                        }
                    // Green profile: only green at 255.
                    case 4: // Z series -- Green
                        {
                            #region != Static Effect
                            if (1 != iSelectedEffect)
                            {
                                ucColorR_Static.bDoNotTriggerTextChange = true;
                                ucColorG_Static.bDoNotTriggerTextChange = true;
                                ucColorB_Static.bDoNotTriggerTextChange = true;

                                ucColorR_Static.setValue(0);
                                ucColorG_Static.setValue(255);
                                ucColorB_Static.setValue(0);

                                ucColorR_Static.bDoNotTriggerTextChange = false;
                                ucColorG_Static.bDoNotTriggerTextChange = false;
                                ucColorB_Static.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Breathing Effect
                            if (2 != iSelectedEffect)
                            {
                                ucColorR_Breathing.bDoNotTriggerTextChange = true;
                                ucColorG_Breathing.bDoNotTriggerTextChange = true;
                                ucColorB_Breathing.bDoNotTriggerTextChange = true;

                                ucColorR_Breathing.setValue(0);
                                ucColorG_Breathing.setValue(255);
                                ucColorB_Breathing.setValue(0);

                                ucColorR_Breathing.bDoNotTriggerTextChange = false;
                                ucColorG_Breathing.bDoNotTriggerTextChange = false;
                                ucColorB_Breathing.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Wave Effect
                            if (4 != iSelectedEffect)
                            {
                                ucColorR_Wave.bDoNotTriggerTextChange = true;
                                ucColorG_Wave.bDoNotTriggerTextChange = true;
                                ucColorB_Wave.bDoNotTriggerTextChange = true;

                                ucColorR_Wave.setValue(0);
                                ucColorG_Wave.setValue(255);
                                ucColorB_Wave.setValue(0);

                                ucColorR_Wave.bDoNotTriggerTextChange = false;
                                ucColorG_Wave.bDoNotTriggerTextChange = false;
                                ucColorB_Wave.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Ripple Effect
                            if (5 != iSelectedEffect)
                            {
                                ucColorR_Ripple.bDoNotTriggerTextChange = true;
                                ucColorG_Ripple.bDoNotTriggerTextChange = true;
                                ucColorB_Ripple.bDoNotTriggerTextChange = true;

                                ucColorR_Ripple.setValue(0);
                                ucColorG_Ripple.setValue(255);
                                ucColorB_Ripple.setValue(0);

                                ucColorR_Ripple.bDoNotTriggerTextChange = false;
                                ucColorG_Ripple.bDoNotTriggerTextChange = false;
                                ucColorB_Ripple.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Reactive Effect
                            if (6 != iSelectedEffect)
                            {
                                ucColorR_Reactive.bDoNotTriggerTextChange = true;
                                ucColorG_Reactive.bDoNotTriggerTextChange = true;
                                ucColorB_Reactive.bDoNotTriggerTextChange = true;

                                ucColorR_Reactive.setValue(0);
                                ucColorG_Reactive.setValue(255);
                                ucColorB_Reactive.setValue(0);

                                ucColorR_Reactive.bDoNotTriggerTextChange = false;
                                ucColorG_Reactive.bDoNotTriggerTextChange = false;
                                ucColorB_Reactive.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != StarryNight Effect
                            if (7 != iSelectedEffect)
                            {
                                ucColorR_StarryNight.bDoNotTriggerTextChange = true;
                                ucColorG_StarryNight.bDoNotTriggerTextChange = true;
                                ucColorB_StarryNight.bDoNotTriggerTextChange = true;

                                ucColorR_StarryNight.setValue(0);
                                ucColorG_StarryNight.setValue(255);
                                ucColorB_StarryNight.setValue(0);

                                ucColorR_StarryNight.bDoNotTriggerTextChange = false;
                                ucColorG_StarryNight.bDoNotTriggerTextChange = false;
                                ucColorB_StarryNight.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Quicksand Effect
                            if (8 != iSelectedEffect)
                            {
                                ucColorR_Quicksand.bDoNotTriggerTextChange = true;
                                ucColorG_Quicksand.bDoNotTriggerTextChange = true;
                                ucColorB_Quicksand.bDoNotTriggerTextChange = true;

                                ucColorR_Quicksand.setValue(0);
                                ucColorG_Quicksand.setValue(255);
                                ucColorB_Quicksand.setValue(0);

                                ucColorR_Quicksand.bDoNotTriggerTextChange = false;
                                ucColorG_Quicksand.bDoNotTriggerTextChange = false;
                                ucColorB_Quicksand.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            break;
                        }
                    // Yellow profile: red and green at 255, blue at 0.
                    case 5: // Z series -- Yellow
                        {
                            #region != Static Effect
                            if (1 != iSelectedEffect)
                            {
                                ucColorR_Static.bDoNotTriggerTextChange = true;
                                ucColorG_Static.bDoNotTriggerTextChange = true;
                                ucColorB_Static.bDoNotTriggerTextChange = true;

                                ucColorR_Static.setValue(255);
                                ucColorG_Static.setValue(255);
                                ucColorB_Static.setValue(0);

                                ucColorR_Static.bDoNotTriggerTextChange = false;
                                ucColorG_Static.bDoNotTriggerTextChange = false;
                                ucColorB_Static.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Breathing Effect
                            if (2 != iSelectedEffect)
                            {
                                ucColorR_Breathing.bDoNotTriggerTextChange = true;
                                ucColorG_Breathing.bDoNotTriggerTextChange = true;
                                ucColorB_Breathing.bDoNotTriggerTextChange = true;

                                ucColorR_Breathing.setValue(255);
                                ucColorG_Breathing.setValue(255);
                                ucColorB_Breathing.setValue(0);

                                ucColorR_Breathing.bDoNotTriggerTextChange = false;
                                ucColorG_Breathing.bDoNotTriggerTextChange = false;
                                ucColorB_Breathing.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Wave Effect
                            if (4 != iSelectedEffect)
                            {
                                ucColorR_Wave.bDoNotTriggerTextChange = true;
                                ucColorG_Wave.bDoNotTriggerTextChange = true;
                                ucColorB_Wave.bDoNotTriggerTextChange = true;

                                ucColorR_Wave.setValue(255);
                                ucColorG_Wave.setValue(255);
                                ucColorB_Wave.setValue(0);

                                ucColorR_Wave.bDoNotTriggerTextChange = false;
                                ucColorG_Wave.bDoNotTriggerTextChange = false;
                                ucColorB_Wave.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Ripple Effect
                            if (5 != iSelectedEffect)
                            {
                                ucColorR_Ripple.bDoNotTriggerTextChange = true;
                                ucColorG_Ripple.bDoNotTriggerTextChange = true;
                                ucColorB_Ripple.bDoNotTriggerTextChange = true;

                                ucColorR_Ripple.setValue(255);
                                ucColorG_Ripple.setValue(255);
                                ucColorB_Ripple.setValue(0);

                                ucColorR_Ripple.bDoNotTriggerTextChange = false;
                                ucColorG_Ripple.bDoNotTriggerTextChange = false;
                                ucColorB_Ripple.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Reactive Effect
                            if (6 != iSelectedEffect)
                            {
                                ucColorR_Reactive.bDoNotTriggerTextChange = true;
                                ucColorG_Reactive.bDoNotTriggerTextChange = true;
                                ucColorB_Reactive.bDoNotTriggerTextChange = true;

                                ucColorR_Reactive.setValue(255);
                                ucColorG_Reactive.setValue(255);
                                ucColorB_Reactive.setValue(0);

                                ucColorR_Reactive.bDoNotTriggerTextChange = false;
                                ucColorG_Reactive.bDoNotTriggerTextChange = false;
                                ucColorB_Reactive.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != StarryNight Effect
                            if (7 != iSelectedEffect)
                            {
                                ucColorR_StarryNight.bDoNotTriggerTextChange = true;
                                ucColorG_StarryNight.bDoNotTriggerTextChange = true;
                                ucColorB_StarryNight.bDoNotTriggerTextChange = true;

                                ucColorR_StarryNight.setValue(255);
                                ucColorG_StarryNight.setValue(255);
                                ucColorB_StarryNight.setValue(0);

                                ucColorR_StarryNight.bDoNotTriggerTextChange = false;
                                ucColorG_StarryNight.bDoNotTriggerTextChange = false;
                                ucColorB_StarryNight.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            #region != Quicksand Effect
                            if (8 != iSelectedEffect)
                            {
                                ucColorR_Quicksand.bDoNotTriggerTextChange = true;
                                ucColorG_Quicksand.bDoNotTriggerTextChange = true;
                                ucColorB_Quicksand.bDoNotTriggerTextChange = true;

                                ucColorR_Quicksand.setValue(255);
                                ucColorG_Quicksand.setValue(255);
                                ucColorB_Quicksand.setValue(0);

                                ucColorR_Quicksand.bDoNotTriggerTextChange = false;
                                ucColorG_Quicksand.bDoNotTriggerTextChange = false;
                                ucColorB_Quicksand.bDoNotTriggerTextChange = false;
                            }
                            #endregion

                            break;
                        }
                }
        }

        /// <summary>
        /// Entry point for callers outside this page: 0 reloads the stored lighting profile, 1
        /// switches the page to the Custom Effect entry and lets Customize_Effect initialise
        /// itself, and any other value does nothing. It repeats the branch of _IsVisibleChanged
        /// without the work-state check or the exception handler, so exceptions reach the caller.
        /// </summary>
        public void Choice(int choose)
        {
            if (choose == 0)
            {
                LoadProfile();
            }
            else if (choose == 1) // Customize Effect
            {
				m_bLoadProfile = true;
                lvEffect.SelectedIndex = 9;
                Customize_Effect.getInstance().Customize_init();
            }
        }

        /// <summary>
        /// Restores the lighting page from the stored profile and pushes it to the device: selects
        /// the stored effect, resets the other effects' boxes to profile defaults, loads the stored
        /// colour into the selected effect's boxes, reads them back as bytes and sends them with
        /// Interface.setEffect, or setRainbow for a rainbow Wave. Off, Custom Effect or an unknown
        /// index sends no effect. If nothing throws, it ends with switchCustomEffect(true) and sets
        /// m_bLoadProfile.
        /// </summary>
        public void LoadProfile()
        {
            // Setting SelectedIndex fires OnSelectionChanged at once, showing the matching panel;
            // m_bLoadProfile still holds its old value here, so on a first load Save is not
            // enabled by this change.
            lvEffect.SelectedIndex = Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "Effect"));

			// Must run before the switch: it resets every other effect to the profile default and
			// skips the selected index, whose boxes the matching case then fills with the stored
			// colour.
			LoadDefaultColorPicker(lvEffect.SelectedIndex);
            // Five entries are allocated and constructed, but only effect[0] is filled; the whole
            // array is passed to setEffect.
            EffectModeData[] effect = new EffectModeData[5];

            for (int i = 0; i < 5; i++)
                effect[i] = new EffectModeData();

            // Both flags are read for every effect. Rainbow is used only by Wave, where any
            // nonzero value selects rainbow; Random is used by Ripple, Reactive, Starry Night and
            // Quicksand, where only 1 selects random.
            int _iRandom, _iRainbow;
            _iRandom = Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "Random"));
            _iRainbow = Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "Rainbow"));

            // The lvEffect index and the effect code sent to the device differ: Static 1 to 0,
            // Breathing 2 to 1, Color Cycle 3 to 2, Wave 4 to 4, Ripple 5 to 5, Reactive 6 to 3,
            // Starry Night 7 to 6, Quicksand 8 to 7. The same code goes both into
            // byteSelectedEffect and into setEffect's first argument.
            switch (lvEffect.SelectedIndex)
            {
                case 1: // Static
                    {
                        effect[0].byteSelectedEffect = Convert.ToByte(0);

                        ucColorR_Static.bDoNotTriggerTextChange = true;
                        ucColorG_Static.bDoNotTriggerTextChange = true;
                        ucColorB_Static.bDoNotTriggerTextChange = true;

                        // ColorR, ColorG and ColorB are one set of keys shared by all effects,
                        // holding the colour of whichever effect was last saved or synced.
                        ucColorR_Static.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorR")));
                        ucColorG_Static.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorG")));
                        ucColorB_Static.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorB")));

                        ucColorR_Static.bDoNotTriggerTextChange = false;
                        ucColorG_Static.bDoNotTriggerTextChange = false;
                        ucColorB_Static.bDoNotTriggerTextChange = false;

                        // The colour is read back from the boxes rather than taken from the
                        // profile, so the device gets whatever the boxes hold after setValue.
                        // Convert.ToByte throws OverflowException for a value outside 0 to 255;
                        // nothing here catches it, so setEffect is skipped and the exception
                        // reaches the caller.
                        effect[0].byteColorR = Convert.ToByte(ucColorR_Static.getValue());
                        effect[0].byteColorG = Convert.ToByte(ucColorG_Static.getValue());
                        effect[0].byteColorB = Convert.ToByte(ucColorB_Static.getValue());
                        Interface.getInstance().setEffect(0, effect);
                        break;
                    }
                case 2: // Breathing
                    {
                        effect[0].byteSelectedEffect = Convert.ToByte(1);
                        // These speed and Ext1 constants for Breathing also appear in
                        // SetSyncEffect and SaveEffect, so the three places send the same packet
                        // for the same colour.
                        effect[0].byteSpeed = 107;
                        effect[0].byteExt1 = 255;

                        ucColorR_Breathing.bDoNotTriggerTextChange = true;
                        ucColorG_Breathing.bDoNotTriggerTextChange = true;
                        ucColorB_Breathing.bDoNotTriggerTextChange = true;
                        
                        ucColorR_Breathing.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorR")));
                        ucColorG_Breathing.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorG")));
                        ucColorB_Breathing.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorB")));

                        ucColorR_Breathing.bDoNotTriggerTextChange = false;
                        ucColorG_Breathing.bDoNotTriggerTextChange = false;
                        ucColorB_Breathing.bDoNotTriggerTextChange = false;

                        effect[0].byteColorR = Convert.ToByte(ucColorR_Breathing.getValue());
                        effect[0].byteColorG = Convert.ToByte(ucColorG_Breathing.getValue());
                        effect[0].byteColorB = Convert.ToByte(ucColorB_Breathing.getValue());
                        Interface.getInstance().setEffect(1, effect);
                        break;
                    }
                case 3: // Color Cycle
                    {
                        // Color Cycle sends no colour: only the effect code, speed, Ext1 and
                        // lightness 128 are set, and its boxes are not loaded.
                        effect[0].byteSelectedEffect = Convert.ToByte(2);
                        effect[0].byteSpeed = 121;
                        effect[0].byteExt1 = 255;
                        effect[0].byteLightness = 128;
                        
                        Interface.getInstance().setEffect(2, effect);
                        break;
                    }
                case 4: // Wave
                    {
                        // Stored Rainbow 0 means a single-colour wave: the colour radio is checked
                        // and the stored colour is sent with code 4.
                        if (0 == _iRainbow)
                        {
                            rbColor_Wave.IsChecked = true;
                            effect[0].byteSelectedEffect = Convert.ToByte(4);
                            effect[0].byteSpeed = 58;
                            effect[0].byteExt1 = 255;

                            ucColorR_Wave.bDoNotTriggerTextChange = true;
                            ucColorG_Wave.bDoNotTriggerTextChange = true;
                            ucColorB_Wave.bDoNotTriggerTextChange = true;
                            
                            ucColorR_Wave.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorR")));
                            ucColorG_Wave.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorG")));
                            ucColorB_Wave.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorB")));

                            ucColorR_Wave.bDoNotTriggerTextChange = false;
                            ucColorG_Wave.bDoNotTriggerTextChange = false;
                            ucColorB_Wave.bDoNotTriggerTextChange = false;

                            effect[0].byteColorR = Convert.ToByte(ucColorR_Wave.getValue());
                            effect[0].byteColorG = Convert.ToByte(ucColorG_Wave.getValue());
                            effect[0].byteColorB = Convert.ToByte(ucColorB_Wave.getValue());
                            Interface.getInstance().setEffect(4, effect);
                        }
                        else
                        {
                            // Rainbow wave: the stored colour is still loaded into the boxes so
                            // that switching back to the colour radio shows it, but only
                            // setRainbow is called and no colour is sent.
                            rbRainbow_Wave.IsChecked = true;
                            ucColorR_Wave.bDoNotTriggerTextChange = true;
                            ucColorG_Wave.bDoNotTriggerTextChange = true;
                            ucColorB_Wave.bDoNotTriggerTextChange = true;
                            
                            ucColorR_Wave.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorR")));
                            ucColorG_Wave.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorG")));
                            ucColorB_Wave.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorB")));

                            ucColorR_Wave.bDoNotTriggerTextChange = false;
                            ucColorG_Wave.bDoNotTriggerTextChange = false;
                            ucColorB_Wave.bDoNotTriggerTextChange = false;

                            Interface.getInstance().setRainbow();
                        }
                        break;
                    }
                case 5: // Ripple
                    {
                        // Ripple has the same list index and device code, 5.
                        effect[0].byteSelectedEffect = Convert.ToByte(5);
                        effect[0].byteSpeed = 108;
                        effect[0].byteExt1 = 255;

                        // Random 1 sends strRandColor "1" and checks the random radio; any other
                        // stored value checks the colour radio and sends "0". The colour is loaded
                        // and sent in both cases.
                        if (1 == _iRandom)
                        {
                            effect[0].strRandColor = "1";
                            rbRandom_Ripple.IsChecked = true;
                        }
                        else
                        {
                            effect[0].strRandColor = "0";
                            rbColor_Ripple.IsChecked = true;
                        }

                        // OnTextChanged_Ripple consults only the R box's flag when deciding
                        // whether to revert, so that flag is what governs the writes below.
                        ucColorR_Ripple.bDoNotTriggerTextChange = true;
                        ucColorR_Ripple.bDoNotTriggerTextChange = true;
                        ucColorR_Ripple.bDoNotTriggerTextChange = true;

                        ucColorR_Ripple.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorR")));
                        ucColorG_Ripple.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorG")));
                        ucColorB_Ripple.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorB")));

                        ucColorR_Ripple.bDoNotTriggerTextChange = false;
                        ucColorR_Ripple.bDoNotTriggerTextChange = false;
                        ucColorR_Ripple.bDoNotTriggerTextChange = false;

                        effect[0].byteColorR = Convert.ToByte(ucColorR_Ripple.getValue());
                        effect[0].byteColorG = Convert.ToByte(ucColorG_Ripple.getValue());
                        effect[0].byteColorB = Convert.ToByte(ucColorB_Ripple.getValue());
                        Interface.getInstance().setEffect(5, effect);
                        break;
                    }
                case 6: // Reactive
                    {
                        // Reactive is list index 6 but device code 3, with speed 56.
                        effect[0].byteSelectedEffect = Convert.ToByte(3);
                        effect[0].byteSpeed = 56;
                        effect[0].byteExt1 = 255;
                        
                        // Same Random rule as Ripple, applied to the Reactive radios.
                        if (1 == _iRandom)
                        {
                            effect[0].strRandColor = "1";
                            rbRandom_Reactive.IsChecked = true;
                        }
                        else
                        {
                            effect[0].strRandColor = "0";
                            rbColor_Reactive.IsChecked = true;
                        }
                        
                        ucColorR_Reactive.bDoNotTriggerTextChange = true;
                        ucColorG_Reactive.bDoNotTriggerTextChange = true;
                        ucColorB_Reactive.bDoNotTriggerTextChange = true;

                        ucColorR_Reactive.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorR")));
                        ucColorG_Reactive.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorG")));
                        ucColorB_Reactive.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorB")));

                        ucColorR_Reactive.bDoNotTriggerTextChange = false;
                        ucColorG_Reactive.bDoNotTriggerTextChange = false;
                        ucColorB_Reactive.bDoNotTriggerTextChange = false;

                        effect[0].byteColorR = Convert.ToByte(ucColorR_Reactive.getValue());
                        effect[0].byteColorG = Convert.ToByte(ucColorG_Reactive.getValue());
                        effect[0].byteColorB = Convert.ToByte(ucColorB_Reactive.getValue());
                        Interface.getInstance().setEffect(3, effect);
						break;
                    }
                case 7: // StarryNight
                    {
                        // Starry Night uses Ext1 130 where the other coloured effects use 255;
                        // SaveEffect sends the same value.
                        effect[0].byteSelectedEffect = Convert.ToByte(6);
                        effect[0].byteSpeed = 54;
                        effect[0].byteExt1 = 130;

                        if (1 == _iRandom)
                        {
                            effect[0].strRandColor = "1";
                            rbRandom_StarryNight.IsChecked = true;
                        }
                        else
                        {
                            effect[0].strRandColor = "0";
                            rbColor_StarryNight.IsChecked = true;
                        }

                        ucColorR_StarryNight.bDoNotTriggerTextChange = true;
                        ucColorG_StarryNight.bDoNotTriggerTextChange = true;
                        ucColorB_StarryNight.bDoNotTriggerTextChange = true;

                        ucColorR_StarryNight.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorR")));
                        ucColorG_StarryNight.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorG")));
                        ucColorB_StarryNight.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorB")));

                        ucColorR_StarryNight.bDoNotTriggerTextChange = false;
                        ucColorG_StarryNight.bDoNotTriggerTextChange = false;
                        ucColorB_StarryNight.bDoNotTriggerTextChange = false;

                        effect[0].byteColorR = Convert.ToByte(ucColorR_StarryNight.getValue());
                        effect[0].byteColorG = Convert.ToByte(ucColorG_StarryNight.getValue());
                        effect[0].byteColorB = Convert.ToByte(ucColorB_StarryNight.getValue());
                        Interface.getInstance().setEffect(6, effect);
						break;
                    }
                case 8: // Quicksand
                    {
                        // Quicksand follows the same random and colour pattern as Ripple and in
                        // addition fills six row colour sets.
                        effect[0].byteSelectedEffect = Convert.ToByte(7);
                        effect[0].byteSpeed = 103;
                        effect[0].byteExt1 = 255;

                        if (1 == _iRandom)
                        {
                            effect[0].strRandColor = "1";
                            rbRandom_Quicksand.IsChecked = true;
                        }
                        else
                        {
                            effect[0].strRandColor = "0";
                            rbColor_Quicksand.IsChecked = true;
                        }

                        // As with Ripple, OnTextChanged_Quicksand checks only the R box's flag
                        // before reverting.
                        ucColorR_Quicksand.bDoNotTriggerTextChange = true;
                        ucColorR_Quicksand.bDoNotTriggerTextChange = true;
                        ucColorR_Quicksand.bDoNotTriggerTextChange = true;

                        ucColorR_Quicksand.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorR")));
                        ucColorG_Quicksand.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorG")));
                        ucColorB_Quicksand.setValue(Convert.ToInt32(IniHelper.getInstance().getProfile("Lighting", "ColorB")));

                        ucColorR_Quicksand.bDoNotTriggerTextChange = false;
                        ucColorR_Quicksand.bDoNotTriggerTextChange = false;
                        ucColorR_Quicksand.bDoNotTriggerTextChange = false;

                        effect[0].byteColorR = Convert.ToByte(ucColorR_Quicksand.getValue());
                        effect[0].byteColorG = Convert.ToByte(ucColorG_Quicksand.getValue());
                        effect[0].byteColorB = Convert.ToByte(ucColorB_Quicksand.getValue());
                        
                        // All six rows receive the one colour from the Quicksand boxes; this page
                        // has no per-row editing. Example: boxes (0, 255, 0) give Row1 to Row6
                        // each (0, 255, 0).
                        effect[0].byteColorR_Row1 = Convert.ToByte(ucColorR_Quicksand.getValue());
                        effect[0].byteColorG_Row1 = Convert.ToByte(ucColorG_Quicksand.getValue());
                        effect[0].byteColorB_Row1 = Convert.ToByte(ucColorB_Quicksand.getValue());
                        effect[0].byteColorR_Row2 = Convert.ToByte(ucColorR_Quicksand.getValue());
                        effect[0].byteColorG_Row2 = Convert.ToByte(ucColorG_Quicksand.getValue());
                        effect[0].byteColorB_Row2 = Convert.ToByte(ucColorB_Quicksand.getValue());
                        effect[0].byteColorR_Row3 = Convert.ToByte(ucColorR_Quicksand.getValue());
                        effect[0].byteColorG_Row3 = Convert.ToByte(ucColorG_Quicksand.getValue());
                        effect[0].byteColorB_Row3 = Convert.ToByte(ucColorB_Quicksand.getValue());
                        effect[0].byteColorR_Row4 = Convert.ToByte(ucColorR_Quicksand.getValue());
                        effect[0].byteColorG_Row4 = Convert.ToByte(ucColorG_Quicksand.getValue());
                        effect[0].byteColorB_Row4 = Convert.ToByte(ucColorB_Quicksand.getValue());
                        effect[0].byteColorR_Row5 = Convert.ToByte(ucColorR_Quicksand.getValue());
                        effect[0].byteColorG_Row5 = Convert.ToByte(ucColorG_Quicksand.getValue());
                        effect[0].byteColorB_Row5 = Convert.ToByte(ucColorB_Quicksand.getValue());
                        effect[0].byteColorR_Row6 = Convert.ToByte(ucColorR_Quicksand.getValue());
                        effect[0].byteColorG_Row6 = Convert.ToByte(ucColorG_Quicksand.getValue());
                        effect[0].byteColorB_Row6 = Convert.ToByte(ucColorB_Quicksand.getValue());
                        Interface.getInstance().setEffect(7, effect);
                        break;
                    }
            }

			// Called after every branch, including Off, Custom Effect and an unknown index where
			// no setEffect was sent.
			Interface.getInstance().switchCustomEffect(true);
            // From here on, edits and selection changes on this page enable Save.
            m_bLoadProfile = true;
        }
        
        /// <summary>
        /// Resets the lighting profile to Breathing with Random and Rainbow off, stores the current
        /// MainPage profile's default colour, sets the boxes of every coloured effect to that
        /// colour, and, if the CE profile is not in Customize Effect mode, resets Customize_Effect
        /// and sends Breathing with that colour. Unlike LoadDefaultColorPicker it also resets the
        /// currently selected effect.
        /// </summary>
        public void LoadDefault()
        {
            // "2" is the Breathing index in lvEffect, so the next LoadProfile selects Breathing.
            IniHelper.getInstance().setProfile("Lighting", "Effect", "2");
            IniHelper.getInstance().setProfile("Lighting", "Random", "0");
            IniHelper.getInstance().setProfile("Lighting", "Rainbow", "0");

            // Read once, before the switch. OnClick's Default path writes "0" just before calling
            // here, so from there CEDefault runs and Breathing is sent.
            int iCustomizeEffect = Convert.ToInt32(IniHelper.getInstance().getCEProfile("Profile", "Customize Effect")); 

            // Same five profile colours as LoadDefaultColorPicker. For an index outside 1 to 5 the
            // stored colour and the boxes keep their old values, yet the Breathing send below
            // still runs with whatever the Breathing boxes hold.
            switch(MainPage.getInstance().iProfileIndex)
            {
                case 1: // Z series -- Red
                    {
                        // Stored once for all effects, matching how LoadProfile reads ColorR,
                        // ColorG and ColorB whatever effect is selected.
                        IniHelper.getInstance().setProfile("Lighting", "ColorR", "255");
                        IniHelper.getInstance().setProfile("Lighting", "ColorG", "0");
                        IniHelper.getInstance().setProfile("Lighting", "ColorB", "0");

                        // Each panel is written under its no-trigger flags so the TextChanged
                        // handlers do not revert the new default.
                        ucColorR_Static.bDoNotTriggerTextChange = true;
                        ucColorG_Static.bDoNotTriggerTextChange = true;
                        ucColorB_Static.bDoNotTriggerTextChange = true;

                        ucColorR_Static.setValue(255);
                        ucColorG_Static.setValue(0);
                        ucColorB_Static.setValue(0);

                        ucColorR_Static.bDoNotTriggerTextChange = false;
                        ucColorG_Static.bDoNotTriggerTextChange = false;
                        ucColorB_Static.bDoNotTriggerTextChange = false;

                        ucColorR_Breathing.bDoNotTriggerTextChange = true;
                        ucColorG_Breathing.bDoNotTriggerTextChange = true;
                        ucColorB_Breathing.bDoNotTriggerTextChange = true;

                        ucColorR_Breathing.setValue(255);
                        ucColorG_Breathing.setValue(0);
                        ucColorB_Breathing.setValue(0);

                        ucColorR_Breathing.bDoNotTriggerTextChange = false;
                        ucColorG_Breathing.bDoNotTriggerTextChange = false;
                        ucColorB_Breathing.bDoNotTriggerTextChange = false;

                        ucColorR_Wave.bDoNotTriggerTextChange = true;
                        ucColorG_Wave.bDoNotTriggerTextChange = true;
                        ucColorB_Wave.bDoNotTriggerTextChange = true;

                        ucColorR_Wave.setValue(255);
                        ucColorG_Wave.setValue(0);
                        ucColorB_Wave.setValue(0);

                        ucColorR_Wave.bDoNotTriggerTextChange = false;
                        ucColorG_Wave.bDoNotTriggerTextChange = false;
                        ucColorB_Wave.bDoNotTriggerTextChange = false;

                        ucColorR_Ripple.bDoNotTriggerTextChange = true;
                        ucColorG_Ripple.bDoNotTriggerTextChange = true;
                        ucColorB_Ripple.bDoNotTriggerTextChange = true;

                        ucColorR_Ripple.setValue(255);
                        ucColorG_Ripple.setValue(0);
                        ucColorB_Ripple.setValue(0);

                        ucColorR_Ripple.bDoNotTriggerTextChange = false;
                        ucColorG_Ripple.bDoNotTriggerTextChange = false;
                        ucColorB_Ripple.bDoNotTriggerTextChange = false;

                        ucColorR_Reactive.bDoNotTriggerTextChange = true;
                        ucColorG_Reactive.bDoNotTriggerTextChange = true;
                        ucColorB_Reactive.bDoNotTriggerTextChange = true;

                        ucColorR_Reactive.setValue(255);
                        ucColorG_Reactive.setValue(0);
                        ucColorB_Reactive.setValue(0);

                        ucColorR_Reactive.bDoNotTriggerTextChange = false;
                        ucColorG_Reactive.bDoNotTriggerTextChange = false;
                        ucColorB_Reactive.bDoNotTriggerTextChange = false;

                        ucColorR_StarryNight.bDoNotTriggerTextChange = true;
                        ucColorG_StarryNight.bDoNotTriggerTextChange = true;
                        ucColorB_StarryNight.bDoNotTriggerTextChange = true;

                        ucColorR_StarryNight.setValue(255);
                        ucColorG_StarryNight.setValue(0);
                        ucColorB_StarryNight.setValue(0);

                        ucColorR_StarryNight.bDoNotTriggerTextChange = false;
                        ucColorG_StarryNight.bDoNotTriggerTextChange = false;
                        ucColorB_StarryNight.bDoNotTriggerTextChange = false;

                        ucColorR_Quicksand.bDoNotTriggerTextChange = true;
                        ucColorG_Quicksand.bDoNotTriggerTextChange = true;
                        ucColorB_Quicksand.bDoNotTriggerTextChange = true;

                        ucColorR_Quicksand.setValue(255);
                        ucColorG_Quicksand.setValue(0);
                        ucColorB_Quicksand.setValue(0);

                        ucColorR_Quicksand.bDoNotTriggerTextChange = false;
                        ucColorG_Quicksand.bDoNotTriggerTextChange = false;
                        ucColorB_Quicksand.bDoNotTriggerTextChange = false;

                        // Customize_Effect is reset only when the CE profile is not in Customize
                        // Effect mode; with the flag at 1 the custom effect data is kept.
                        if (0 == iCustomizeEffect)
                            Customize_Effect.getInstance().CEDefault();

                        break;
                    }
                // Purple: stored and shown as (255, 0, 255).
                case 2: // Z series -- Purple
                    {
                        IniHelper.getInstance().setProfile("Lighting", "ColorR", "255");
                        IniHelper.getInstance().setProfile("Lighting", "ColorG", "0");
                        IniHelper.getInstance().setProfile("Lighting", "ColorB", "255");

                        ucColorR_Static.bDoNotTriggerTextChange = true;
                        ucColorG_Static.bDoNotTriggerTextChange = true;
                        ucColorB_Static.bDoNotTriggerTextChange = true;

                        ucColorR_Static.setValue(255);
                        ucColorG_Static.setValue(0);
                        ucColorB_Static.setValue(255);

                        ucColorR_Static.bDoNotTriggerTextChange = false;
                        ucColorG_Static.bDoNotTriggerTextChange = false;
                        ucColorB_Static.bDoNotTriggerTextChange = false;

                        ucColorR_Breathing.bDoNotTriggerTextChange = true;
                        ucColorG_Breathing.bDoNotTriggerTextChange = true;
                        ucColorB_Breathing.bDoNotTriggerTextChange = true;

                        ucColorR_Breathing.setValue(255);
                        ucColorG_Breathing.setValue(0);
                        ucColorB_Breathing.setValue(255);

                        ucColorR_Breathing.bDoNotTriggerTextChange = false;
                        ucColorG_Breathing.bDoNotTriggerTextChange = false;
                        ucColorB_Breathing.bDoNotTriggerTextChange = false;

                        ucColorR_Wave.bDoNotTriggerTextChange = true;
                        ucColorG_Wave.bDoNotTriggerTextChange = true;
                        ucColorB_Wave.bDoNotTriggerTextChange = true;

                        ucColorR_Wave.setValue(255);
                        ucColorG_Wave.setValue(0);
                        ucColorB_Wave.setValue(255);

                        ucColorR_Wave.bDoNotTriggerTextChange = false;
                        ucColorG_Wave.bDoNotTriggerTextChange = false;
                        ucColorB_Wave.bDoNotTriggerTextChange = false;

                        ucColorR_Ripple.bDoNotTriggerTextChange = true;
                        ucColorG_Ripple.bDoNotTriggerTextChange = true;
                        ucColorB_Ripple.bDoNotTriggerTextChange = true;

                        ucColorR_Ripple.setValue(255);
                        ucColorG_Ripple.setValue(0);
                        ucColorB_Ripple.setValue(255);

                        ucColorR_Ripple.bDoNotTriggerTextChange = false;
                        ucColorG_Ripple.bDoNotTriggerTextChange = false;
                        ucColorB_Ripple.bDoNotTriggerTextChange = false;

                        ucColorR_Reactive.bDoNotTriggerTextChange = true;
                        ucColorG_Reactive.bDoNotTriggerTextChange = true;
                        ucColorB_Reactive.bDoNotTriggerTextChange = true;

                        ucColorR_Reactive.setValue(255);
                        ucColorG_Reactive.setValue(0);
                        ucColorB_Reactive.setValue(255);

                        ucColorR_Reactive.bDoNotTriggerTextChange = false;
                        ucColorG_Reactive.bDoNotTriggerTextChange = false;
                        ucColorB_Reactive.bDoNotTriggerTextChange = false;

                        ucColorR_StarryNight.bDoNotTriggerTextChange = true;
                        ucColorG_StarryNight.bDoNotTriggerTextChange = true;
                        ucColorB_StarryNight.bDoNotTriggerTextChange = true;

                        ucColorR_StarryNight.setValue(255);
                        ucColorG_StarryNight.setValue(0);
                        ucColorB_StarryNight.setValue(255);

                        ucColorR_StarryNight.bDoNotTriggerTextChange = false;
                        ucColorG_StarryNight.bDoNotTriggerTextChange = false;
                        ucColorB_StarryNight.bDoNotTriggerTextChange = false;

                        ucColorR_Quicksand.bDoNotTriggerTextChange = true;
                        ucColorG_Quicksand.bDoNotTriggerTextChange = true;
                        ucColorB_Quicksand.bDoNotTriggerTextChange = true;

                        ucColorR_Quicksand.setValue(255);
                        ucColorG_Quicksand.setValue(0);
                        ucColorB_Quicksand.setValue(255);

                        ucColorR_Quicksand.bDoNotTriggerTextChange = false;
                        ucColorG_Quicksand.bDoNotTriggerTextChange = false;
                        ucColorB_Quicksand.bDoNotTriggerTextChange = false;

                        if (0 == iCustomizeEffect)
                            Customize_Effect.getInstance().CEDefault();

                        break;
                    }
                // Blue: stored and shown as (0, 0, 255).
                case 3: // Z series -- Blue
                    {
                        IniHelper.getInstance().setProfile("Lighting", "ColorR", "0");
                        IniHelper.getInstance().setProfile("Lighting", "ColorG", "0");
                        IniHelper.getInstance().setProfile("Lighting", "ColorB", "255");

                        ucColorR_Static.bDoNotTriggerTextChange = true;
                        ucColorG_Static.bDoNotTriggerTextChange = true;
                        ucColorB_Static.bDoNotTriggerTextChange = true;

                        ucColorR_Static.setValue(0);
                        ucColorG_Static.setValue(0);
                        ucColorB_Static.setValue(255);

                        ucColorR_Static.bDoNotTriggerTextChange = false;
                        ucColorG_Static.bDoNotTriggerTextChange = false;
                        ucColorB_Static.bDoNotTriggerTextChange = false;

                        ucColorR_Breathing.bDoNotTriggerTextChange = true;
                        ucColorG_Breathing.bDoNotTriggerTextChange = true;
                        ucColorB_Breathing.bDoNotTriggerTextChange = true;

                        ucColorR_Breathing.setValue(0);
                        ucColorG_Breathing.setValue(0);
                        ucColorB_Breathing.setValue(255);

                        ucColorR_Breathing.bDoNotTriggerTextChange = false;
                        ucColorG_Breathing.bDoNotTriggerTextChange = false;
                        ucColorB_Breathing.bDoNotTriggerTextChange = false;

                        ucColorR_Wave.bDoNotTriggerTextChange = true;
                        ucColorG_Wave.bDoNotTriggerTextChange = true;
                        ucColorB_Wave.bDoNotTriggerTextChange = true;

                        ucColorR_Wave.setValue(0);
                        ucColorG_Wave.setValue(0);
                        ucColorB_Wave.setValue(255);

                        ucColorR_Wave.bDoNotTriggerTextChange = false;
                        ucColorG_Wave.bDoNotTriggerTextChange = false;
                        ucColorB_Wave.bDoNotTriggerTextChange = false;

                        ucColorR_Ripple.bDoNotTriggerTextChange = true;
                        ucColorG_Ripple.bDoNotTriggerTextChange = true;
                        ucColorB_Ripple.bDoNotTriggerTextChange = true;

                        ucColorR_Ripple.setValue(0);
                        ucColorG_Ripple.setValue(0);
                        ucColorB_Ripple.setValue(255);

                        ucColorR_Ripple.bDoNotTriggerTextChange = false;
                        ucColorG_Ripple.bDoNotTriggerTextChange = false;
                        ucColorB_Ripple.bDoNotTriggerTextChange = false;

                        ucColorR_Reactive.bDoNotTriggerTextChange = true;
                        ucColorG_Reactive.bDoNotTriggerTextChange = true;
                        ucColorB_Reactive.bDoNotTriggerTextChange = true;

                        ucColorR_Reactive.setValue(0);
                        ucColorG_Reactive.setValue(0);
                        ucColorB_Reactive.setValue(255);

                        ucColorR_Reactive.bDoNotTriggerTextChange = false;
                        ucColorG_Reactive.bDoNotTriggerTextChange = false;
                        ucColorB_Reactive.bDoNotTriggerTextChange = false;

                        ucColorR_StarryNight.bDoNotTriggerTextChange = true;
                        ucColorG_StarryNight.bDoNotTriggerTextChange = true;
                        ucColorB_StarryNight.bDoNotTriggerTextChange = true;

                        ucColorR_StarryNight.setValue(0);
                        ucColorG_StarryNight.setValue(0);
                        ucColorB_StarryNight.setValue(255);

                        ucColorR_StarryNight.bDoNotTriggerTextChange = false;
                        ucColorG_StarryNight.bDoNotTriggerTextChange = false;
                        ucColorB_StarryNight.bDoNotTriggerTextChange = false;

                        ucColorR_Quicksand.bDoNotTriggerTextChange = true;
                        ucColorG_Quicksand.bDoNotTriggerTextChange = true;
                        ucColorB_Quicksand.bDoNotTriggerTextChange = true;

                        ucColorR_Quicksand.setValue(0);
                        ucColorG_Quicksand.setValue(0);
                        ucColorB_Quicksand.setValue(255);

                        ucColorR_Quicksand.bDoNotTriggerTextChange = false;
                        ucColorG_Quicksand.bDoNotTriggerTextChange = false;
                        ucColorB_Quicksand.bDoNotTriggerTextChange = false;

                        if (0 == iCustomizeEffect)
                            Customize_Effect.getInstance().CEDefault();

                        break;
                    }
                // Green: stored and shown as (0, 255, 0).
                case 4: // Z series -- Green
                    {
                        IniHelper.getInstance().setProfile("Lighting", "ColorR", "0");
                        IniHelper.getInstance().setProfile("Lighting", "ColorG", "255");
                        IniHelper.getInstance().setProfile("Lighting", "ColorB", "0");

                        ucColorR_Static.bDoNotTriggerTextChange = true;
                        ucColorG_Static.bDoNotTriggerTextChange = true;
                        ucColorB_Static.bDoNotTriggerTextChange = true;

                        ucColorR_Static.setValue(0);
                        ucColorG_Static.setValue(255);
                        ucColorB_Static.setValue(0);

                        ucColorR_Static.bDoNotTriggerTextChange = false;
                        ucColorG_Static.bDoNotTriggerTextChange = false;
                        ucColorB_Static.bDoNotTriggerTextChange = false;

                        ucColorR_Breathing.bDoNotTriggerTextChange = true;
                        ucColorG_Breathing.bDoNotTriggerTextChange = true;
                        ucColorB_Breathing.bDoNotTriggerTextChange = true;

                        ucColorR_Breathing.setValue(0);
                        ucColorG_Breathing.setValue(255);
                        ucColorB_Breathing.setValue(0);

                        ucColorR_Breathing.bDoNotTriggerTextChange = false;
                        ucColorG_Breathing.bDoNotTriggerTextChange = false;
                        ucColorB_Breathing.bDoNotTriggerTextChange = false;

                        ucColorR_Wave.bDoNotTriggerTextChange = true;
                        ucColorG_Wave.bDoNotTriggerTextChange = true;
                        ucColorB_Wave.bDoNotTriggerTextChange = true;

                        ucColorR_Wave.setValue(0);
                        ucColorG_Wave.setValue(255);
                        ucColorB_Wave.setValue(0);

                        ucColorR_Wave.bDoNotTriggerTextChange = false;
                        ucColorG_Wave.bDoNotTriggerTextChange = false;
                        ucColorB_Wave.bDoNotTriggerTextChange = false;

                        ucColorR_Ripple.bDoNotTriggerTextChange = true;
                        ucColorG_Ripple.bDoNotTriggerTextChange = true;
                        ucColorB_Ripple.bDoNotTriggerTextChange = true;

                        ucColorR_Ripple.setValue(0);
                        ucColorG_Ripple.setValue(255);
                        ucColorB_Ripple.setValue(0);

                        ucColorR_Ripple.bDoNotTriggerTextChange = false;
                        ucColorG_Ripple.bDoNotTriggerTextChange = false;
                        ucColorB_Ripple.bDoNotTriggerTextChange = false;

                        ucColorR_Reactive.bDoNotTriggerTextChange = true;
                        ucColorG_Reactive.bDoNotTriggerTextChange = true;
                        ucColorB_Reactive.bDoNotTriggerTextChange = true;

                        ucColorR_Reactive.setValue(0);
                        ucColorG_Reactive.setValue(255);
                        ucColorB_Reactive.setValue(0);

                        ucColorR_Reactive.bDoNotTriggerTextChange = false;
                        ucColorG_Reactive.bDoNotTriggerTextChange = false;
                        ucColorB_Reactive.bDoNotTriggerTextChange = false;

                        ucColorR_StarryNight.bDoNotTriggerTextChange = true;
                        ucColorG_StarryNight.bDoNotTriggerTextChange = true;
                        ucColorB_StarryNight.bDoNotTriggerTextChange = true;

                        ucColorR_StarryNight.setValue(0);
                        ucColorG_StarryNight.setValue(255);
                        ucColorB_StarryNight.setValue(0);

                        ucColorR_StarryNight.bDoNotTriggerTextChange = false;
                        ucColorG_StarryNight.bDoNotTriggerTextChange = false;
                        ucColorB_StarryNight.bDoNotTriggerTextChange = false;

                        ucColorR_Quicksand.bDoNotTriggerTextChange = true;
                        ucColorG_Quicksand.bDoNotTriggerTextChange = true;
                        ucColorB_Quicksand.bDoNotTriggerTextChange = true;

                        ucColorR_Quicksand.setValue(0);
                        ucColorG_Quicksand.setValue(255);
                        ucColorB_Quicksand.setValue(0);

                        ucColorR_Quicksand.bDoNotTriggerTextChange = false;
                        ucColorG_Quicksand.bDoNotTriggerTextChange = false;
                        ucColorB_Quicksand.bDoNotTriggerTextChange = false;

                        if (0 == iCustomizeEffect)
                            Customize_Effect.getInstance().CEDefault();

                        break;
                    }
                // Yellow: stored and shown as (255, 255, 0).
                case 5: // Z series -- Yellow
                    {
                        IniHelper.getInstance().setProfile("Lighting", "ColorR", "255");
                        IniHelper.getInstance().setProfile("Lighting", "ColorG", "255");
                        IniHelper.getInstance().setProfile("Lighting", "ColorB", "0");

                        ucColorR_Static.bDoNotTriggerTextChange = true;
                        ucColorG_Static.bDoNotTriggerTextChange = true;
                        ucColorB_Static.bDoNotTriggerTextChange = true;

                        ucColorR_Static.setValue(255);
                        ucColorG_Static.setValue(255);
                        ucColorB_Static.setValue(0);

                        ucColorR_Static.bDoNotTriggerTextChange = false;
                        ucColorG_Static.bDoNotTriggerTextChange = false;
                        ucColorB_Static.bDoNotTriggerTextChange = false;

                        ucColorR_Breathing.bDoNotTriggerTextChange = true;
                        ucColorG_Breathing.bDoNotTriggerTextChange = true;
                        ucColorB_Breathing.bDoNotTriggerTextChange = true;

                        ucColorR_Breathing.setValue(255);
                        ucColorG_Breathing.setValue(255);
                        ucColorB_Breathing.setValue(0);

                        ucColorR_Breathing.bDoNotTriggerTextChange = false;
                        ucColorG_Breathing.bDoNotTriggerTextChange = false;
                        ucColorB_Breathing.bDoNotTriggerTextChange = false;

                        ucColorR_Wave.bDoNotTriggerTextChange = true;
                        ucColorG_Wave.bDoNotTriggerTextChange = true;
                        ucColorB_Wave.bDoNotTriggerTextChange = true;

                        ucColorR_Wave.setValue(255);
                        ucColorG_Wave.setValue(255);
                        ucColorB_Wave.setValue(0);

                        ucColorR_Wave.bDoNotTriggerTextChange = false;
                        ucColorG_Wave.bDoNotTriggerTextChange = false;
                        ucColorB_Wave.bDoNotTriggerTextChange = false;

                        ucColorR_Ripple.bDoNotTriggerTextChange = true;
                        ucColorG_Ripple.bDoNotTriggerTextChange = true;
                        ucColorB_Ripple.bDoNotTriggerTextChange = true;

                        ucColorR_Ripple.setValue(255);
                        ucColorG_Ripple.setValue(255);
                        ucColorB_Ripple.setValue(0);

                        ucColorR_Ripple.bDoNotTriggerTextChange = false;
                        ucColorG_Ripple.bDoNotTriggerTextChange = false;
                        ucColorB_Ripple.bDoNotTriggerTextChange = false;

                        ucColorR_Reactive.bDoNotTriggerTextChange = true;
                        ucColorG_Reactive.bDoNotTriggerTextChange = true;
                        ucColorB_Reactive.bDoNotTriggerTextChange = true;

                        ucColorR_Reactive.setValue(255);
                        ucColorG_Reactive.setValue(255);
                        ucColorB_Reactive.setValue(0);

                        ucColorR_Reactive.bDoNotTriggerTextChange = false;
                        ucColorG_Reactive.bDoNotTriggerTextChange = false;
                        ucColorB_Reactive.bDoNotTriggerTextChange = false;

                        ucColorR_StarryNight.bDoNotTriggerTextChange = true;
                        ucColorG_StarryNight.bDoNotTriggerTextChange = true;
                        ucColorB_StarryNight.bDoNotTriggerTextChange = true;

                        ucColorR_StarryNight.setValue(255);
                        ucColorG_StarryNight.setValue(255);
                        ucColorB_StarryNight.setValue(0);

                        ucColorR_StarryNight.bDoNotTriggerTextChange = false;
                        ucColorG_StarryNight.bDoNotTriggerTextChange = false;
                        ucColorB_StarryNight.bDoNotTriggerTextChange = false;

                        ucColorR_Quicksand.bDoNotTriggerTextChange = true;
                        ucColorG_Quicksand.bDoNotTriggerTextChange = true;
                        ucColorB_Quicksand.bDoNotTriggerTextChange = true;

                        ucColorR_Quicksand.setValue(255);
                        ucColorG_Quicksand.setValue(255);
                        ucColorB_Quicksand.setValue(0);

                        ucColorR_Quicksand.bDoNotTriggerTextChange = false;
                        ucColorG_Quicksand.bDoNotTriggerTextChange = false;
                        ucColorB_Quicksand.bDoNotTriggerTextChange = false;

                        if (0 == iCustomizeEffect)
                            Customize_Effect.getInstance().CEDefault();

                        break;
                    }
            }

            // With Customize Effect on, nothing is sent and the list selection is left unchanged.
            if (0 == iCustomizeEffect)
            {
                // A one-element array is sent here, unlike the five-element arrays elsewhere, and
                // only the colour and effect code are set on it.
                EffectModeData[] effect_Lig = null;
                effect_Lig = new EffectModeData[1];
                effect_Lig[0] = new EffectModeData();

                // Taken from the Breathing boxes just filled above; for profile 4 this is (0, 255,
                // 0).
                effect_Lig[0].byteColorR = Convert.ToByte(ucColorR_Breathing.getValue());
                effect_Lig[0].byteColorG = Convert.ToByte(ucColorG_Breathing.getValue());
                effect_Lig[0].byteColorB = Convert.ToByte(ucColorB_Breathing.getValue());

                // Selecting Breathing shows its panel through OnSelectionChanged, matching the
                // Effect value written at the top.
                lvEffect.SelectedIndex = 2;
                effect_Lig[0].byteSelectedEffect = Convert.ToByte(1);

                Interface.getInstance().setEffect(1, effect_Lig);
            }
        }

        /// <summary>
        /// Applies an effect chosen elsewhere, where iEffectIndex is an lvEffect index, with an
        /// explicit colour: stores the effect and colour, selects the effect in the list, and for
        /// Static, Breathing or Color Cycle fills the boxes and sends it. Any other index is stored
        /// and selected but nothing is sent to the device.
        /// </summary>
        public void SetSyncEffect(int iEffectIndex, int iColorR, int iColorG, int iColorB)
        {
            // Written before the colour is converted, so a channel outside 0 to 255 makes
            // Convert.ToByte throw after the Effect key has changed but before the colour keys are
            // written.
            IniHelper.getInstance().setProfile("Lighting", "Effect", iEffectIndex.ToString());

            EffectModeData[] effect = null;
            effect = new EffectModeData[5];

            for (int i = 0; i < 5; i++)
                effect[i] = new EffectModeData();

            // Only effect[0] is filled; the other four entries go out as constructed.
            effect[0].byteColorR = Convert.ToByte(iColorR);
            effect[0].byteColorG = Convert.ToByte(iColorG);
            effect[0].byteColorB = Convert.ToByte(iColorB);

            IniHelper.getInstance().setProfile("Lighting", "ColorR", iColorR.ToString());
            IniHelper.getInstance().setProfile("Lighting", "ColorG", iColorG.ToString());
            IniHelper.getInstance().setProfile("Lighting", "ColorB", iColorB.ToString());

            // Fires OnSelectionChanged, which shows the panel for the index and enables Save once
            // a profile has been loaded.
            lvEffect.SelectedIndex = iEffectIndex;

            if (1 == iEffectIndex)
            {
                // Only the R box's flag is raised; that is the flag OnTextChanged_Static checks
                // before reverting a colour outside the picker bounds.
                ucColorR_Static.bDoNotTriggerTextChange = true;

                ucColorR_Static.setValue(iColorR);
                ucColorG_Static.setValue(iColorG);
                ucColorB_Static.setValue(iColorB);

                ucColorR_Static.bDoNotTriggerTextChange = false;

                effect[0].byteSelectedEffect = Convert.ToByte(0);
                Interface.getInstance().setEffect(0, effect);
            }
            else if (2 == iEffectIndex)
            {
                // Same single-flag pattern as the Static branch, for the Breathing boxes.
                ucColorR_Breathing.bDoNotTriggerTextChange = true;

                ucColorR_Breathing.setValue(iColorR);
                ucColorG_Breathing.setValue(iColorG);
                ucColorB_Breathing.setValue(iColorB);

                ucColorR_Breathing.bDoNotTriggerTextChange = false;

                // Same code, speed and Ext1 as LoadProfile's Breathing case.
                effect[0].byteSelectedEffect = Convert.ToByte(1);
                effect[0].byteSpeed = 107;
                effect[0].byteExt1 = 255;

                Interface.getInstance().setEffect(1, effect);
            }
            else if (3 == iEffectIndex)
            {
                // Color Cycle replaces the passed colour with zeros both in the packet and in the
                // stored profile, matching what SaveEffect stores for that effect.
                effect[0].byteColorR = 0;
                effect[0].byteColorG = 0;
                effect[0].byteColorB = 0;

                IniHelper.getInstance().setProfile("Lighting", "ColorR", "0");
                IniHelper.getInstance().setProfile("Lighting", "ColorG", "0");
                IniHelper.getInstance().setProfile("Lighting", "ColorB", "0");

                effect[0].byteSelectedEffect = Convert.ToByte(2);
                effect[0].byteLightness = 128;
                effect[0].byteSpeed = 121;
                effect[0].byteExt1 = 255;

                Interface.getInstance().setEffect(2, effect);
            }
        }

        /// <summary>
        /// Persists the page's current choice and pushes it to the device: stores the list index,
        /// identifies the effect by the localized name in the selected item, and for a coloured
        /// effect stores and sends the colour from that effect's boxes with its fixed speed and
        /// Ext1 and, where it applies, the random or rainbow flag. Custom Effect matches no branch,
        /// so only the index is stored.
        /// </summary>
        public void SaveEffect()
        {
            // Save to configure file
            IniHelper.getInstance().setProfile("Lighting", "Effect", lvEffect.SelectedIndex.ToString());

            EffectModeData[] effect = null;
            effect = new EffectModeData[5];

            for (int i = 0; i < 5; i++)
                effect[i] = new EffectModeData();

            // The item text is compared with each localized name in turn using Contains, so the
            // first contained name wins; the order Static, Breathing, Color Cycle, Wave, Ripple,
            // Reactive, Starry Night, Quicksand, Off decides the branch for a text containing more
            // than one name.
            if (lvEffect.SelectedItem.ToString().Contains(MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Static")))
            {
                // Convert.ToByte runs before the profile is written, so a box value above 255
                // throws before the colour keys change; OnClick's catch logs it.
                effect[0].byteColorR = Convert.ToByte(ucColorR_Static.getValue());
                effect[0].byteColorG = Convert.ToByte(ucColorG_Static.getValue());
                effect[0].byteColorB = Convert.ToByte(ucColorB_Static.getValue());

                IniHelper.getInstance().setProfile("Lighting", "ColorR", ucColorR_Static.getValue().ToString());
                IniHelper.getInstance().setProfile("Lighting", "ColorG", ucColorG_Static.getValue().ToString());
                IniHelper.getInstance().setProfile("Lighting", "ColorB", ucColorB_Static.getValue().ToString());

                effect[0].byteSelectedEffect = Convert.ToByte(0);
                Interface.getInstance().setEffect(0, effect);
            }
            else if (lvEffect.SelectedValue.ToString().Contains(MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Breathing")))
            {
                effect[0].byteColorR = Convert.ToByte(ucColorR_Breathing.getValue());
                effect[0].byteColorG = Convert.ToByte(ucColorG_Breathing.getValue());
                effect[0].byteColorB = Convert.ToByte(ucColorB_Breathing.getValue());

                IniHelper.getInstance().setProfile("Lighting", "ColorR", ucColorR_Breathing.getValue().ToString());
                IniHelper.getInstance().setProfile("Lighting", "ColorG", ucColorG_Breathing.getValue().ToString());
                IniHelper.getInstance().setProfile("Lighting", "ColorB", ucColorB_Breathing.getValue().ToString());

                // Same Breathing constants as LoadProfile and SetSyncEffect.
                effect[0].byteSelectedEffect = Convert.ToByte(1);
                effect[0].byteSpeed = 107;
                effect[0].byteExt1 = 255;
                Interface.getInstance().setEffect(1, effect);
            }
            else if (lvEffect.SelectedValue.ToString().Contains(MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Color Cycle")))
            {
                // Color Cycle ignores its boxes and sends and stores zeros.
                effect[0].byteColorR = 0;
                effect[0].byteColorG = 0;
                effect[0].byteColorB = 0;

                IniHelper.getInstance().setProfile("Lighting", "ColorR", "0");
                IniHelper.getInstance().setProfile("Lighting", "ColorG", "0");
                IniHelper.getInstance().setProfile("Lighting", "ColorB", "0");

                effect[0].byteSelectedEffect = Convert.ToByte(2);
                effect[0].byteLightness = 128;
                effect[0].byteSpeed = 121;
                effect[0].byteExt1 = 255;

                Interface.getInstance().setEffect(2, effect);
            }
            else if (lvEffect.SelectedValue.ToString().Contains(MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Wave")))
            {
                // With neither Wave radio checked nothing is sent and only the Effect key changes;
                // OnSelectionChanged checks the colour radio when the Wave panel opens with
                // neither checked.
                if (rbColor_Wave.IsChecked == true)
                {
                    effect[0].byteColorR = Convert.ToByte(ucColorR_Wave.getValue());
                    effect[0].byteColorG = Convert.ToByte(ucColorG_Wave.getValue());
                    effect[0].byteColorB = Convert.ToByte(ucColorB_Wave.getValue());
					
					IniHelper.getInstance().setProfile("Lighting", "ColorR", ucColorR_Wave.getValue().ToString());
                    IniHelper.getInstance().setProfile("Lighting", "ColorG", ucColorG_Wave.getValue().ToString());
                    IniHelper.getInstance().setProfile("Lighting", "ColorB", ucColorB_Wave.getValue().ToString());

                    // Rainbow "0" makes LoadProfile take its single-colour Wave branch.
                    IniHelper.getInstance().setProfile("Lighting", "Rainbow", "0");

                    effect[0].byteSelectedEffect = Convert.ToByte(4);
                    effect[0].byteSpeed = 58;
                    effect[0].byteExt1 = 255;

                    Interface.getInstance().setEffect(4, effect);
                }
                else if (rbRainbow_Wave.IsChecked == true)
                {
                    // The rainbow branch still stores the box colour so a later switch back to the
                    // colour radio restores it; Rainbow "1" makes LoadProfile call setRainbow.
                    IniHelper.getInstance().setProfile("Lighting", "ColorR", ucColorR_Wave.getValue().ToString());
                    IniHelper.getInstance().setProfile("Lighting", "ColorG", ucColorG_Wave.getValue().ToString());
                    IniHelper.getInstance().setProfile("Lighting", "ColorB", ucColorB_Wave.getValue().ToString());
                    IniHelper.getInstance().setProfile("Lighting", "Rainbow", "1");
                    
                    Interface.getInstance().setRainbow();
                }
            }
            else if (lvEffect.SelectedValue.ToString().Contains(MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Ripple")))
            {
                effect[0].byteColorR = Convert.ToByte(ucColorR_Ripple.getValue());
                effect[0].byteColorG = Convert.ToByte(ucColorG_Ripple.getValue());
                effect[0].byteColorB = Convert.ToByte(ucColorB_Ripple.getValue());

                IniHelper.getInstance().setProfile("Lighting", "ColorR", ucColorR_Ripple.getValue().ToString());
                IniHelper.getInstance().setProfile("Lighting", "ColorG", ucColorG_Ripple.getValue().ToString());
                IniHelper.getInstance().setProfile("Lighting", "ColorB", ucColorB_Ripple.getValue().ToString());

                // The code, speed and Ext1 match LoadProfile's Ripple case.
                effect[0].byteSelectedEffect = Convert.ToByte(5);
                effect[0].byteSpeed = 108;
                effect[0].byteExt1 = 255;

                // Random is one shared key, so saving Ripple, Reactive, Starry Night or Quicksand
                // overwrites the value the others read on the next LoadProfile.
                if (rbRandom_Ripple.IsChecked == true)
                {
                    effect[0].strRandColor = "1";
                    IniHelper.getInstance().setProfile("Lighting", "Random", "1");
                }
                else
                {
                    effect[0].strRandColor = "0";
                    IniHelper.getInstance().setProfile("Lighting", "Random", "0");
                }

                Interface.getInstance().setEffect(5, effect);
            }
            else if (lvEffect.SelectedValue.ToString().Contains(MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Reactive")))
            {
                effect[0].byteColorR = Convert.ToByte(ucColorR_Reactive.getValue());
                effect[0].byteColorG = Convert.ToByte(ucColorG_Reactive.getValue());
                effect[0].byteColorB = Convert.ToByte(ucColorB_Reactive.getValue());

                IniHelper.getInstance().setProfile("Lighting", "ColorR", ucColorR_Reactive.getValue().ToString());
                IniHelper.getInstance().setProfile("Lighting", "ColorG", ucColorG_Reactive.getValue().ToString());
                IniHelper.getInstance().setProfile("Lighting", "ColorB", ucColorB_Reactive.getValue().ToString());

                // Reactive is stored under list index 6 above but sent with device code 3.
                effect[0].byteSelectedEffect = Convert.ToByte(3);
                effect[0].byteSpeed = 56;
                effect[0].byteExt1 = 255;

                if (rbRandom_Reactive.IsChecked == true)
                {
                    effect[0].strRandColor = "1";
                    IniHelper.getInstance().setProfile("Lighting", "Random", "1");
                }
                else
                {
                    effect[0].strRandColor = "0";
                    IniHelper.getInstance().setProfile("Lighting", "Random", "0");
                }

                Interface.getInstance().setEffect(3, effect);
            }
            else if (lvEffect.SelectedValue.ToString().Contains(MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Starry Night")))
            {
                effect[0].byteColorR = Convert.ToByte(ucColorR_StarryNight.getValue());
                effect[0].byteColorG = Convert.ToByte(ucColorG_StarryNight.getValue());
                effect[0].byteColorB = Convert.ToByte(ucColorB_StarryNight.getValue());

                IniHelper.getInstance().setProfile("Lighting", "ColorR", ucColorR_StarryNight.getValue().ToString());
                IniHelper.getInstance().setProfile("Lighting", "ColorG", ucColorG_StarryNight.getValue().ToString());
                IniHelper.getInstance().setProfile("Lighting", "ColorB", ucColorB_StarryNight.getValue().ToString());

                // Starry Night keeps its Ext1 of 130 here as in LoadProfile.
                effect[0].byteSelectedEffect = Convert.ToByte(6);
                effect[0].byteSpeed = 54;
                effect[0].byteExt1 = 130;

                if (rbRandom_StarryNight.IsChecked == true)
                {
                     effect[0].strRandColor = "1";
                    IniHelper.getInstance().setProfile("Lighting", "Random", "1");
                }
                else
                {
                    effect[0].strRandColor = "0";
                    IniHelper.getInstance().setProfile("Lighting", "Random", "0");
                }

                Interface.getInstance().setEffect(6, effect);
            }
            else if (lvEffect.SelectedValue.ToString().Contains(MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Quicksand")))
            {
                effect[0].byteColorR = Convert.ToByte(ucColorR_Quicksand.getValue());
                effect[0].byteColorG = Convert.ToByte(ucColorG_Quicksand.getValue());
                effect[0].byteColorB = Convert.ToByte(ucColorB_Quicksand.getValue());

                // As in LoadProfile, every row takes the single Quicksand colour.
                effect[0].byteColorR_Row1 = Convert.ToByte(ucColorR_Quicksand.getValue());
                effect[0].byteColorG_Row1 = Convert.ToByte(ucColorG_Quicksand.getValue());
                effect[0].byteColorB_Row1 = Convert.ToByte(ucColorB_Quicksand.getValue());
                effect[0].byteColorR_Row2 = Convert.ToByte(ucColorR_Quicksand.getValue());
                effect[0].byteColorG_Row2 = Convert.ToByte(ucColorG_Quicksand.getValue());
                effect[0].byteColorB_Row2 = Convert.ToByte(ucColorB_Quicksand.getValue());
                effect[0].byteColorR_Row3 = Convert.ToByte(ucColorR_Quicksand.getValue());
                effect[0].byteColorG_Row3 = Convert.ToByte(ucColorG_Quicksand.getValue());
                effect[0].byteColorB_Row3 = Convert.ToByte(ucColorB_Quicksand.getValue());
                effect[0].byteColorR_Row4 = Convert.ToByte(ucColorR_Quicksand.getValue());
                effect[0].byteColorG_Row4 = Convert.ToByte(ucColorG_Quicksand.getValue());
                effect[0].byteColorB_Row4 = Convert.ToByte(ucColorB_Quicksand.getValue());
                effect[0].byteColorR_Row5 = Convert.ToByte(ucColorR_Quicksand.getValue());
                effect[0].byteColorG_Row5 = Convert.ToByte(ucColorG_Quicksand.getValue());
                effect[0].byteColorB_Row5 = Convert.ToByte(ucColorB_Quicksand.getValue());
                effect[0].byteColorR_Row6 = Convert.ToByte(ucColorR_Quicksand.getValue());
                effect[0].byteColorG_Row6 = Convert.ToByte(ucColorG_Quicksand.getValue());
                effect[0].byteColorB_Row6 = Convert.ToByte(ucColorB_Quicksand.getValue());

                IniHelper.getInstance().setProfile("Lighting", "ColorR", ucColorR_Quicksand.getValue().ToString());
                IniHelper.getInstance().setProfile("Lighting", "ColorG", ucColorG_Quicksand.getValue().ToString());
                IniHelper.getInstance().setProfile("Lighting", "ColorB", ucColorB_Quicksand.getValue().ToString());

                // The code, speed and Ext1 match LoadProfile's Quicksand case.
                effect[0].byteSelectedEffect = Convert.ToByte(7);
                effect[0].byteSpeed = 103;
                effect[0].byteExt1 = 255;

                if (rbRandom_Quicksand.IsChecked == true)
                {
                    effect[0].strRandColor = "1";
                    IniHelper.getInstance().setProfile("Lighting", "Random", "1");
                }
                else
                {
                    effect[0].strRandColor = "0";
                    IniHelper.getInstance().setProfile("Lighting", "Random", "0");
                }

                Interface.getInstance().setEffect(7, effect);
            }
            else if (lvEffect.SelectedValue.ToString().Contains(MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Off")))
            {
                // Off sends a distinct effect code and index rather than a colour, and no colour
                // keys are written.
                effect[0].byteSelectedEffect = 0xFE;
                Interface.getInstance().setEffect(255, effect);
            }
        }

        /// <summary>
        /// Handles the three buttons. Default resets the CE profile for the current profile number
        /// and the Customize_Effect colours, then calls LoadDefault; Save takes the profile out of
        /// Customize Effect mode and calls SaveEffect; the custom-effect button opens the Customize
        /// Effect editor. Exceptions are logged and swallowed, so a failure part-way leaves earlier
        /// profile writes in place.
        /// </summary>
        private void OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender as Button == btnDefault)
                {
                    // The CE profile is addressed one-based: ProtocolDefine.iProfile 0 selects CE
                    // profile 1 and names it "Profile 1".
                    IniHelper.getInstance().setCEProfileIndex(ProtocolDefine.iProfile + 1);
                    IniHelper.getInstance().setCEProfile("Profile", "Name", "Profile " + (ProtocolDefine.iProfile + 1).ToString());
                    // Customize Effect "0" is written before LoadDefault reads it, so LoadDefault
                    // reads 0 and takes its non-custom branch.
                    IniHelper.getInstance().setCEProfile("Profile", "Customize Effect", "0");
                    IniHelper.getInstance().setCEProfile("Profile", "Group Listview Count", "0");
                    IniHelper.getInstance().setCEProfile("Profile", "Default", "1");
                    // All gaming preset flags are cleared, along with the group count and the
                    // Default marker set to 1.
                    IniHelper.getInstance().setCEProfile("GamingPresets", "ckAll", "0");
                    IniHelper.getInstance().setCEProfile("GamingPresets", "ckWASD", "0");
                    IniHelper.getInstance().setCEProfile("GamingPresets", "ckQWER", "0");
                    IniHelper.getInstance().setCEProfile("GamingPresets", "ckNumbers", "0");
                    IniHelper.getInstance().setCEProfile("GamingPresets", "ckFnKeys", "0");
                    IniHelper.getInstance().setCEProfile("GamingPresets", "ckArrowKeys", "0");                    

                    // Element 0 of each sand row and starry colour array is set to 255; the loop
                    // below sets elements 1 and 2 to 0, and any later elements are left alone.
                    Customize_Effect.getInstance().iColorSandRow1[0] = 255;
                    Customize_Effect.getInstance().iColorSandRow2[0] = 255;
                    Customize_Effect.getInstance().iColorSandRow3[0] = 255;
                    Customize_Effect.getInstance().iColorSandRow4[0] = 255;
                    Customize_Effect.getInstance().iColorSandRow5[0] = 255;
                    Customize_Effect.getInstance().iColorSandRow6[0] = 255;
                    Customize_Effect.getInstance().iColorStarrySky[0] = 255;
                    Customize_Effect.getInstance().iColorStarryStar[0] = 255;

                    for (int i = 1; i < 3; i++)
                    {
                        Customize_Effect.getInstance().iColorSandRow1[i] = 0;
                        Customize_Effect.getInstance().iColorSandRow2[i] = 0;
                        Customize_Effect.getInstance().iColorSandRow3[i] = 0;
                        Customize_Effect.getInstance().iColorSandRow4[i] = 0;
                        Customize_Effect.getInstance().iColorSandRow5[i] = 0;
                        Customize_Effect.getInstance().iColorSandRow6[i] = 0;
                        Customize_Effect.getInstance().iColorStarrySky[i] = 0;
                        Customize_Effect.getInstance().iColorStarryStar[i] = 0;
                    }

                    // Runs after the CE keys are reset so it sees Customize Effect 0.
                    LoadDefault();
                    // LoadDefault's box writes and selection change run through handlers that
                    // enable Save once m_bLoadProfile is set, so it is disabled again afterwards.
                    btnSave.IsEnabled = false;
                }
                else if (sender as Button == btnSave)
                {
                    // Saving through this page takes the profile out of Customize Effect mode
                    // before the effect is stored.
                    IniHelper.getInstance().setCEProfileIndex(ProtocolDefine.iProfile + 1);
                    IniHelper.getInstance().setCEProfile("Profile", "Name", "Profile " + (ProtocolDefine.iProfile + 1).ToString());
                    IniHelper.getInstance().setCEProfile("Profile", "Customize Effect", "0");
                    SaveEffect();
                    btnSave.IsEnabled = false;
                }
                else if (sender as Button == btnCustomEffectSetting)
                {
                    // With Customize Effect on, the editor opens only when the CE profile's
                    // Default flag is 0, after loading the CE profile; with Default nonzero the
                    // click does nothing. With Customize Effect off the editor opens without
                    // loading.
                    int iCustomizeEffect = Convert.ToInt32(IniHelper.getInstance().getCEProfile("Profile", "Customize Effect"));
                    if (iCustomizeEffect == 1) // Profile use Customize Effect
                    {
                        if (0 == Convert.ToInt32(IniHelper.getInstance().getCEProfile("Profile", "Default"))) // Edited Customize Effect
                        {
                            Customize_Effect.getInstance().LoadProfile();
                            MainPage.getInstance().StartCustomEffect();
                        }
                    }
                    else
                        MainPage.getInstance().StartCustomEffect();
                }
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnClick] Exception: " + ex.Message.ToString());
            }
        }

        private void TaskEvent()
        {
            ThreadPool.QueueUserWorkItem(o =>
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    Customize_Effect.getInstance().LoadProfile();
                    MainPage.getInstance().StartCustomEffect();

                    loadingAnimation.Visibility = Visibility.Hidden;

                }));
            });
        }

        /// <summary>
        /// Handles the sync checkbox. Checking it disables every list item whose text contains none
        /// of the localized Static, Breathing or Color Cycle names and selects Static; unchecking
        /// re-enables all items. Events from other checkboxes are ignored.
        /// </summary>
        private void OnCheck_CheckBox(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ckSync == sender as CheckBox)
                {
                    if (ckSync.IsChecked == true)
                    {
                        for (int i = 0; i < lvEffect.Items.Count; i++)
                        {
                            // Items are cast to ListViewItem; any other item type throws
                            // InvalidCastException, which the catch logs, leaving the remaining
                            // items unchanged.
                            ListViewItem Item = (ListViewItem)lvEffect.Items[i];

                            if (Item.Content.ToString().Contains(MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Static")) ||
                                Item.Content.ToString().Contains(MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Breathing")) ||
                                Item.Content.ToString().Contains(MultiLang.getInstance().getLanguageString(MainPage.getInstance().m_iLanguageCode, "Color Cycle")))
                            {
                                continue;
                            }

                            Item.IsEnabled = false;
                        }

                        // Index 1 is Static; selecting it shows the Static panel through
                        // OnSelectionChanged.
                        lvEffect.SelectedIndex = 1;
                    }
                    else
                    {
                        // Unchecking restores every item, including ones that were disabled by
                        // other code.
                        for (int i = 0; i < lvEffect.Items.Count; i++)
                        {
                            ListViewItem Item = (ListViewItem)lvEffect.Items[i];
                            Item.IsEnabled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnCheck_CheckBox] Exception: " + ex.Message.ToString());
            }
        }

        private void OnCheck_RadioButton(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Hides all ten effect panels and shows the one for the selected index, giving the Wave
        /// and random-capable panels a default radio when neither is checked. A selection of -1 or
        /// above 9 leaves all panels hidden. Save is enabled once a profile has been loaded, except
        /// for Custom Effect, which disables it.
        /// </summary>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Nothing is done while the list has no items.
                if (0 >= lvEffect.Items.Count)
                    return;

                // Every selection change counts as an edit once a profile has been loaded,
                // including changes made by LoadProfile, LoadDefault and SetSyncEffect after that
                // point.
                if (m_bLoadProfile)
                {
                    btnSave.IsEnabled = true;
                }
                
                // All panels are hidden first so that at most one is visible after the chain
                // below.
                Canvas_Static.Visibility = Visibility.Hidden;                   // Static
                Canvas_Breathing.Visibility = Visibility.Hidden;                // Breathing
                Canvas_ColorCycle.Visibility = Visibility.Hidden;               // Color Cycle
                Canvas_Wave.Visibility = Visibility.Hidden;                     // Wave
                Canvas_Ripple.Visibility = Visibility.Hidden;                   // Ripple
                Canvas_Reactive.Visibility = Visibility.Hidden;                 // Reactive
                Canvas_StarryNight.Visibility = Visibility.Hidden;              // Starry Night
                Canvas_Quicksand.Visibility = Visibility.Hidden;                // Quicksand
                Canvas_CustomEffect.Visibility = Visibility.Hidden;				// Customize Effect
                Canvas_Off.Visibility = Visibility.Hidden;                      // Off
                
                if (lvEffect.SelectedIndex == 1)     // Static
                {
                    Canvas_Static.Visibility = Visibility.Visible;
                }
                else if (lvEffect.SelectedIndex == 2)    // Breathing
                {
                    Canvas_Breathing.Visibility = Visibility.Visible;
                }
                else if (lvEffect.SelectedIndex == 3)    // Color Cycle
                {
                    Canvas_ColorCycle.Visibility = Visibility.Visible;
                }
                else if (lvEffect.SelectedIndex == 4)    // Wave
                {
                    // When neither Wave radio is checked the colour radio is checked, so the panel
                    // never opens with no mode chosen and SaveEffect finds a checked radio.
                    if (rbColor_Wave.IsChecked == false && rbRainbow_Wave.IsChecked == false)
                    {
                        rbColor_Wave.IsChecked = true;
                    }

                    Canvas_Wave.Visibility = Visibility.Visible;
                }
                else if (lvEffect.SelectedIndex == 5)    // Ripple
                {
                    Canvas_Ripple.Visibility = Visibility.Visible;

                    // Same default for Ripple: the colour radio when neither is checked.
                    if (rbColor_Ripple.IsChecked == false && rbRandom_Ripple.IsChecked == false)
                    {
                        rbColor_Ripple.IsChecked = true;
                    }
                }
                else if (lvEffect.SelectedIndex == 6)    // Reactive
                {
                    Canvas_Reactive.Visibility = Visibility.Visible;

                    if (rbColor_Reactive.IsChecked == false && rbRandom_Reactive.IsChecked == false)
                    {
                        rbColor_Reactive.IsChecked = true;
                    }
                }
                else if (lvEffect.SelectedIndex == 7)    // Starry Night
                {
                    Canvas_StarryNight.Visibility = Visibility.Visible;

                    if (rbColor_StarryNight.IsChecked == false && rbRandom_StarryNight.IsChecked == false)
                    {
                        rbColor_StarryNight.IsChecked = true;
                    }
                }
                else if (lvEffect.SelectedIndex == 8)    // Quicksand
                {
                    Canvas_Quicksand.Visibility = Visibility.Visible;

                    if (rbColor_Quicksand.IsChecked == false && rbRandom_Quicksand.IsChecked == false)
                    {
                        rbColor_Quicksand.IsChecked = true;
                    }
                }
                else if (lvEffect.SelectedIndex == 9)    // Customize Effect
                {
                    // Overrides the enable above, so Save stays off while Custom Effect is
                    // selected.
                    btnSave.IsEnabled = false;
                    Canvas_CustomEffect.Visibility = Visibility.Visible;
                }
                else if (lvEffect.SelectedIndex == 0)    // Off
                {
                    Canvas_Off.Visibility = Visibility.Visible;
                }

            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnSelectionChanged] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Validates the Static colour after any of its three boxes changes. Outside a picker
        /// update it restores the last accepted colour if any channel is negative, maps the colour
        /// to a point with the picker's RGBtoHSL, and accepts it if the point lies within the
        /// bounds below; otherwise it restores the last accepted colour unless the R box's
        /// no-trigger flag is set. The other effects' TextChanged handlers repeat this for their
        /// own boxes and picker.
        /// </summary>
        private void OnTextChanged_Static(Object Sender, TextChangedEventArgs e)
        {
            try
            {
                // Save is enabled before any validation, so even a rejected edit leaves Save
                // enabled.
                if (m_bLoadProfile)
                {
                    btnSave.IsEnabled = true;
                }

                // Values written by the picker mouse handlers skip the whole check.
                if (!m_bUsingPicker)
                {
                    // A negative channel replaces the whole triple with the last accepted one, and
                    // the bounds test below then runs on the restored colour.
                    if (ucColorR_Static.getValue() < 0 || ucColorG_Static.getValue() < 0 ||ucColorB_Static.getValue() < 0)
                    {
                        ucColorR_Static.setValue(m_iLastColorR_Static);
                        ucColorG_Static.setValue(m_iLastColorG_Static);
                        ucColorB_Static.setValue(m_iLastColorB_Static);
                    }

                    // X and Y are used only as coordinates for the bounds test; their scale comes
                    // from the picker control.
                    System.Windows.Point location = ucColorPicker_Static.RGBtoHSL(ucColorR_Static.getValue(), ucColorG_Static.getValue(), ucColorB_Static.getValue());

                    // X must lie between two bounds derived from Y, and Y between 0 and the picker
                    // triangle's height. Example: at Y = 0 both bounds round to 47, so only X = 47
                    // passes; at Y = 10 they are Math.Round(71.4 / 1.732) = 41 and
                    // Math.Round(91.404 / 1.732) = 53, so X from 41 to 53 passes. The allowed X
                    // range widens as Y grows.
                    if (location.X >= Math.Round((81.400 - location.Y) / 1.732, 0) &&
                        location.X <= Math.Round((location.Y + 81.404) / 1.732, 0) &&
                        location.Y >= 0.000 && location.Y <= ucColorPicker_Static.TriangleGrid.Height)
                    {
                        // Only a colour that passes the test updates the last accepted triple.
                        m_iLastColorR_Static = ucColorR_Static.getValue();
                        m_iLastColorG_Static = ucColorG_Static.getValue();
                        m_iLastColorB_Static = ucColorB_Static.getValue();
                    }
                    else
                    {
                        // While LoadProfile, LoadDefault, LoadDefaultColorPicker or SetSyncEffect
                        // write under the flag, a colour outside the bounds is left in the boxes
                        // instead of being reverted.
                        if (ucColorR_Static.bDoNotTriggerTextChange)
                            return;

                        // The whole triple reverts, so changing one channel so that the colour
                        // falls outside the bounds undoes all three channels.
                        ucColorR_Static.setValue(m_iLastColorR_Static);
                        ucColorG_Static.setValue(m_iLastColorG_Static);
                        ucColorB_Static.setValue(m_iLastColorB_Static);
                    }
                }
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnTextChanged_Static] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Picker click for Static: converts the picker's current selection to RGB and writes it
        /// into the three boxes while m_bUsingPicker is set, so the TextChanged handler neither
        /// tests nor reverts it. The last accepted triple is not updated on this path.
        /// </summary>
        private void OnMouseLeftButtonDown_Static(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                m_bUsingPicker = true;

                ColorElements ce = ucColorPicker_Static.HSLtoRGB();

                ucColorR_Static.setValue(Convert.ToInt32(ce.R));
                ucColorG_Static.setValue(Convert.ToInt32(ce.G));
                ucColorB_Static.setValue(Convert.ToInt32(ce.B));

                // Cleared only after all three channels are written, so none of the three
                // TextChanged calls checks a partly updated colour.
                m_bUsingPicker = false;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnMouseLeftButtonDown_Static] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Same as the click handler but for mouse moves; it acts only while the left button is
        /// held, so dragging across the picker updates the boxes continuously.
        /// </summary>
        private void OnPreviewMouseMove_Static(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                if (e.LeftButton != System.Windows.Input.MouseButtonState.Pressed)
                    return;

                m_bUsingPicker = true;

                ColorElements ce = ucColorPicker_Static.HSLtoRGB();

                ucColorR_Static.setValue(Convert.ToInt32(ce.R));
                ucColorG_Static.setValue(Convert.ToInt32(ce.G));
                ucColorB_Static.setValue(Convert.ToInt32(ce.B));

                m_bUsingPicker = false;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnPreviewMouseMove_Static] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Breathing copy of OnTextChanged_Static, testing against ucColorPicker_Breathing and
        /// keeping m_iLastColor*_Breathing; the colour it accepts is what SaveEffect and
        /// LoadDefault send from the Breathing boxes.
        /// </summary>
        private void OnTextChanged_Breathing(Object Sender, TextChangedEventArgs e)
        {
            try
            {
                if (m_bLoadProfile)
                {
                    btnSave.IsEnabled = true;
                }

                if (!m_bUsingPicker)
                {
                    if (ucColorR_Breathing.getValue() < 0 || ucColorG_Breathing.getValue() < 0 || ucColorB_Breathing.getValue() < 0)
                    {
                        ucColorR_Breathing.setValue(m_iLastColorR_Breathing);
                        ucColorG_Breathing.setValue(m_iLastColorG_Breathing);
                        ucColorB_Breathing.setValue(m_iLastColorB_Breathing);
                    }

                    System.Windows.Point location = ucColorPicker_Breathing.RGBtoHSL(ucColorR_Breathing.getValue(), ucColorG_Breathing.getValue(), ucColorB_Breathing.getValue());

                    if (location.X >= Math.Round((81.400 - location.Y) / 1.732, 0) &&
                        location.X <= Math.Round((location.Y + 81.404) / 1.732, 0) &&
                        location.Y >= 0.000 && location.Y <= ucColorPicker_Breathing.TriangleGrid.Height)
                    {
                        m_iLastColorR_Breathing = ucColorR_Breathing.getValue();
                        m_iLastColorG_Breathing = ucColorG_Breathing.getValue();
                        m_iLastColorB_Breathing = ucColorB_Breathing.getValue();
                    }
                    else
                    {
                        if (ucColorR_Breathing.bDoNotTriggerTextChange)
                            return;

                        ucColorR_Breathing.setValue(m_iLastColorR_Breathing);
                        ucColorG_Breathing.setValue(m_iLastColorG_Breathing);
                        ucColorB_Breathing.setValue(m_iLastColorB_Breathing);
                    }
                }
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnTextChanged_Breathing] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Breathing copy of the Static picker click; writes the picker colour into the Breathing
        /// boxes without the bounds test.
        /// </summary>
        private void OnMouseLeftButtonDown_Breathing(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                m_bUsingPicker = true;

                ColorElements ce = ucColorPicker_Breathing.HSLtoRGB();

                ucColorR_Breathing.setValue(Convert.ToInt32(ce.R));
                ucColorG_Breathing.setValue(Convert.ToInt32(ce.G));
                ucColorB_Breathing.setValue(Convert.ToInt32(ce.B));

                m_bUsingPicker = false;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnMouseLeftButtonDown_Breathing] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Drag variant for the Breathing picker, active only while the left button is held.
        /// </summary>
        private void OnPreviewMouseMove_Breathing(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                if (e.LeftButton != System.Windows.Input.MouseButtonState.Pressed)
                    return;

                m_bUsingPicker = true;

                ColorElements ce = ucColorPicker_Breathing.HSLtoRGB();

                ucColorR_Breathing.setValue(Convert.ToInt32(ce.R));
                ucColorG_Breathing.setValue(Convert.ToInt32(ce.G));
                ucColorB_Breathing.setValue(Convert.ToInt32(ce.B));

                m_bUsingPicker = false;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnPreviewMouseMove_Breathing] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Wave copy of OnTextChanged_Static, testing against ucColorPicker_Wave; it runs in
        /// rainbow mode too, since the Wave colour is stored either way.
        /// </summary>
        private void OnTextChanged_Wave(Object Sender, TextChangedEventArgs e)
        {
            try
            {
                if (m_bLoadProfile)
                {
                    btnSave.IsEnabled = true;
                }

                if (!m_bUsingPicker)
                {
                    if (ucColorR_Wave.getValue() < 0 || ucColorG_Wave.getValue() < 0 || ucColorB_Wave.getValue() < 0)
                    {
                        ucColorR_Wave.setValue(m_iLastColorR_Wave);
                        ucColorG_Wave.setValue(m_iLastColorG_Wave);
                        ucColorB_Wave.setValue(m_iLastColorB_Wave);
                    }

                    System.Windows.Point location = ucColorPicker_Wave.RGBtoHSL(ucColorR_Wave.getValue(), ucColorG_Wave.getValue(), ucColorB_Wave.getValue());

                    if (location.X >= Math.Round((81.400 - location.Y) / 1.732, 0) &&
                        location.X <= Math.Round((location.Y + 81.404) / 1.732, 0) &&
                        location.Y >= 0.000 && location.Y <= ucColorPicker_Wave.TriangleGrid.Height)
                    {
                        m_iLastColorR_Wave = ucColorR_Wave.getValue();
                        m_iLastColorG_Wave = ucColorG_Wave.getValue();
                        m_iLastColorB_Wave = ucColorB_Wave.getValue();
                    }
                    else
                    {
                        if (ucColorR_Wave.bDoNotTriggerTextChange)
                            return;

                        ucColorR_Wave.setValue(m_iLastColorR_Wave);
                        ucColorG_Wave.setValue(m_iLastColorG_Wave);
                        ucColorB_Wave.setValue(m_iLastColorB_Wave);
                    }
                }
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnTextChanged_Wave] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Wave copy of the Static picker click.
        /// </summary>
        private void OnMouseLeftButtonDown_Wave(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                m_bUsingPicker = true;

                ColorElements ce = ucColorPicker_Wave.HSLtoRGB();

                ucColorR_Wave.setValue(Convert.ToInt32(ce.R));
                ucColorG_Wave.setValue(Convert.ToInt32(ce.G));
                ucColorB_Wave.setValue(Convert.ToInt32(ce.B));

                m_bUsingPicker = false;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnMouseLeftButtonDown_Wave] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Drag variant for the Wave picker, active only while the left button is held.
        /// </summary>
        private void OnPreviewMouseMove_Wave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                if (e.LeftButton != System.Windows.Input.MouseButtonState.Pressed)
                    return;

                m_bUsingPicker = true;

                ColorElements ce = ucColorPicker_Wave.HSLtoRGB();

                ucColorR_Wave.setValue(Convert.ToInt32(ce.R));
                ucColorG_Wave.setValue(Convert.ToInt32(ce.G));
                ucColorB_Wave.setValue(Convert.ToInt32(ce.B));

                m_bUsingPicker = false;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnPreviewMouseMove_Wave] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Shows the mask image over the Wave colour area when rainbow is chosen and hides it for a
        /// single colour; with neither radio checked the mask keeps its state. Enables Save once a
        /// profile is loaded, so toggling the mode counts as an edit.
        /// </summary>
        private void OnCheck_RadioButton_Wave(object sender, RoutedEventArgs e)
        {
            try
            {
                if (m_bLoadProfile)
                {
                    btnSave.IsEnabled = true;
                }

                if (rbColor_Wave.IsChecked == true)
                {
                    imgLightingColorMask_Wave.Visibility = Visibility.Hidden;
                }
                else if (rbRainbow_Wave.IsChecked == true)
                {
                    imgLightingColorMask_Wave.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnCheck_RadioButton_Wave] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Ripple copy of OnTextChanged_Static, testing against ucColorPicker_Ripple and keeping
        /// m_iLastColor*_Ripple.
        /// </summary>
        private void OnTextChanged_Ripple(Object Sender, TextChangedEventArgs e)
        {
            try
            {
                if (m_bLoadProfile)
                {
                    btnSave.IsEnabled = true;
                }

                if (!m_bUsingPicker)
                {
                    if (ucColorR_Ripple.getValue() < 0 || ucColorG_Ripple.getValue() < 0 || ucColorB_Ripple.getValue() < 0)
                    {
                        ucColorR_Ripple.setValue(m_iLastColorR_Ripple);
                        ucColorG_Ripple.setValue(m_iLastColorG_Ripple);
                        ucColorB_Ripple.setValue(m_iLastColorB_Ripple);
                    }

                    System.Windows.Point location = ucColorPicker_Ripple.RGBtoHSL(ucColorR_Ripple.getValue(), ucColorG_Ripple.getValue(), ucColorB_Ripple.getValue());

                    if (location.X >= Math.Round((81.400 - location.Y) / 1.732, 0) &&
                        location.X <= Math.Round((location.Y + 81.404) / 1.732, 0) &&
                        location.Y >= 0.000 && location.Y <= ucColorPicker_Ripple.TriangleGrid.Height)
                    {
                        m_iLastColorR_Ripple = ucColorR_Ripple.getValue();
                        m_iLastColorG_Ripple = ucColorG_Ripple.getValue();
                        m_iLastColorB_Ripple = ucColorB_Ripple.getValue();
                    }
                    else
                    {
                        if (ucColorR_Ripple.bDoNotTriggerTextChange)
                            return;

                        ucColorR_Ripple.setValue(m_iLastColorR_Ripple);
                        ucColorG_Ripple.setValue(m_iLastColorG_Ripple);
                        ucColorB_Ripple.setValue(m_iLastColorB_Ripple);
                    }
                }
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnTextChanged_Ripple] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Ripple copy of the Static picker click.
        /// </summary>
        private void OnMouseLeftButtonDown_Ripple(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                m_bUsingPicker = true;

                ColorElements ce = ucColorPicker_Ripple.HSLtoRGB();

                ucColorR_Ripple.setValue(Convert.ToInt32(ce.R));
                ucColorG_Ripple.setValue(Convert.ToInt32(ce.G));
                ucColorB_Ripple.setValue(Convert.ToInt32(ce.B));

                m_bUsingPicker = false;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnMouseLeftButtonDown_Ripple] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Drag variant for the Ripple picker, active only while the left button is held.
        /// </summary>
        private void OnPreviewMouseMove_Ripple(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                if (e.LeftButton != System.Windows.Input.MouseButtonState.Pressed)
                    return;

                m_bUsingPicker = true;

                ColorElements ce = ucColorPicker_Ripple.HSLtoRGB();

                ucColorR_Ripple.setValue(Convert.ToInt32(ce.R));
                ucColorG_Ripple.setValue(Convert.ToInt32(ce.G));
                ucColorB_Ripple.setValue(Convert.ToInt32(ce.B));

                m_bUsingPicker = false;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnPreviewMouseMove_Ripple] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Shows the Ripple mask image when the random radio is chosen and hides it for a single
        /// colour; the colour boxes stay editable underneath and SaveEffect stores their colour in
        /// both modes.
        /// </summary>
        private void OnCheck_RadioButton_Ripple(object sender, RoutedEventArgs e)
        {
            try
            {
                if (m_bLoadProfile)
                {
                    btnSave.IsEnabled = true;
                }

                if (rbColor_Ripple.IsChecked == true)
                {
					imgLightingColorMask_Ripple.Visibility = Visibility.Hidden;
                }
                else if (rbRandom_Ripple.IsChecked == true)
                {
                    imgLightingColorMask_Ripple.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnCheck_RadioButton_Ripple] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Reactive copy of OnTextChanged_Static, testing against ucColorPicker_Reactive and
        /// keeping m_iLastColor*_Reactive.
        /// </summary>
        private void OnTextChanged_Reactive(Object Sender, TextChangedEventArgs e)
        {
            try
            {
                if (m_bLoadProfile)
                {
                    btnSave.IsEnabled = true;
                }

                if (!m_bUsingPicker)
                {
                    if (ucColorR_Reactive.getValue() < 0 || ucColorG_Reactive.getValue() < 0 || ucColorB_Reactive.getValue() < 0)
                    {
                        ucColorR_Reactive.setValue(m_iLastColorR_Reactive);
                        ucColorG_Reactive.setValue(m_iLastColorG_Reactive);
                        ucColorB_Reactive.setValue(m_iLastColorB_Reactive);
                    }

                    System.Windows.Point location = ucColorPicker_Reactive.RGBtoHSL(ucColorR_Reactive.getValue(), ucColorG_Reactive.getValue(), ucColorB_Reactive.getValue());

                    if (location.X >= Math.Round((81.400 - location.Y) / 1.732, 0) &&
                        location.X <= Math.Round((location.Y + 81.404) / 1.732, 0) &&
                        location.Y >= 0.000 && location.Y <= ucColorPicker_Reactive.TriangleGrid.Height)
                    {
                        m_iLastColorR_Reactive = ucColorR_Reactive.getValue();
                        m_iLastColorG_Reactive = ucColorG_Reactive.getValue();
                        m_iLastColorB_Reactive = ucColorB_Reactive.getValue();
                    }
                    else
                    {
                        if (ucColorR_Reactive.bDoNotTriggerTextChange)
                            return;

                        ucColorR_Reactive.setValue(m_iLastColorR_Reactive);
                        ucColorG_Reactive.setValue(m_iLastColorG_Reactive);
                        ucColorB_Reactive.setValue(m_iLastColorB_Reactive);
                    }
                }
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnTextChanged_Reactive] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Reactive copy of the Static picker click.
        /// </summary>
        private void OnMouseLeftButtonDown_Reactive(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                m_bUsingPicker = true;

                ColorElements ce = ucColorPicker_Reactive.HSLtoRGB();

                ucColorR_Reactive.setValue(Convert.ToInt32(ce.R));
                ucColorG_Reactive.setValue(Convert.ToInt32(ce.G));
                ucColorB_Reactive.setValue(Convert.ToInt32(ce.B));

                m_bUsingPicker = false;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnMouseLeftButtonDown_Reactive] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Drag variant for the Reactive picker, active only while the left button is held.
        /// </summary>
        private void OnPreviewMouseMove_Reactive(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                if (e.LeftButton != System.Windows.Input.MouseButtonState.Pressed)
                    return;

                m_bUsingPicker = true;

                ColorElements ce = ucColorPicker_Reactive.HSLtoRGB();

                ucColorR_Reactive.setValue(Convert.ToInt32(ce.R));
                ucColorG_Reactive.setValue(Convert.ToInt32(ce.G));
                ucColorB_Reactive.setValue(Convert.ToInt32(ce.B));

                m_bUsingPicker = false;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnPreviewMouseMove_Reactive] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Shows the Reactive mask image for random and hides it for a single colour; enables Save
        /// once a profile is loaded.
        /// </summary>
        private void OnCheck_RadioButton_Reactive(object sender, RoutedEventArgs e)
        {
            try
            {
                if (m_bLoadProfile)
                {
                    btnSave.IsEnabled = true;
                }

                if (rbColor_Reactive.IsChecked == true)
                {
                    imgLightingColorMask_Reactive.Visibility = Visibility.Hidden;
                }
                else if (rbRandom_Reactive.IsChecked == true)
                {
                    imgLightingColorMask_Reactive.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnCheck_RadioButton_Reactive] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Starry Night copy of OnTextChanged_Static, testing against ucColorPicker_StarryNight and
        /// keeping m_iLastColor*_StarryNight.
        /// </summary>
        private void OnTextChanged_StarryNight(Object Sender, TextChangedEventArgs e)
        {
            try
            {
                if (m_bLoadProfile)
                {
                    btnSave.IsEnabled = true;
                }

                if (!m_bUsingPicker)
                {
                    if (ucColorR_StarryNight.getValue() < 0 || ucColorG_StarryNight.getValue() < 0 || ucColorB_StarryNight.getValue() < 0)
                    {
                        ucColorR_StarryNight.setValue(m_iLastColorR_StarryNight);
                        ucColorG_StarryNight.setValue(m_iLastColorG_StarryNight);
                        ucColorB_StarryNight.setValue(m_iLastColorB_StarryNight);
                    }

                    System.Windows.Point location = ucColorPicker_StarryNight.RGBtoHSL(ucColorR_StarryNight.getValue(), ucColorG_StarryNight.getValue(), ucColorB_StarryNight.getValue());

                    if (location.X >= Math.Round((81.400 - location.Y) / 1.732, 0) &&
                        location.X <= Math.Round((location.Y + 81.404) / 1.732, 0) &&
                        location.Y >= 0.000 && location.Y <= ucColorPicker_StarryNight.TriangleGrid.Height)
                    {
                        m_iLastColorR_StarryNight = ucColorR_StarryNight.getValue();
                        m_iLastColorG_StarryNight = ucColorG_StarryNight.getValue();
                        m_iLastColorB_StarryNight = ucColorB_StarryNight.getValue();
                    }
                    else
                    {
                        if (ucColorR_StarryNight.bDoNotTriggerTextChange)
                            return;

                        ucColorR_StarryNight.setValue(m_iLastColorR_StarryNight);
                        ucColorG_StarryNight.setValue(m_iLastColorG_StarryNight);
                        ucColorB_StarryNight.setValue(m_iLastColorB_StarryNight);
                    }
                }
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnTextChanged_StarryNight] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Starry Night copy of the Static picker click.
        /// </summary>
        private void OnMouseLeftButtonDown_StarryNight(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                m_bUsingPicker = true;

                ColorElements ce = ucColorPicker_StarryNight.HSLtoRGB();

                ucColorR_StarryNight.setValue(Convert.ToInt32(ce.R));
                ucColorG_StarryNight.setValue(Convert.ToInt32(ce.G));
                ucColorB_StarryNight.setValue(Convert.ToInt32(ce.B));

                m_bUsingPicker = false;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnMouseLeftButtonDown_StarryNight] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Drag variant for the Starry Night picker, active only while the left button is held.
        /// </summary>
        private void OnPreviewMouseMove_StarryNight(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                if (e.LeftButton != System.Windows.Input.MouseButtonState.Pressed)
                    return;

                m_bUsingPicker = true;

                ColorElements ce = ucColorPicker_StarryNight.HSLtoRGB();

                ucColorR_StarryNight.setValue(Convert.ToInt32(ce.R));
                ucColorG_StarryNight.setValue(Convert.ToInt32(ce.G));
                ucColorB_StarryNight.setValue(Convert.ToInt32(ce.B));

                m_bUsingPicker = false;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnPreviewMouseMove_StarryNight] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Shows the Starry Night mask image for random and hides it for a single colour; enables
        /// Save once a profile is loaded.
        /// </summary>
        private void OnCheck_RadioButton_StarryNight(object sender, RoutedEventArgs e)
        {
            try
            {
                if (m_bLoadProfile)
                {
                    btnSave.IsEnabled = true;
                }

                if (rbColor_StarryNight.IsChecked == true)
                {
                    imgLightingColorMask_StarryNight.Visibility = Visibility.Hidden;
                }
                else if (rbRandom_StarryNight.IsChecked == true)
                {
                    imgLightingColorMask_StarryNight.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnCheck_RadioButton_StarryNight] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Quicksand copy of OnTextChanged_Static, testing against ucColorPicker_Quicksand; the
        /// colour it accepts becomes all six row colours when the effect is saved or loaded.
        /// </summary>
        private void OnTextChanged_Quicksand(Object Sender, TextChangedEventArgs e)
        {
            try
            {
                if (m_bLoadProfile)
                {
                    btnSave.IsEnabled = true;
                }

                if (!m_bUsingPicker)
                {
                    if (ucColorR_Quicksand.getValue() < 0 || ucColorG_Quicksand.getValue() < 0 || ucColorB_Quicksand.getValue() < 0)
                    {
                        ucColorR_Quicksand.setValue(m_iLastColorR_Quicksand);
                        ucColorG_Quicksand.setValue(m_iLastColorG_Quicksand);
                        ucColorB_Quicksand.setValue(m_iLastColorB_Quicksand);
                    }

                    System.Windows.Point location = ucColorPicker_Quicksand.RGBtoHSL(ucColorR_Quicksand.getValue(), ucColorG_Quicksand.getValue(), ucColorB_Quicksand.getValue());

                    if (location.X >= Math.Round((81.400 - location.Y) / 1.732, 0) &&
                        location.X <= Math.Round((location.Y + 81.404) / 1.732, 0) &&
                        location.Y >= 0.000 && location.Y <= ucColorPicker_Quicksand.TriangleGrid.Height)
                    {
                        m_iLastColorR_Quicksand = ucColorR_Quicksand.getValue();
                        m_iLastColorG_Quicksand = ucColorG_Quicksand.getValue();
                        m_iLastColorB_Quicksand = ucColorB_Quicksand.getValue();
                    }
                    else
                    {
                        if (ucColorR_Quicksand.bDoNotTriggerTextChange)
                            return;

                        ucColorR_Quicksand.setValue(m_iLastColorR_Quicksand);
                        ucColorG_Quicksand.setValue(m_iLastColorG_Quicksand);
                        ucColorB_Quicksand.setValue(m_iLastColorB_Quicksand);
                    }
                }
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnTextChanged_Quicksand] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Quicksand copy of the Static picker click.
        /// </summary>
        private void OnMouseLeftButtonDown_Quicksand(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                m_bUsingPicker = true;

                ColorElements ce = ucColorPicker_Quicksand.HSLtoRGB();

                ucColorR_Quicksand.setValue(Convert.ToInt32(ce.R));
                ucColorG_Quicksand.setValue(Convert.ToInt32(ce.G));
                ucColorB_Quicksand.setValue(Convert.ToInt32(ce.B));

                m_bUsingPicker = false;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnMouseLeftButtonDown_Quicksand] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Drag variant for the Quicksand picker, active only while the left button is held.
        /// </summary>
        private void OnPreviewMouseMove_Quicksand(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                if (e.LeftButton != System.Windows.Input.MouseButtonState.Pressed)
                    return;

                m_bUsingPicker = true;

                ColorElements ce = ucColorPicker_Quicksand.HSLtoRGB();

                ucColorR_Quicksand.setValue(Convert.ToInt32(ce.R));
                ucColorG_Quicksand.setValue(Convert.ToInt32(ce.G));
                ucColorB_Quicksand.setValue(Convert.ToInt32(ce.B));

                m_bUsingPicker = false;
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnPreviewMouseMove_Quicksand] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Shows the Quicksand mask image for random and hides it for a single colour; enables Save
        /// once a profile is loaded.
        /// </summary>
        private void OnCheck_RadioButton_Quicksand(object sender, RoutedEventArgs e)
        {
            try
            {
                if (m_bLoadProfile)
                {
                    btnSave.IsEnabled = true;
                }

                if (rbColor_Quicksand.IsChecked == true)
                {
                    imgLightingColorMask_Quicksand.Visibility = Visibility.Hidden;
                }
                else if (rbRandom_Quicksand.IsChecked == true)
                {
                    imgLightingColorMask_Quicksand.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                OutputDebugString("[Claymore][Lighting][OnCheck_RadioButton_Quicksand] Exception: " + ex.Message.ToString());
            }
        }
    }
}
