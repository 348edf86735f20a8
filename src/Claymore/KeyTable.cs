/*
 * Holds lookup tables that give, for each slot of a 16 by 8 key matrix, a display name, a Windows
 * virtual-key code for each keyboard layout, and one numeric code in KEY_CODE that has no
 * per-layout copy. The tables are parallel, so the same [column, row] index picks a name from a
 * KEY_NAME table, the matching code from its VIRTUAL_KEY_CODE table, and the entry in KEY_CODE.
 * Layouts come as name and code pairs: a base pair plus UK, FR, DE, ES, HU, IT, PT, TR and NO.
 * Small one-dimensional arrays pair mouse and multimedia names with codes by list index, and two
 * more arrays hold only labels. Every member is static and filled at type initialization, so no
 * call order is needed.
 */
namespace Claymore
{
    /// <summary>
    /// A data holder with no methods and no instance state. Every table is reached through the type
    /// name and is the same array object for all callers, so an element written by one caller is
    /// seen by every other.
    /// </summary>
    public class KeyTable
    {
        /// <summary>
        /// Size of the first index of every two-dimensional table. Each brace group in an
        /// initializer is one column of ROW entries, so [col,row] selects a brace group first and
        /// then a position inside it. Each table is declared with both these sizes and an
        /// initializer, so C# refuses to compile unless every table has exactly COL groups of ROW
        /// values. Changing this number therefore means editing every table.
        /// </summary>
        public const int COL = 16;
        /// <summary>
        /// Size of the second index, so each column lists eight keys. Valid row indexes run from 0
        /// to 7, and an index of 8 throws IndexOutOfRangeException at run time instead of wrapping
        /// to the next column.
        /// </summary>
        public const int ROW = 8;
        /// <summary>
        /// Base name table, paired slot by slot with VIRTUAL_KEY_CODE and KEY_CODE. For example,
        /// [0,0] is "Esc" with virtual-key code 0x1B and key code 41, and [3,5] is "Space" with
        /// 0x20 and 44. An empty string marks a slot with no key, and both numeric tables hold 0
        /// there, as at [11,3]. A 0 does not mean the slot is empty, though, because "Mute", "Vol
        /// -", "L-CAP" and labels such as "CODE131" also hold 0. "\\" appears at both [3,6] and
        /// [7,6], so a name does not identify a single slot.
        /// </summary>
        public static string[,] KEY_NAME = new string[COL, ROW]{
        {"Esc", "`", "Tab", "Caps Lock", "L-Shift","L-Ctrl","1","2"},
        {"F1","3","E","D","X","C","Q","W"},
        {"F2","4", "R","F","V","CODE131","A","S"},
        {"F3","5", "T","G","B","Space","\\","Z"},
        {"F4","6", "Y","H","N","CODE132","L-Win","L-Alt"},
        {"F5","7", "U","J","M","CODE133","F11","F12"},
        {"F6","8", "I","K",",","L-SP4","CODE14","Backspace"},
        {"F7","9", "O","L",".","R-Alt","\\","Enter"},
        {"F8","0", "P",";","/","Fn","Ins","Del"},
        {"F9","-", "[","'","CODE56","App","Home","End"},
        {"F10","=", "]","#","R-Shift","R-Ctrl", "Left Arrow","Up Arrow"},
        {"SysRq/PrtSc","Scroll lock","Pause/Break","","Right Arrow","Down Arrow", "Page Up","Page Down"},
        {"Num 7","Num 4", "Num 1","Mute", "Num Lock","","L-CAP",""},
        {"Num 8","Num 5","Num 2","Num 0","Num /","","",""},
        {"Num 9","Num 6",  "Num 3","Num .","Num *","","",""},
        {"Num +", "" ,"Num Enter" ,"","Num -" ,"Vol -" ,"Vol +" ,""}};

        //P.56 See： https://msdn.microsoft.com/en-us/library/windows/desktop/dd375731(v=vs.85).aspx
        public static int[,] VIRTUAL_KEY_CODE = new int[COL, ROW]{
        {0x1B, 0xC0,0x09,0x14,0xA0, 0xA2, 0x31, 0x32},
        { 0x70, 0x33,0x45,0x44,0x58, 0x43, 0x51, 0x57 },
        {0x71, 0x34,0x52,0x46,0x56, 0, 0x41, 0x53 },
        {0x72, 0x35,0x54,0x47,0x42,0x20, 0xE2, 0x5A },
        {0x73, 0x36,0x59,0x48,0x4E, 0, 0x5B , 0xA4 },
        {0x74, 0x37,0x55,0x4A,0x4D, 0 , 0x7A      , 0x7B},
        {0x75, 0x38,0x49,0x4B,0xBC, 0  , 0   , 0x08 },
        {0x76, 0x39,0x4F,0x4C,0xBE,0xA5, 0xDC , 0x0D},
        {0x77, 0x30,0x50,0xBA,0xBF, 0   , 0x2D, 0x2E },
        {0x78, 0xBD,0xDB,0xDE,0   , 0x5D , 0x24, 0x23},
        {0x79, 0xBB, 0xDD, 0xDC, 0xA1, 0xA3, 0x25, 0x26},        
        {44, 0x91, 0x13,0  ,0x27, 0x28  ,0x21,0x22},

        {0x67,0x64,0x61, 0, 0x90,0,0,0},
        {0x68,0x65,0x62, 0x60, 0x6F,0,0,0},
        {0x69,0x66,0x63, 0x6E , 0x6A,0,0,0},
        {0x6B , 0 ,0x0D , 0 ,0x6D ,0 ,0 ,0},
        };

        /// <summary>
        /// Entry for entry the same names as KEY_NAME. Only the paired code table differs between
        /// the two pairs, so the UK choice changes what a slot sends but not what it shows.
        /// </summary>
        public static string[,] KEY_NAME_UK = new string[COL, ROW]{
        {"Esc", "`", "Tab", "Caps Lock", "L-Shift","L-Ctrl","1","2"},
        {"F1","3","E","D","X","C","Q","W"},
        {"F2","4", "R","F","V","CODE131","A","S"},
        {"F3","5", "T","G","B","Space","\\","Z"},
        {"F4","6", "Y","H","N","CODE132","L-Win","L-Alt"},
        {"F5","7", "U","J","M","CODE133","F11","F12"},
        {"F6","8", "I","K",",","L-SP4","CODE14","Backspace"},
        {"F7","9", "O","L",".","R-Alt","\\","Enter"},
        {"F8","0", "P",";","/","Fn","Ins","Del"},
        {"F9","-", "[","'","CODE56","App","Home","End"},
        {"F10","=", "]","#","R-Shift","R-Ctrl", "Left Arrow","Up Arrow"},
        {"SysRq/PrtSc","Scroll lock","Pause/Break","","Right Arrow","Down Arrow", "Page Up","Page Down"},
        {"Num 7","Num 4", "Num 1","Mute", "Num Lock","","L-CAP",""},
        {"Num 8","Num 5","Num 2","Num 0","Num /","","",""},
        {"Num 9","Num 6",  "Num 3","Num .","Num *","","",""},
        {"Num +", "" ,"Num Enter" ,"","Num -" ,"Vol -" ,"Vol +" ,""}};
                        
        /// <summary>
        /// Laid out like VIRTUAL_KEY_CODE, but differs at [0,1], [3,6], [7,6], [9,3] and [10,3].
        /// For example, the "`" slot [0,1] holds 0xDF here instead of 0xC0. The "\\" slot [7,6]
        /// holds 0 here, while the same label keeps 0xDC in the base table. A lookup reads only the
        /// slot index, so these differences change which code a label sends without changing the
        /// label.
        /// </summary>
        public static int[,] VIRTUAL_KEY_CODE_UK = new int[COL, ROW]{
        {0x1B, 0xDF,0x09,0x14,0xA0, 0xA2, 0x31, 0x32},
        { 0x70, 0x33,0x45,0x44,0x58, 0x43, 0x51, 0x57 },
        {0x71, 0x34,0x52,0x46,0x56, 0, 0x41, 0x53 },
        {0x72, 0x35,0x54,0x47,0x42,0x20, 0xDC, 0x5A },
        {0x73, 0x36,0x59,0x48,0x4E, 0, 0x5B , 0xA4 },
        {0x74, 0x37,0x55,0x4A,0x4D, 0  , 0x7A      , 0x7B},
        {0x75, 0x38,0x49,0x4B,0xBC, 0  , 0   , 0x08 },
        {0x76, 0x39,0x4F,0x4C,0xBE,0xA5, 0 , 0x0D},
        {0x77, 0x30,0x50,0xBA,0xBF, 0   , 0x2D, 0x2E },
        {0x78, 0xBD, 0xDB, 0xC0, 0   , 0x5D , 0x24, 0x23},
        {0x79, 0xBB,0xDD,0xDE,0xA1, 0xA3, 0x25, 0x26},        
        {44, 0x91, 0x13,0  ,0x27, 0x28  ,0x21,0x22},

        {0x67,0x64,0x61, 0, 0x90,0,0,0},
        {0x68,0x65,0x62, 0x60, 0x6F,0,0,0},
        {0x69,0x66,0x63, 0x6E , 0x6A,0,0,0},
        {0x6B , 0 ,0x0D , 0 ,0x6D ,0 ,0 ,0},
        };

        //法语
        public static string[,] KEY_NAME_FR = new string[COL, ROW]{
        {"Esc", "²", "Tab", "Caps Lock", "L-Shift","L-Ctrl","&","é"},
        {"F1","\"","E","D","X","C","A","Z"},
        {"F2","'", "R","F","V","CODE131","Q","S"},
        {"F3","(", "T","G","B","Space","<","W"},
        {"F4","-", "Y","H","N","CODE132","L-Win","L-Alt"},
        {"F5","è", "U","J",",","CODE133","F11","F12"},
        {"F6","_", "I","K",";","L-SP4","CODE14","Backspace"},
        {"F7","ç", "O","L",":","R-Alt","\\","Enter"},
        {"F8","à", "P","M","!","Fn","Ins","Del"},
        {"F9",")", "^","ù","CODE56","App","Home","End"},
        {"F10","=", "$","*","R-Shift","R-Ctrl", "Left Arrow","Up Arrow"},
        {"SysRq/PrtSc","Scroll lock","Pause/Break","","Right Arrow","Down Arrow", "Page Up","Page Down"},
        {"Num 7","Num 4", "Num 1","Mute", "Num Lock","","L-CAP",""},
        {"Num 8","Num 5","Num 2","Num 0","Num /","","",""},
        {"Num 9","Num 6",  "Num 3","Num .","Num *","","",""},
        {"Num +", "" ,"Num Enter" ,"","Num -" ,"Vol -" ,"Vol +" ,""}};

                        
        /// <summary>
        /// Pairs with KEY_NAME_FR, whose letters sit in different slots from the base names, and
        /// each code follows its slot's letter. [1,6] is "A" with 0x41 and [2,6] is "Q" with 0x51,
        /// the reverse of the base tables. [1,7] is "Z" with 0x5A where the base has "W" with 0x57.
        /// "M" moves from [5,4] to [8,3] and keeps 0x4D. For A to Z, the Windows code equals the
        /// letter's ASCII upper-case value, which lets a letter slot be checked by eye. Number-row
        /// slots keep the base codes, so "&amp;" at [0,6] still holds 0x31.
        /// </summary>
        public static int[,] VIRTUAL_KEY_CODE_FR = new int[COL, ROW]{

        {0x1B, 0xDE,0x09,0x14,0xA0, 0xA2, 0x31, 0x32},
        { 0x70, 0x33,0x45,0x44,0x58, 0x43, 0x41, 0x5A },
        {0x71, 0x34,0x52,0x46,0x56, 0, 0x51, 0x53 },
        {0x72, 0x35,0x54,0x47,0x42,0x20, 0xE2, 0x57 },
        {0x73, 0x36,0x59,0x48,0x4E, 0, 0x5B , 0xA4 },
        {0x74, 0x37,0x55,0x4A,0xBC, 0  , 0x7A      , 0x7B},
        {0x75, 0x38,0x49,0x4B,0xBE, 0  , 0   , 0x08 },
        {0x76, 0x39,0x4F,0x4C,0xBF,0xA5, 0 , 0x0D},
        {0x77, 0x30,0x50,0x4D,0xDF, 0   , 0x2D, 0x2E },
        {0x78, 0xDB, 0xDD, 0xC0, 0   , 0x5D , 0x24, 0x23},
        {0x79, 0xBB,0xBA,0xdc,0xA1, 0xA3, 0x25, 0x26},        
        {44, 0x91, 0x13,0  ,0x27, 0x28  ,0x21,0x22},

        {0x67,0x64,0x61, 0, 0x90,0,0,0},
        {0x68,0x65,0x62, 0x60, 0x6F,0,0,0},
        {0x69,0x66,0x63, 0x6E , 0x6A,0,0,0},
        {0x6B , 0 ,0x0D , 0 ,0x6D ,0 ,0 ,0},
        };

        //德语
        public static string[,] KEY_NAME_DE = new string[COL, ROW]{
        {"Esc", "^", "Tab", "Caps Lock", "L-Shift","L-Ctrl","1","2"},
        {"F1","3","E","D","X","C","Q","W"},
        {"F2","4", "R","F","V","CODE131","A","S"},
        {"F3","5", "T","G","B","Space","<","Y"},
        {"F4","6", "Z","H","N","CODE132","L-Win","L-Alt"},
        {"F5","7", "U","J","M","CODE133","F11","F12"},
        {"F6","8", "I","K",",","L-SP4","CODE14","Backspace"},
        {"F7","9", "O","L",".","R-Alt","\\","Enter"},
        {"F8","0", "P","Ö","-","Fn","Ins","Del"},
        {"F9","ß", "Ü","Ä","CODE56","App","Home","End"},
        {"F10","´", "+","#","R-Shift","R-Ctrl", "Left Arrow","Up Arrow"},
        {"SysRq/PrtSc","Scroll lock","Pause/Break","","Right Arrow","Down Arrow", "Page Up","Page Down"},
        {"Num 7","Num 4", "Num 1","Mute", "Num Lock","","L-CAP",""},
        {"Num 8","Num 5","Num 2","Num 0","Num /","","",""},
        {"Num 9","Num 6",  "Num 3","Num .","Num *","","",""},
        {"Num +", "" ,"Num Enter" ,"","Num -" ,"Vol -" ,"Vol +" ,""}};

                        
        /// <summary>
        /// Pairs with KEY_NAME_DE, where "Z" sits at [4,2] with 0x5A and "Y" sits at [3,7] with
        /// 0x59. These are the reverse of the slots the two letters hold in KEY_NAME, so the codes
        /// move along with the labels. Umlaut and sharp-s keys reuse codes from base punctuation
        /// slots. For example, "Ö" at [8,3] holds 0xC0 and "ß" at [9,1] holds 0xDB.
        /// </summary>
        public static int[,] VIRTUAL_KEY_CODE_DE = new int[COL, ROW]{

        {0x1B, 0xdc,0x09,0x14,0xA0, 0xA2, 0x31, 0x32},
        { 0x70, 0x33,0x45,0x44,0x58, 0x43, 0x51, 0x57 },
        {0x71, 0x34,0x52,0x46,0x56, 0, 0x41, 0x53 },
        {0x72, 0x35,0x54,0x47,0x42,0x20, 0xE2, 0x59 },
        {0x73, 0x36,0x5A,0x48,0x4E, 0, 0x5B , 0xA4 },
        {0x74, 0x37,0x55,0x4A,0x4D, 0  , 0x7A      , 0x7B},
        {0x75, 0x38,0x49,0x4B,0xBC, 0  , 0   , 0x08 },
        {0x76, 0x39,0x4F,0x4C,0xBE,0xA5, 0 , 0x0D},
        {0x77, 0x30,0x50,0xC0,0xBD, 0   , 0x2D, 0x2E },
        {0x78, 0xDB, 0xBA, 0xDE, 0   , 0x5D , 0x24, 0x23},
        {0x79, 0xDD,0xBB,0xBF,0xA1, 0xA3, 0x25, 0x26},        
        {44, 0x91, 0x13,0  ,0x27, 0x28  ,0x21,0x22},

        {0x67,0x64,0x61, 0, 0x90,0,0,0},
        {0x68,0x65,0x62, 0x60, 0x6F,0,0,0},
        {0x69,0x66,0x63, 0x6E , 0x6A,0,0,0},
        {0x6B , 0 ,0x0D , 0 ,0x6D ,0 ,0 ,0},
        };

        //西班牙语
        public static string[,] KEY_NAME_ES = new string[COL, ROW]{
        {"Esc", "º", "Tab", "Caps Lock", "L-Shift","L-Ctrl","1","2"},
        {"F1","3","E","D","X","C","Q","W"},
        {"F2","4", "R","F","V","CODE131","A","S"},
        {"F3","5", "T","G","B","Space","<","Z"},
        {"F4","6", "Y","H","N","CODE132","L-Win","L-Alt"},
        {"F5","7", "U","J","M","CODE133","F11","F12"},
        {"F6","8", "I","K",",","L-SP4","CODE14","Backspace"},
        {"F7","9", "O","L",".","R-Alt","\\","Enter"},
        {"F8","0", "P","Ñ","-","Fn","Ins","Del"},
        {"F9","'", "`","´","CODE56","App","Home","End"},
        {"F10","¡", "+","Ç","R-Shift","R-Ctrl", "Left Arrow","Up Arrow"},
        {"SysRq/PrtSc","Scroll lock","Pause/Break","","Right Arrow","Down Arrow", "Page Up","Page Down"},
        {"Num 7","Num 4", "Num 1","Mute", "Num Lock","","L-CAP",""},
        {"Num 8","Num 5","Num 2","Num 0","Num /","","",""},
        {"Num 9","Num 6",  "Num 3","Num .","Num *","","",""},
        {"Num +", "" ,"Num Enter" ,"","Num -" ,"Vol -" ,"Vol +" ,""}};

                        
        /// <summary>
        /// Value for value the same as VIRTUAL_KEY_CODE_DE except at [3,7] and [4,2]. Those slots
        /// hold 0x5A and 0x59 because KEY_NAME_ES labels them "Z" and "Y", as KEY_NAME does. An
        /// edit made to one of these tables is not copied to the others, so a shared correction has
        /// to be repeated in each.
        /// </summary>
        public static int[,] VIRTUAL_KEY_CODE_ES = new int[COL, ROW]{

        {0x1B, 0xdc,0x09,0x14,0xA0, 0xA2, 0x31, 0x32},
        { 0x70, 0x33,0x45,0x44,0x58, 0x43, 0x51, 0x57 },
        {0x71, 0x34,0x52,0x46,0x56, 0, 0x41, 0x53 },
        {0x72, 0x35,0x54,0x47,0x42,0x20, 0xE2, 0x5A },
        {0x73, 0x36,0x59,0x48,0x4E, 0, 0x5B , 0xA4 },
        {0x74, 0x37,0x55,0x4A,0x4D, 0  , 0x7A      , 0x7B},
        {0x75, 0x38,0x49,0x4B,0xBC, 0  , 0   , 0x08 },
        {0x76, 0x39,0x4F,0x4C,0xBE,0xA5, 0 , 0x0D},
        {0x77, 0x30,0x50,0xC0,0xBD, 0   , 0x2D, 0x2E },
        {0x78, 0xDB, 0xBA, 0xDE, 0   , 0x5D , 0x24, 0x23},
        {0x79, 0xDD,0xBB,0xbf,0xA1, 0xA3, 0x25, 0x26},        
        {44, 0x91, 0x13,0  ,0x27, 0x28  ,0x21,0x22},

        {0x67,0x64,0x61, 0, 0x90,0,0,0},
        {0x68,0x65,0x62, 0x60, 0x6F,0,0,0},
        {0x69,0x66,0x63, 0x6E , 0x6A,0,0,0},
        {0x6B , 0 ,0x0D , 0 ,0x6D ,0 ,0 ,0},
        };

        //匈牙利语
        public static string[,] KEY_NAME_HU = new string[COL, ROW]{
        {"Esc", "0", "Tab", "Caps Lock", "L-Shift","L-Ctrl","1","2"},
        {"F1","3","E","D","X","C","Q","W"},
        {"F2","4", "R","F","V","CODE131","A","S"},
        {"F3","5", "T","G","B","Space","Í","Y"},
        {"F4","6", "Z","H","N","CODE132","L-Win","L-Alt"},
        {"F5","7", "U","J","M","CODE133","F11","F12"},
        {"F6","8", "I","K",",","L-SP4","CODE14","Backspace"},
        {"F7","9", "O","L",".","R-Alt","\\","Enter"},
        {"F8","Ö", "P","É","-","Fn","Ins","Del"},
        {"F9","Ü", "Ő","Á","CODE56","App","Home","End"},
        {"F10","Ó", "Ú","Ű","R-Shift","R-Ctrl", "Left Arrow","Up Arrow"},
        {"SysRq/PrtSc","Scroll lock","Pause/Break","","Right Arrow","Down Arrow", "Page Up","Page Down"},
        {"Num 7","Num 4", "Num 1","Mute", "Num Lock","","L-CAP",""},
        {"Num 8","Num 5","Num 2","Num 0","Num /","","",""},
        {"Num 9","Num 6",  "Num 3","Num .","Num *","","",""},
        {"Num +", "" ,"Num Enter" ,"","Num -" ,"Vol -" ,"Vol +" ,""}};

                        
        /// <summary>
        /// Pairs with KEY_NAME_HU, whose [0,1] slot is labelled "0" and holds 0x30. That is the
        /// code the base table gives to "0" at [8,1]. In this layout [8,1] is "Ö" with 0xC0, so
        /// 0x30 still appears once but in a different slot. As in DE, "Z" at [4,2] holds 0x5A and
        /// "Y" at [3,7] holds 0x59.
        /// </summary>
        public static int[,] VIRTUAL_KEY_CODE_HU = new int[COL, ROW]{

        {0x1B, 0x30,0x09,0x14,0xA0, 0xA2, 0x31, 0x32},
        { 0x70, 0x33,0x45,0x44,0x58, 0x43, 0x51, 0x57 },
        {0x71, 0x34,0x52,0x46,0x56, 0, 0x41, 0x53 },
        {0x72, 0x35,0x54,0x47,0x42,0x20, 0xE2, 0x59 },
        {0x73, 0x36,0x5A,0x48,0x4E, 0, 0x5B , 0xA4 },
        {0x74, 0x37,0x55,0x4A,0x4D, 0  , 0x7A      , 0x7B},
        {0x75, 0x38,0x49,0x4B,0xBC, 0  , 0   , 0x08 },
        {0x76, 0x39,0x4F,0x4C,0xBE,0xA5, 0 , 0x0D},
        {0x77, 0xC0,0x50,0xBA,0xBD, 0   , 0x2D, 0x2E },
        {0x78, 0xbf, 0xDB, 0xDE, 0   , 0x5D , 0x24, 0x23},
        {0x79, 0xBB,0xDD,0xDC,0xA1, 0xA3, 0x25, 0x26},        
        {44, 0x91, 0x13,0  ,0x27, 0x28  ,0x21,0x22},

        {0x67,0x64,0x61, 0, 0x90,0,0,0},
        {0x68,0x65,0x62, 0x60, 0x6F,0,0,0},
        {0x69,0x66,0x63, 0x6E , 0x6A,0,0,0},
        {0x6B , 0 ,0x0D , 0 ,0x6D ,0 ,0 ,0},
        };

        //意大利语
        public static string[,] KEY_NAME_IT = new string[COL, ROW]{
        {"Esc", "\\", "Tab", "Caps Lock", "L-Shift","L-Ctrl","1","2"},
        {"F1","3","E","D","X","C","Q","W"},
        {"F2","4", "R","F","V","CODE131","A","S"},
        {"F3","5", "T","G","B","Space","<","Z"},
        {"F4","6", "Y","H","N","CODE132","L-Win","L-Alt"},
        {"F5","7", "U","J","M","CODE133","F11","F12"},
        {"F6","8", "I","K",",","L-SP4","CODE14","Backspace"},
        {"F7","9", "O","L",".","R-Alt","\\","Enter"},
        {"F8","0", "P","ò","-","Fn","Ins","Del"},
        {"F9","'", "è","à","CODE56","App","Home","End"},
        {"F10","ì", "+","ù","R-Shift","R-Ctrl", "Left Arrow","Up Arrow"},
        {"SysRq/PrtSc","Scroll lock","Pause/Break","","Right Arrow","Down Arrow", "Page Up","Page Down"},
        {"Num 7","Num 4", "Num 1","Mute", "Num Lock","","L-CAP",""},
        {"Num 8","Num 5","Num 2","Num 0","Num /","","",""},
        {"Num 9","Num 6",  "Num 3","Num .","Num *","","",""},
        {"Num +", "" ,"Num Enter" ,"","Num -" ,"Vol -" ,"Vol +" ,""}};
                        
        /// <summary>
        /// Identical in every value to VIRTUAL_KEY_CODE_ES. Only the labels in KEY_NAME_IT differ:
        /// for example, [8,3] reads "ò" here and "Ñ" in Spanish, and both are paired with 0xC0. Two
        /// slots can therefore send the same code under different names depending on the chosen
        /// layout.
        /// </summary>
        public static int[,] VIRTUAL_KEY_CODE_IT = new int[COL, ROW]{

        {0x1B, 0xdc,0x09,0x14,0xA0, 0xA2, 0x31, 0x32},
        { 0x70, 0x33,0x45,0x44,0x58, 0x43, 0x51, 0x57 },
        {0x71, 0x34,0x52,0x46,0x56, 0, 0x41, 0x53 },
        {0x72, 0x35,0x54,0x47,0x42,0x20, 0xE2, 0x5A },
        {0x73, 0x36,0x59,0x48,0x4E, 0, 0x5B , 0xA4 },
        {0x74, 0x37,0x55,0x4A,0x4D, 0  , 0x7A      , 0x7B},
        {0x75, 0x38,0x49,0x4B,0xBC, 0  , 0   , 0x08 },
        {0x76, 0x39,0x4F,0x4C,0xBE,0xA5, 0 , 0x0D},
        {0x77, 0x30,0x50,0xC0,0xBD, 0   , 0x2D, 0x2E },
        {0x78, 0xDB, 0xBA, 0xDE, 0   , 0x5D , 0x24, 0x23},
        {0x79, 0xDD,0xBB,0xBF,0xA1, 0xA3, 0x25, 0x26},        
        {44, 0x91, 0x13,0  ,0x27, 0x28  ,0x21,0x22},

        {0x67,0x64,0x61, 0, 0x90,0,0,0},
        {0x68,0x65,0x62, 0x60, 0x6F,0,0,0},
        {0x69,0x66,0x63, 0x6E , 0x6A,0,0,0},
        {0x6B , 0 ,0x0D , 0 ,0x6D ,0 ,0 ,0},
        };

        //葡萄牙语
        public static string[,] KEY_NAME_PT = new string[COL, ROW]{
        {"Esc", "\\", "Tab", "Caps Lock", "L-Shift","L-Ctrl","1","2"},
        {"F1","3","E","D","X","C","Q","W"},
        {"F2","4", "R","F","V","CODE131","A","S"},
        {"F3","5", "T","G","B","Space","<","Z"},
        {"F4","6", "Y","H","N","CODE132","L-Win","L-Alt"},
        {"F5","7", "U","J","M","CODE133","F11","F12"},
        {"F6","8", "I","K",",","L-SP4","CODE14","Backspace"},
        {"F7","9", "O","L",".","R-Alt","\\","Enter"},
        {"F8","0", "P","Ç","-","Fn","Ins","Del"},
        {"F9","'", "+","º","CODE56","App","Home","End"},
        {"F10","«", "´","~","R-Shift","R-Ctrl", "Left Arrow","Up Arrow"},
        {"SysRq/PrtSc","Scroll lock","Pause/Break","","Right Arrow","Down Arrow", "Page Up","Page Down"},
        {"Num 7","Num 4", "Num 1","Mute", "Num Lock","","L-CAP",""},
        {"Num 8","Num 5","Num 2","Num 0","Num /","","",""},
        {"Num 9","Num 6",  "Num 3","Num .","Num *","","",""},
        {"Num +", "" ,"Num Enter" ,"","Num -" ,"Vol -" ,"Vol +" ,""}};
                        
        /// <summary>
        /// Equal to VIRTUAL_KEY_CODE_ES except that [9,2] and [10,2] trade 0xBA and 0xBB. This
        /// matches KEY_NAME_PT, where "+" at [9,2] takes 0xBB and "´" at [10,2] takes 0xBA. All
        /// other slots, including the "\\" label at [0,1] with 0xdc, match the Spanish values.
        /// </summary>
        public static int[,] VIRTUAL_KEY_CODE_PT = new int[COL, ROW]{

        {0x1B, 0xdc,0x09,0x14,0xA0, 0xA2, 0x31, 0x32},
        { 0x70, 0x33,0x45,0x44,0x58, 0x43, 0x51, 0x57 },
        {0x71, 0x34,0x52,0x46,0x56, 0, 0x41, 0x53 },
        {0x72, 0x35,0x54,0x47,0x42,0x20, 0xE2, 0x5A },
        {0x73, 0x36,0x59,0x48,0x4E, 0, 0x5B , 0xA4 },
        {0x74, 0x37,0x55,0x4A,0x4D, 0  , 0x7A      , 0x7B},
        {0x75, 0x38,0x49,0x4B,0xBC, 0  , 0   , 0x08 },
        {0x76, 0x39,0x4F,0x4C,0xBE,0xA5, 0 , 0x0D},
        {0x77, 0x30,0x50,0xC0,0xBD, 0   , 0x2D, 0x2E },
        {0x78, 0xDB, 0xBB, 0xDE, 0   , 0x5D , 0x24, 0x23},
        {0x79, 0xDD,0xBA,0xbf,0xA1, 0xA3, 0x25, 0x26},        
        {44, 0x91, 0x13,0  ,0x27, 0x28  ,0x21,0x22},

        {0x67,0x64,0x61, 0, 0x90,0,0,0},
        {0x68,0x65,0x62, 0x60, 0x6F,0,0,0},
        {0x69,0x66,0x63, 0x6E , 0x6A,0,0,0},
        {0x6B , 0 ,0x0D , 0 ,0x6D ,0 ,0 ,0},
        };

        //土耳其语
        public static string[,] KEY_NAME_TR = new string[COL, ROW]{
        {"Esc", "\"", "Tab", "Caps Lock", "L-Shift","L-Ctrl","1","2"},
        {"F1","3","E","D","X","C","Q","W"},
        {"F2","4", "R","F","V","CODE131","A","S"},
        {"F3","5", "T","G","B","Space","<","Z"},
        {"F4","6", "Y","H","N","CODE132","L-Win","L-Alt"},
        {"F5","7", "U","J","M","CODE133","F11","F12"},
        {"F6","8", "I","K","Ö","L-SP4","CODE14","Backspace"},
        {"F7","9", "O","L","Ç","R-Alt","\\","Enter"},
        {"F8","0", "P","Ş",".","Fn","Ins","Del"},
        {"F9","*", "Ğ","İ","CODE56","App","Home","End"},
        {"F10","-", "Ü",",","R-Shift","R-Ctrl", "Left Arrow","Up Arrow"},
        {"SysRq/PrtSc","Scroll lock","Pause/Break","","Right Arrow","Down Arrow", "Page Up","Page Down"},
        {"Num 7","Num 4", "Num 1","Mute", "Num Lock","","L-CAP",""},
        {"Num 8","Num 5","Num 2","Num 0","Num /","","",""},
        {"Num 9","Num 6",  "Num 3","Num .","Num *","","",""},
        {"Num +", "" ,"Num Enter" ,"","Num -" ,"Vol -" ,"Vol +" ,""}};
                        
        /// <summary>
        /// Pairs with KEY_NAME_TR, where letters take slots the base layout gives to punctuation.
        /// "Ö" at [6,4] holds 0xBF and "Ç" at [7,4] holds 0xDC. "," moves to [10,3] with 0xBC, the
        /// code base "," has at [6,4], and "." at [8,4] holds 0xBE. [0,1] keeps the base 0xC0
        /// although its label is a double quote.
        /// </summary>
        public static int[,] VIRTUAL_KEY_CODE_TR = new int[COL, ROW]{

        {0x1B, 0xC0,0x09,0x14,0xA0, 0xA2, 0x31, 0x32},
        { 0x70, 0x33,0x45,0x44,0x58, 0x43, 0x51, 0x57 },
        {0x71, 0x34,0x52,0x46,0x56, 0, 0x41, 0x53 },
        {0x72, 0x35,0x54,0x47,0x42,0x20, 0xE2, 0x5A },
        {0x73, 0x36,0x59,0x48,0x4E, 0, 0x5B , 0xA4 },
        {0x74, 0x37,0x55,0x4A,0x4D, 0  , 0x7A      , 0x7B},
        {0x75, 0x38,0x49,0x4B,0xbf, 0  , 0   , 0x08 },
        {0x76, 0x39,0x4F,0x4C,0xDC,0xA5, 0 , 0x0D},
        {0x77, 0x30,0x50,0xBA,0xBE, 0   , 0x2D, 0x2E },
        {0x78, 0xDf, 0xDB, 0xDE, 0   , 0x5D , 0x24, 0x23},
        {0x79, 0xBD,0xDD,0xBC,0xA1, 0xA3, 0x25, 0x26},        
        {44, 0x91, 0x13,0  ,0x27, 0x28  ,0x21,0x22},

        {0x67,0x64,0x61, 0, 0x90,0,0,0},
        {0x68,0x65,0x62, 0x60, 0x6F,0,0,0},
        {0x69,0x66,0x63, 0x6E , 0x6A,0,0,0},
        {0x6B , 0 ,0x0D , 0 ,0x6D ,0 ,0 ,0},
        };

        //挪威语
        public static string[,] KEY_NAME_NO = new string[COL, ROW]{
        {"Esc", "§", "Tab", "Caps Lock", "L-Shift","L-Ctrl","1","2"},
        {"F1","3","E","D","X","C","Q","W"},
        {"F2","4", "R","F","V","CODE131","A","S"},
        {"F3","5", "T","G","B","Space","<","Z"},
        {"F4","6", "Y","H","N","CODE132","L-Win","L-Alt"},
        {"F5","7", "U","J","M","CODE133","F11","F12"},
        {"F6","8", "I","K",",","L-SP4","CODE14","Backspace"},
        {"F7","9", "O","L",".","R-Alt","\\","Enter"},
        {"F8","0", "P","Ö","-","Fn","Ins","Del"},
        {"F9","+", "Å","Ä","CODE56","App","Home","End"},
        {"F10","´", "¨","'","R-Shift","R-Ctrl", "Left Arrow","Up Arrow"},
        {"SysRq/PrtSc","Scroll lock","Pause/Break","","Right Arrow","Down Arrow", "Page Up","Page Down"},
        {"Num 7","Num 4", "Num 1","Mute", "Num Lock","","L-CAP",""},
        {"Num 8","Num 5","Num 2","Num 0","Num /","","",""},
        {"Num 9","Num 6",  "Num 3","Num .","Num *","","",""},
        {"Num +", "" ,"Num Enter" ,"","Num -" ,"Vol -" ,"Vol +" ,""}};
                        
        /// <summary>
        /// Differs from VIRTUAL_KEY_CODE_ES only in columns 9 and 10. Those slots are "+" at [9,1]
        /// with 0xBB, "Å" at [9,2] with 0xDD, "´" at [10,1] with 0xDB and "¨" at [10,2] with 0xBA.
        /// Columns 11 to 15 hold the same values in every layout table, so they never vary with the
        /// layout.
        /// </summary>
        public static int[,] VIRTUAL_KEY_CODE_NO = new int[COL, ROW]{

        {0x1B, 0xdc,0x09,0x14,0xA0, 0xA2, 0x31, 0x32},
        { 0x70, 0x33,0x45,0x44,0x58, 0x43, 0x51, 0x57 },
        {0x71, 0x34,0x52,0x46,0x56, 0, 0x41, 0x53 },
        {0x72, 0x35,0x54,0x47,0x42,0x20, 0xE2, 0x5A },
        {0x73, 0x36,0x59,0x48,0x4E, 0, 0x5B , 0xA4 },
        {0x74, 0x37,0x55,0x4A,0x4D, 0  , 0x7A      , 0x7B},
        {0x75, 0x38,0x49,0x4B,0xbC, 0  , 0   , 0x08 },
        {0x76, 0x39,0x4F,0x4C,0xBE,0xA5, 0 , 0x0D},
        {0x77, 0x30,0x50,0xC0,0xBD, 0   , 0x2D, 0x2E },
        {0x78, 0xBB, 0xDD, 0xDE, 0   , 0x5D , 0x24, 0x23},
        {0x79, 0xDB,0xBA,0xbf,0xA1, 0xA3, 0x25, 0x26},        
        {44, 0x91, 0x13,0  ,0x27, 0x28  ,0x21,0x22},

        {0x67,0x64,0x61, 0, 0x90,0,0,0},
        {0x68,0x65,0x62, 0x60, 0x6F,0,0,0},
        {0x69,0x66,0x63, 0x6E , 0x6A,0,0,0},
        {0x6B , 0 ,0x0D , 0 ,0x6D ,0 ,0 ,0},
        };

        //手册p.63
        public static int[,] KEY_CODE = new int[COL, ROW]{
            {41,53,43,57,225,224,30,31},
            {58,32,8,7,27,6,20,26},
            {59,33,21,9,25,0,4,22},
            {60,34,23,10,5,44,100,29},
            {61,35,28,11,17,0,227,226},
            {62,36,24,13,16,0,68,69},
            {63,37,12,14,54,0,0,42},
            {64,38,18,15,55,230,49,40},
            {65,39,19,51,56,255,73,76},
            {66,45,47,52,0,101,74,77},
            {67,46,48,50,229,228,80,82},
            {70,71,72,0,79,81,75,78},
            {95,92,89,0,83,0,0,0},
            {96,93,90,98,84,0,0,0},
            {97,94,91,99,85,0,0,0},
            {87,0,88,0,86,0,0,0}
        };

        //鼠标键 手册P.69
        public static string[] MOUSE_NAME =
        {
            "Left Button", "Right Button"
        };

        /// <summary>
        /// Parallel to MOUSE_NAME by index: 0 is "Left Button" with 496 and 1 is "Right Button"
        /// with 497. Both values are above 255, the largest entry in KEY_CODE, so a single int can
        /// hold either a mouse code or a key code without the two colliding. Both arrays hold two
        /// entries, and an index of 2 or more throws.
        /// </summary>
        public static int[] MOUSE_KEY_CODE = { 496, 497 };

        //P.68
        public static string[] MULTIMEDIA =
        {
            "Volume Mute", "Volume Down","Volume Up","Next Track","Previous Track","Stop","Play/Pause"
        };
        /// <summary>
        /// Index i pairs with MULTIMEDIA[i], and both arrays hold seven entries. The codes do not
        /// follow list order: index 0 "Volume Mute" is 0xF4 and index 6 "Play/Pause" is 0xF0, so a
        /// code cannot be derived from its position. No value from 0xF0 to 0xF6 occurs in KEY_CODE.
        /// Adding a name without adding a code makes a lookup of that last name throw
        /// IndexOutOfRangeException.
        /// </summary>
        public static int[] MULTIMEDIA_KEY_CODE = {0xF4,0xF5,0xF6,0xF3,0xF2,0xF1,0xF0 };

        // P.71
        public static string[] KEY_ASSIGNMENT_MODE =
        {
            "Default", "Keyboard Function","Mouse Function","Macro","Launch Program","Multi-media","Windows Shortcuts","Disable"
        };

        /// <summary>
        /// Six display labels with no paired code array in this class. Any use of them rests on
        /// list position alone, so inserting or reordering entries changes which label a stored
        /// index selects.
        /// </summary>
        public static string[] WINDOWS_SHORTCUTS =
        {
        "Show desktop", "Switch Apps","Close Apps","Cut","Copy","Paste"
        };
    }
}
