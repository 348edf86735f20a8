/*
 * Builds and drives an editor for per-key lighting effects on a keyboard with a 16 by 8 key grid.
 * The constructor loads the XAML, wires the R, G and B numeric controls for seven effects to their
 * handlers, builds the key checkboxes, and prepares 104 effect slots in both local arrays and the
 * protocol data. Showing the control hides every key checkbox, picks coordinates and a keyboard
 * image from the device layout, and sends "1" to the agent. Hiding it clears the effect list,
 * resets the quick-select flags and sends "0". Every step runs inside try blocks that only log
 * failures, so a failing step skips the steps after it instead of throwing.
 */
using PluginInterface;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Claymore
{
    public partial class Customize_Effect : UserControl
    {
        /// <summary>
        /// Win32 OutputDebugString, which writes to an attached debugger; the catch blocks log
        /// through it instead of rethrowing.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern void OutputDebugString(string message);

        /// <summary>
        /// Backing field for getInstance, null until its first call; the public constructor can
        /// still create further instances that are not stored here.
        /// </summary>
        private static Customize_Effect m_instance = null;

        private int iSameIndex = 0;

        /// <summary>
        /// The key grid is 16 columns by 8 rows, which gives 128 cells; _IsVisibleChanged loops
        /// with the literals 16 and 8, so those literals must be kept equal to these two constants.
        /// </summary>
        public const int COL = 16;
        public const int ROW = 8;

        /// <summary>
        /// Number of effect slots. It sizes the group, number and color arrays, m_iEffectId, the
        /// first dimension of m_bCheckedKey and the protocol's effectModeData array, so all of them
        /// are indexed 0 to 103.
        /// </summary>
        private const int EFFECT_SIZE = 104;
        /// <summary>
        /// Slow, normal and fast values for breathing, paired with iSpeed_Breath, which starts at
        /// 1; each effect below repeats this layout, and in every group the slow value is the
        /// largest and the fast value the smallest (74, 34, 5 here).
        /// </summary>
        private const int BREATH_SLOW = 74;
        private const int BREATH_NORMAL = 34;
        private const int BREATH_FAST = 5;
        private int iSpeed_Breath = 1;

        private const int COLOR_CYCLE_SLOW = 158;
        private const int COLOR_CYCLE_NORMAL = 138;
        private const int COLOR_CYCLE_FAST = 106;
        private int iSpeed_ColorCycle = 1;

        private const int WAVE_SLOW = 65;
        private const int WAVE_NORMAL = 50;
        private const int WAVE_FAST = 35;
        private int iSpeed_Wave = 1;

        private const int RIPPLE_SLOW = 128;
        private const int RIPPLE_NORMAL = 108;
        private const int RIPPLE_FAST = 100;
        private int iSpeed_Ripple = 1;

        private const int REACTIVE_SLOW = 70;
        private const int REACTIVE_NORMAL = 56;
        private const int REACTIVE_FAST = 24;
        private int iSpeed_Reactive = 1;

        private const int STARRY_NIGHT_SLOW = 78;
        private const int STARRY_NIGHT_NORMAL = 54;
        private const int STARRY_NIGHT_FAST = 36;
        private int iSpeed_Starrynight = 1;

        private const int QUICKSAND_SLOW = 113;
        private const int QUICKSAND_NORMAL = 103;
        private const int QUICKSAND_FAST = 98;
        private int iSpeed_Quicksand = 1;

        /// <summary>
        /// Components per effect slot in iCEColor, matching the three-element color arrays declared
        /// further down.
        /// </summary>
        private const int COLOR = 3;

        /// <summary>
        /// Parallel per-slot arrays: slot k keeps its group in iEffect_Group[k], its number in
        /// iEffect_Number[k] and three color values in iCEColor[k, 0..2].
        /// </summary>
        private int[] iEffect_Group = new int[EFFECT_SIZE];
        private int[] iEffect_Number = new int[EFFECT_SIZE];
        private int[,] iCEColor = new int[EFFECT_SIZE, COLOR];

        /// <summary>
        /// One group counter per effect type; all start at 0.
        /// </summary>
        private int iStatic_Group = 0;
        private int iBreath_Group = 0;
        private int iColorcycle_Group = 0;
        private int iWave_Group = 0;
        private int iRipple_Group = 0;
        private int iReactive_Group = 0;
        private int iStarrynight_Group = 0;
        private int iQuicksand_Group = 0;

        /// <summary>
        /// Color pattern state starts at pattern 2 with both index fields at 0.
        /// </summary>
        private int iColorPattern = 2;
        private int iColorPatternIndex = 0;
        private int iIniColorPatternIndex = 0;

        private int iDirection = 0;

        private int iStarryswitch_Sky = 1;

        private int iRandom = 0;

        private int load_i = 0;
        private int load_j = 0;

        /// <summary>
        /// Public three-element color arrays for the six quicksand rows and the starry-night sky
        /// and star, so code outside this class can read or set them; each starts as {255, 0, 0}.
        /// </summary>
        public int[]iColorSandRow1  = {255, 0, 0};
        public int[]iColorSandRow2  = {255, 0, 0};
        public int[]iColorSandRow3  = {255, 0, 0};
        public int[]iColorSandRow4  = {255, 0, 0};
        public int[]iColorSandRow5  = {255, 0, 0};
        public int[]iColorSandRow6  = {255, 0, 0};
        public int[]iColorStarrySky = {255, 0, 0};
        public int[]iColorStarryStar= {255, 0, 0};

        private int iIndexcount = 0;

        private bool m_bUsingPicker = false;

        /// <summary>
        /// Mode flags, all false at construction; the m_bLoad flags come as one per effect plus one
        /// per effect sub-option.
        /// </summary>
        private bool m_bSwitchSkyAndStar = false;
        private bool m_bSwitchRowColor = false;
        private bool m_bSwitchStatic = false;
        private bool m_bDeleteEffect = false;
        private bool m_bLoadStatic = false;
        private bool m_bLoadBreathing = false;
        private bool m_bLoadColorCycle = false;
        private bool m_bLoadWave = false;
        private bool m_bLoadRipple = false;
        private bool m_bLoadReactive = false;
        private bool m_bLoadStarrynight = false;
        private bool m_bLoadQuicksand = false;
        private bool m_bLoadWave_Pattern = false;
        private bool m_bLoadRipple_Random = false;
        private bool m_bLoadQuicksand_colorRow = false;
        private bool m_bLoadStarry_Sky = false;
        private bool m_bLoadStarry_Star = false;
        private bool m_bMultiSaveflag = false;

        public bool m_bQuickSandChangeFlag = false;//Custom_Effect and quick sand Demo Change Flag
        /// <summary>
        /// Starry-night counterpart of the quicksand change flag above.
        /// </summary>
        public bool m_bStarryNightChangeFlag = false;

        /// <summary>
        /// Quick-select flags for key groups; _IsVisibleChanged sets every one back to false when
        /// the control is hidden.
        /// </summary>
        private bool m_bckAllflag = false;
        private bool m_bckWASDflag = false;
        private bool m_bckQWERflag = false;
        private bool m_bckNumbersflag = false;
        private bool m_bckFnKeysflag = false;
        private bool m_bckArrowKeysflag = false;

        /// <summary>
        /// Checked states kept apart from the flags above; hiding the control does not reset these.
        /// </summary>
        private bool m_bckAllChecked = false;
        private bool m_bckQWERChecked = false;
        private bool m_bckWASDChecked = false;
        private bool m_bckNumbersChecked = false;
        private bool m_bckFnKeysChecked = false;
        private bool m_bckArrowKeysChecked = false;

        private bool m_bGamePresetflag = false;

        /// <summary>
        /// One byte per key cell, 16 by 8.
        /// </summary>
        private byte[,] m_byteSelectEffectArray = new byte[COL, ROW];
        /// <summary>
        /// The constructor fills every entry with -1, so an untouched slot reads -1 and not the
        /// default 0.
        /// </summary>
        private int[] m_iEffectId = new int[EFFECT_SIZE];
        /// <summary>
        /// Checked state per slot and per key cell: 104 × 16 × 8 = 13,312 booleans.
        /// </summary>
        private bool[,,] m_bCheckedKey = new bool[EFFECT_SIZE, COL, ROW];
        /// <summary>
        /// Key checkboxes, filled by MakeKey during construction. _IsVisibleChanged reads all 128
        /// cells, so each must be set before the first show; a null cell throws there, and the
        /// catch then skips the layout and the agent message.
        /// </summary>
        public CheckBox[,] ckKey = new CheckBox[COL, ROW];

        // For Multi-Static
        private MultiStatic m_multiColor = new MultiStatic();

        //for NumericUpDown div
        private System.Collections.Generic.List<ColorPicker> m_colorPicker = new System.Collections.Generic.List<ColorPicker>();
        /// <summary>
        /// Per-channel lists of numeric controls, one list each for R, G and B.
        /// </summary>
        private System.Collections.Generic.List<NumericUpDown> m_colorR = new System.Collections.Generic.List<NumericUpDown>();
        private System.Collections.Generic.List<NumericUpDown> m_colorG = new System.Collections.Generic.List<NumericUpDown>();
        private System.Collections.Generic.List<NumericUpDown> m_colorB = new System.Collections.Generic.List<NumericUpDown>();
        /// <summary>
        /// Public lists of custom-effect indexes and statuses that other code can read and edit.
        /// </summary>
        public System.Collections.Generic.List<int> customEffectIndexList = new System.Collections.Generic.List<int>();
        public System.Collections.Generic.List<bool> customEffectStatusList = new System.Collections.Generic.List<bool>();

        private CustomEffectInfo m_customEffectInfo;
        //Multi-Setting Variable
        private System.Collections.Generic.List<Setting> m_settings = new System.Collections.Generic.List<Setting>();

        //Last Color Change start
        private int m_iLastColorR_Static = 0;
        /// <summary>
        /// Stored colors, three ints per effect, all 0 until set.
        /// </summary>
        private int m_iLastColorG_Static = 0;
        private int m_iLastColorB_Static = 0;
        private int m_iLastColorR_Breathing = 0;
        private int m_iLastColorG_Breathing = 0;
        private int m_iLastColorB_Breathing = 0;
        private int m_iLastColorR_Wave = 0;
        private int m_iLastColorG_Wave = 0;
        private int m_iLastColorB_Wave = 0;
        private int m_iLastColorR_Ripple = 0;
        private int m_iLastColorG_Ripple = 0;
        private int m_iLastColorB_Ripple = 0;
        private int m_iLastColorR_Reactive = 0;
        private int m_iLastColorG_Reactive = 0;
        private int m_iLastColorB_Reactive = 0;
        private int m_iLastColorR_StarryNight = 0;
        private int m_iLastColorG_StarryNight = 0;
        private int m_iLastColorB_StarryNight = 0;
        private int m_iLastColorR_Quicksand = 0;
        private int m_iLastColorG_Quicksand = 0;
        private int m_iLastColorB_Quicksand = 0;
        //Last Color Change end

        //Claymore V2.0.0.15-Animation display
        public LoadingAnimation loadingCEanimation = new LoadingAnimation();

        //Claymore V2.0.0.20--Send/Receive Data
        private ProtocolInfo m_protocolInfo = new ProtocolInfo();

        /// <summary>
        /// Builds the control once; all setup sits in one try, so an exception stops the remaining
        /// steps (for example, a MakeKey failure leaves m_iEffectId at 0 and the protocol array
        /// null) and is only logged.
        /// </summary>
        public Customize_Effect()  //constructor initialize
        {
            try
            {
                // Must come first: the named XAML controls used below, such as MainCanvas and the
                // ucColor controls, are null until it runs.
                InitializeComponent();

                // Key layout and agent notification are handled on each show and hide, not once
                // here.
                IsVisibleChanged += _IsVisibleChanged;

                //Color_Pattern initializing
                MakeColorPattern();

                //Making NumericUpDown
                MakeNumUpDown_Static();
                // One wiring call per effect, seven in all; running them only here hooks each
                // handler exactly once.
                MakeNumUpDown_Breathing();
                MakeNumUpDown_Wave();
                MakeNumUpDown_Ripple();
                MakeNumUpDown_Reactive();
                MakeNumUpDown_StarryNight();
                MakeNumUpDown_Quicksand();

                //Making each Key
                MakeKey();

                //List Box initialize
                for (int i = 0; i < EFFECT_SIZE; i++)
                {
                    // Marks every one of the 104 slots as unused with -1.
                    m_iEffectId[i] = -1;
                }

                // The loading animation sits on the main canvas at offset (2, 4) and starts
                // hidden.
                MainCanvas.Children.Add(loadingCEanimation);
                Canvas.SetLeft(loadingCEanimation, 2);
                Canvas.SetTop(loadingCEanimation, 4);
                loadingCEanimation.Visibility = Visibility.Hidden;

                // Left clicks anywhere on the main canvas reach OnMouseLeftButtonDown_ListView.
                MainCanvas.MouseLeftButtonDown += new MouseButtonEventHandler(OnMouseLeftButtonDown_ListView);

                //Claymore V2.0.0.20--Send/Receive Data
                m_protocolInfo.groupMap.effectModeData = new EffectModeData[EFFECT_SIZE];
                // Gives each of the 104 protocol slots its own EffectModeData, so later per-slot
                // writes never find a null entry.
                for (int i = 0; i < EFFECT_SIZE; i++)
                {
                    m_protocolInfo.groupMap.effectModeData[i] = new EffectModeData();
                }

            }
            catch (Exception ex)
            {
                // Logs the message only; the control stays partly initialised.
                OutputDebugString("[Claymore][Customize_Effect] Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Runs on every visibility change; e.NewValue is the new IsVisible value, true when shown
        /// and false when hidden.
        /// </summary>
        private void _IsVisibleChanged(Object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                //Show KeyPad
                if ((bool)e.NewValue)
                {
                    // Hides all 128 checkboxes before the layout calls, so no checkbox from an
                    // earlier show stays visible unless those calls show it again.
                    for (int i = 0; i < 16; i++)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            ckKey[i, j].Visibility = Visibility.Hidden;
                        }
                    }

                    // Hides both keyboard images first, so exactly one image is visible once the
                    // switch ends.
                    int Layout = DeviceInfo.getInstance().getClaymoreLayout();
                    imgClaymore100p.Visibility = Visibility.Hidden;
                    imgClaymore100p_105.Visibility = Visibility.Hidden;
                    //Displaying correct claymore image for the layout
                    switch (Layout)
                    {
                        // EU_86, none and default all run the same base coordinate set, ShowKeyPad
                        // and the 100p image; for example, layout id 7 that matches no case gets
                        // this same setup.
                        case (int)claymore_layout_id.Claymore_Layout_Black_EU_86:
                            SetKeyCoordinates_Row1();
                            SetKeyCoordinates_Row2();
                            SetKeyCoordinates_Row3();
                            SetKeyCoordinates_Row4();
                            SetKeyCoordinates_Row5();
                            SetKeyCoordinates_Row6();
                            ShowKeyPad();
                            imgClaymore100p.Visibility = Visibility.Visible;
                            break;

                        // Only the 104 layout uses the _105 coordinate set, ShowKeyPad_105 and the
                        // _105 image.
                        case (int)claymore_layout_id.Claymore_Layout_Black_104:
                            SetKeyCoordinates_Row1_105();
                            SetKeyCoordinates_Row2_105();
                            SetKeyCoordinates_Row3_105();
                            SetKeyCoordinates_Row4_105();
                            SetKeyCoordinates_Row5_105();
                            SetKeyCoordinates_Row6_105();
                            ShowKeyPad_105();
                            imgClaymore100p_105.Visibility = Visibility.Visible;
                            break;

                        case (int)claymore_layout_id.none:
                            SetKeyCoordinates_Row1();
                            SetKeyCoordinates_Row2();
                            SetKeyCoordinates_Row3();
                            SetKeyCoordinates_Row4();
                            SetKeyCoordinates_Row5();
                            SetKeyCoordinates_Row6();
                            ShowKeyPad();
                            imgClaymore100p.Visibility = Visibility.Visible;
                            break;
                        default:
                            SetKeyCoordinates_Row1();
                            SetKeyCoordinates_Row2();
                            SetKeyCoordinates_Row3();
                            SetKeyCoordinates_Row4();
                            SetKeyCoordinates_Row5();
                            SetKeyCoordinates_Row6();
                            ShowKeyPad();
                            imgClaymore100p.Visibility = Visibility.Visible;
                            break;
                    }

                    // Sent only after the layout steps finish; any exception before this point
                    // means the agent is not told the editor is shown.
                    SendDataToAgent.getInstance().SendCopyData(NotificationMessageId.CS_CUSTOM_EFFECT_SHOW, "1");
                }

                else
                {
                    // The count is read once, so clearLvitems runs that many times (5 items give 5
                    // calls), however the list changes during the loop.
                    int itemCount = lvEffect.Items.Count;
                    for (int i = 0; i < itemCount; i++)
                    {
                        clearLvitems();
                    }
                    // Resets the quick-select flags so the next show starts with none set.
                    m_bckAllflag = false;
                    m_bckWASDflag = false;
                    m_bckQWERflag = false;
                    m_bckNumbersflag = false;
                    m_bckFnKeysflag = false;
                    m_bckArrowKeysflag = false;

                    // Tells the agent the editor is hidden; this is skipped if clearing the list
                    // throws.
                    SendDataToAgent.getInstance().SendCopyData(NotificationMessageId.CS_CUSTOM_EFFECT_SHOW, "0");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so a visibility change never throws out of
                // this handler.
                OutputDebugString("[Claymore][Customize_Effect][_IsVisibleChanged] Exception: " + ex.Message.ToString());

            }
        }

        /// <summary>
        /// Creates the shared instance on first use and returns the same object after that.
        /// </summary>
        public static Customize_Effect getInstance()
        {
            if (m_instance == null)
            {
                m_instance = new Customize_Effect();
            }
            return m_instance;
        }

        /// <summary>
        /// Labels the three static-color controls R, G and B, and sends both buttons and the text
        /// box of each to one click handler and one text handler, so each handler serves all three
        /// channels and both directions.
        /// </summary>
        void MakeNumUpDown_Static()
        {
            ucColorR_Static.setColorName("R");
            ucColorG_Static.setColorName("G");
            ucColorB_Static.setColorName("B");

            ucColorR_Static.btnUp.Click += new RoutedEventHandler(OnClick_Static);
            ucColorR_Static.btnDown.Click += new RoutedEventHandler(OnClick_Static);
            ucColorG_Static.btnUp.Click += new RoutedEventHandler(OnClick_Static);
            ucColorG_Static.btnDown.Click += new RoutedEventHandler(OnClick_Static);
            ucColorB_Static.btnUp.Click += new RoutedEventHandler(OnClick_Static);
            ucColorB_Static.btnDown.Click += new RoutedEventHandler(OnClick_Static);

            ucColorR_Static.tbColor.TextChanged += new TextChangedEventHandler(OnTextChanged_Static);
            ucColorG_Static.tbColor.TextChanged += new TextChangedEventHandler(OnTextChanged_Static);
            ucColorB_Static.tbColor.TextChanged += new TextChangedEventHandler(OnTextChanged_Static);
        }

        /// <summary>
        /// The same wiring for the breathing color controls, routed to OnClick_Breathing and
        /// OnTextChanged_Breathing.
        /// </summary>
        void MakeNumUpDown_Breathing()
        {
            // Color
            ucColorR_Breathing.setColorName("R");
            ucColorG_Breathing.setColorName("G");
            ucColorB_Breathing.setColorName("B");

            ucColorR_Breathing.btnUp.Click += new RoutedEventHandler(OnClick_Breathing);
            ucColorR_Breathing.btnDown.Click += new RoutedEventHandler(OnClick_Breathing);
            ucColorG_Breathing.btnUp.Click += new RoutedEventHandler(OnClick_Breathing);
            ucColorG_Breathing.btnDown.Click += new RoutedEventHandler(OnClick_Breathing);
            ucColorB_Breathing.btnUp.Click += new RoutedEventHandler(OnClick_Breathing);
            ucColorB_Breathing.btnDown.Click += new RoutedEventHandler(OnClick_Breathing);

            ucColorR_Breathing.tbColor.TextChanged += new TextChangedEventHandler(OnTextChanged_Breathing);
            ucColorG_Breathing.tbColor.TextChanged += new TextChangedEventHandler(OnTextChanged_Breathing);
            ucColorB_Breathing.tbColor.TextChanged += new TextChangedEventHandler(OnTextChanged_Breathing);
        }

        /// <summary>
        /// The same wiring for the wave color controls, routed to the wave handlers.
        /// </summary>
        void MakeNumUpDown_Wave()
        {
            // Color
            ucColorR_Wave.setColorName("R");
            ucColorG_Wave.setColorName("G");
            ucColorB_Wave.setColorName("B");

            ucColorR_Wave.btnUp.Click += new RoutedEventHandler(OnClick_Wave);
            ucColorR_Wave.btnDown.Click += new RoutedEventHandler(OnClick_Wave);
            ucColorG_Wave.btnUp.Click += new RoutedEventHandler(OnClick_Wave);
            ucColorG_Wave.btnDown.Click += new RoutedEventHandler(OnClick_Wave);
            ucColorB_Wave.btnUp.Click += new RoutedEventHandler(OnClick_Wave);
            ucColorB_Wave.btnDown.Click += new RoutedEventHandler(OnClick_Wave);

            ucColorR_Wave.tbColor.TextChanged += new TextChangedEventHandler(OnTextChanged_Wave);
            ucColorG_Wave.tbColor.TextChanged += new TextChangedEventHandler(OnTextChanged_Wave);
            ucColorB_Wave.tbColor.TextChanged += new TextChangedEventHandler(OnTextChanged_Wave);
        }

        /// <summary>
        /// The same wiring for the ripple color controls, routed to the ripple handlers.
        /// </summary>
        void MakeNumUpDown_Ripple()
        {
            // Color
            ucColorR_Ripple.setColorName("R");
            ucColorG_Ripple.setColorName("G");
            ucColorB_Ripple.setColorName("B");

            ucColorR_Ripple.btnUp.Click += new RoutedEventHandler(OnClick_Ripple);
            ucColorR_Ripple.btnDown.Click += new RoutedEventHandler(OnClick_Ripple);
            ucColorG_Ripple.btnUp.Click += new RoutedEventHandler(OnClick_Ripple);
            ucColorG_Ripple.btnDown.Click += new RoutedEventHandler(OnClick_Ripple);
            ucColorB_Ripple.btnUp.Click += new RoutedEventHandler(OnClick_Ripple);
            ucColorB_Ripple.btnDown.Click += new RoutedEventHandler(OnClick_Ripple);

            ucColorR_Ripple.tbColor.TextChanged += new TextChangedEventHandler(OnTextChanged_Ripple);
            ucColorG_Ripple.tbColor.TextChanged += new TextChangedEventHandler(OnTextChanged_Ripple);
            ucColorB_Ripple.tbColor.TextChanged += new TextChangedEventHandler(OnTextChanged_Ripple);
        }

        /// <summary>
        /// The same wiring for the reactive color controls, routed to the reactive handlers.
        /// </summary>
        private void MakeNumUpDown_Reactive()
        {
            // Color
            ucColorR_Reactive.setColorName("R");
            ucColorG_Reactive.setColorName("G");
            ucColorB_Reactive.setColorName("B");

            ucColorR_Reactive.btnUp.Click += new RoutedEventHandler(OnClick_Reactive);
            ucColorR_Reactive.btnDown.Click += new RoutedEventHandler(OnClick_Reactive);
            ucColorG_Reactive.btnUp.Click += new RoutedEventHandler(OnClick_Reactive);
            ucColorG_Reactive.btnDown.Click += new RoutedEventHandler(OnClick_Reactive);
            ucColorB_Reactive.btnUp.Click += new RoutedEventHandler(OnClick_Reactive);
            ucColorB_Reactive.btnDown.Click += new RoutedEventHandler(OnClick_Reactive);

            ucColorR_Reactive.tbColor.TextChanged += new TextChangedEventHandler(OnTextChanged_Reactive);
            ucColorG_Reactive.tbColor.TextChanged += new TextChangedEventHandler(OnTextChanged_Reactive);
            ucColorB_Reactive.tbColor.TextChanged += new TextChangedEventHandler(OnTextChanged_Reactive);
        }

        /// <summary>
        /// The same wiring for the starry-night color controls, routed to the starry-night
        /// handlers.
        /// </summary>
        private void MakeNumUpDown_StarryNight()
        {
            // Color
            ucColorR_StarryNight.setColorName("R");
            ucColorG_StarryNight.setColorName("G");
            ucColorB_StarryNight.setColorName("B");

            ucColorR_StarryNight.btnUp.Click += new RoutedEventHandler(OnClick_StarryNight);
            ucColorR_StarryNight.btnDown.Click += new RoutedEventHandler(OnClick_StarryNight);
            ucColorG_StarryNight.btnUp.Click += new RoutedEventHandler(OnClick_StarryNight);
            ucColorG_StarryNight.btnDown.Click += new RoutedEventHandler(OnClick_StarryNight);
            ucColorB_StarryNight.btnUp.Click += new RoutedEventHandler(OnClick_StarryNight);
            ucColorB_StarryNight.btnDown.Click += new RoutedEventHandler(OnClick_StarryNight);

            ucColorR_StarryNight.tbColor.TextChanged += new TextChangedEventHandler(OnTextChanged_StarryNight);
            ucColorG_StarryNight.tbColor.TextChanged += new TextChangedEventHandler(OnTextChanged_StarryNight);
            ucColorB_StarryNight.tbColor.TextChanged += new TextChangedEventHandler(OnTextChanged_StarryNight);
        }

        /// <summary>
        /// The same wiring for the quicksand color controls, routed to the quicksand handlers.
        /// </summary>
        private void MakeNumUpDown_Quicksand()
        {
            // Color
            ucColorR_Quicksand.setColorName("R");
            ucColorG_Quicksand.setColorName("G");
            ucColorB_Quicksand.setColorName("B");

            ucColorR_Quicksand.btnUp.Click += new RoutedEventHandler(OnClick_Quicksand);
            ucColorR_Quicksand.btnDown.Click += new RoutedEventHandler(OnClick_Quicksand);
            ucColorG_Quicksand.btnUp.Click += new RoutedEventHandler(OnClick_Quicksand);
            ucColorG_Quicksand.btnDown.Click += new RoutedEventHandler(OnClick_Quicksand);
            ucColorB_Quicksand.btnUp.Click += new RoutedEventHandler(OnClick_Quicksand);
            ucColorB_Quicksand.btnDown.Click += new RoutedEventHandler(OnClick_Quicksand);

            ucColorR_Quicksand.tbColor.TextChanged += new TextChangedEventHandler(OnTextChanged_Quicksand);
            ucColorG_Quicksand.tbColor.TextChanged += new TextChangedEventHandler(OnTextChanged_Quicksand);
            ucColorB_Quicksand.tbColor.TextChanged += new TextChangedEventHandler(OnTextChanged_Quicksand);
        }
    }
}
