/*
 * Stores one process-wide set of appearance values for text boxes, combo boxes, buttons, data
 * grids, group boxes and forms. Each value is a static property that simply reads or writes a
 * private static field. The class never applies a value to a control; it only returns what callers
 * have set. Because the state is static and the setters raise no event, a change is seen only by
 * code that reads the property after the change. Controls styled earlier keep their old look until
 * they are restyled. There is no locking, so reads and writes from several threads are not
 * coordinated.
 */
using System.Drawing;

namespace ChessBank.Classes
{
    /// <summary>
    /// Being static, the class has no instances, and its field initializers run once before first
    /// access, so every property returns its default until something assigns it.
    /// </summary>
    public static class LTStyle
    {
        // Color scheme information
        private static Color _TextBoxBackColor = Color.White;
        public static Color TextBoxBackColor { get { return _TextBoxBackColor; } set { _TextBoxBackColor = value; } }

        private static Color _TextBoxForeColor = Color.White;
        public static Color TextBoxForeColor { get { return _TextBoxForeColor; } set { _TextBoxForeColor = value; } }

        /// <summary>
        /// Bold and italic are separate flags that both start false, so both may be true at once
        /// and each can be changed without touching the other.
        /// </summary>
        private static bool _TextBoxFontBold = false;
        public static bool TextBoxFontBold { get { return _TextBoxFontBold; } set { _TextBoxFontBold = value; } }

        private static bool _TextBoxFontItalic = false;
        public static bool TextBoxFontItalic { get { return _TextBoxFontItalic; } set { _TextBoxFontItalic = value; } }

        private static Color _ComboBoxBackColor = Color.White;
        public static Color ComboBoxBackColor { get { return _ComboBoxBackColor; } set { _ComboBoxBackColor = value; } }

        private static Color _ComboBoxForeColor = Color.White;
        public static Color ComboBoxForeColor { get { return _ComboBoxForeColor; } set { _ComboBoxForeColor = value; } }

        private static bool _ComboBoxFontBold = false;
        public static bool ComboBoxFontBold { get { return _ComboBoxFontBold; } set { _ComboBoxFontBold = value; } }

        private static bool _ComboBoxFontItalic = false;
        public static bool ComboBoxFontItalic { get { return _ComboBoxFontItalic; } set { _ComboBoxFontItalic = value; } }

        /// <summary>
        /// The flat type is stored as a string, not an enum, and the setter accepts any value
        /// without a check, including null or an unknown word. Interpreting it is left to whatever
        /// reads it, and "Flat" is also the starting value for the button and group box.
        /// </summary>
        private static string _ComboBoxFlatType = "Flat";
        public static string ComboBoxFlatType { get { return _ComboBoxFlatType; } set { _ComboBoxFlatType = value; } }

        private static Color _ButtonBackColor = Color.White;
        public static Color ButtonBackColor { get { return _ButtonBackColor; } set { _ButtonBackColor = value; } }

        private static Color _ButtonForeColor = Color.White;
        public static Color ButtonForeColor { get { return _ButtonForeColor; } set { _ButtonForeColor = value; } }

        private static bool _ButtonFontBold = false;
        public static bool ButtonFontBold { get { return _ButtonFontBold; } set { _ButtonFontBold = value; } }

        private static bool _ButtonFontItalic = false;
        public static bool ButtonFontItalic { get { return _ButtonFontItalic; } set { _ButtonFontItalic = value; } }

        /// <summary>
        /// The mouse-over back color is kept apart from ButtonBackColor. Setting one leaves the
        /// other unchanged, even though both start as White.
        /// </summary>
        private static Color _ButtonMouseOverBackColor = Color.White;
        public static Color ButtonMouseOverBackColor { get { return _ButtonMouseOverBackColor; } set { _ButtonMouseOverBackColor = value; } }

        /// <summary>
        /// Like ComboBoxFlatType, this is an unchecked string with its own field, so changing one
        /// control's flat type never changes another's.
        /// </summary>
        private static string _ButtonFlatType = "Flat";
        public static string ButtonFlatType { get { return _ButtonFlatType; } set { _ButtonFlatType = value; } }


        /// <summary>
        /// Grid settings come as independent back and fore pairs for the body, the selection, the
        /// selected state, the column headers and the row headers. Assigning any one pair updates
        /// no other.
        /// </summary>
        private static Color _GridBackColor = Color.White;
        public static Color GridBackColor { get { return _GridBackColor; } set { _GridBackColor = value; } }

        private static Color _GridForeColor = Color.White;
        public static Color GridForeColor { get { return _GridForeColor; } set { _GridForeColor = value; } }

        private static Color _GridSelectionBackColor = Color.White;
        public static Color GridSelectionBackColor { get { return _GridSelectionBackColor; } set { _GridSelectionBackColor = value; } }

        private static Color _GridSelectionForeColor = Color.White;
        public static Color GridSelectionForeColor { get { return _GridSelectionForeColor; } set { _GridSelectionForeColor = value; } }

        /// <summary>
        /// The Selected pair is stored separately from the Selection pair above it, and each must
        /// be set on its own.
        /// </summary>
        private static Color _GridSelectedBackColor = Color.White;
        public static Color GridSelectedBackColor { get { return _GridSelectedBackColor; } set { _GridSelectedBackColor = value; } }

        private static Color _GridSelectedForeColor = Color.White;
        public static Color GridSelectedForeColor { get { return _GridSelectedForeColor; } set { _GridSelectedForeColor = value; } }

        private static bool _GridFontBold = false;
        public static bool GridFontBold { get { return _GridFontBold; } set { _GridFontBold = value; } }

        private static bool _GridFontItalic = false;
        public static bool GridFontItalic { get { return _GridFontItalic; } set { _GridFontItalic = value; } }

        private static Color _GridColumnHeaderBackColor = Color.White;
        public static Color GridColumnHeaderBackColor { get { return _GridColumnHeaderBackColor; } set { _GridColumnHeaderBackColor = value; } }

        private static Color _GridColumnHeaderForeColor = Color.White;
        public static Color GridColumnHeaderForeColor { get { return _GridColumnHeaderForeColor; } set { _GridColumnHeaderForeColor = value; } }

        private static Color _GridRowHeaderBackColor = Color.White;
        public static Color GridRowHeaderBackColor { get { return _GridRowHeaderBackColor; } set { _GridRowHeaderBackColor = value; } }

        private static Color _GridRowHeaderForeColor = Color.White;
        public static Color GridRowHeaderForeColor { get { return _GridRowHeaderForeColor; } set { _GridRowHeaderForeColor = value; } }

        /// <summary>
        /// The header selection colors are further pairs for column and row headers. They are
        /// distinct from the plain header colors, which keep their own values when these are set.
        /// </summary>
        private static Color _GridColumnHeaderSelectionBackColor = Color.White;
        public static Color GridColumnHeaderSelectionBackColor { get { return _GridColumnHeaderSelectionBackColor; } set { _GridColumnHeaderSelectionBackColor = value; } }

        private static Color _GridColumnHeaderSelectionForeColor = Color.White;
        public static Color GridColumnHeaderSelectionForeColor { get { return _GridColumnHeaderSelectionForeColor; } set { _GridColumnHeaderSelectionForeColor = value; } }

        private static Color _GridRowHeaderSelectionBackColor = Color.White;
        public static Color GridRowHeaderSelectionBackColor { get { return _GridRowHeaderSelectionBackColor; } set { _GridRowHeaderSelectionBackColor = value; } }

        private static Color _GridRowHeaderSelectionForeColor = Color.White;
        public static Color GridRowHeaderSelectionForeColor { get { return _GridRowHeaderSelectionForeColor; } set { _GridRowHeaderSelectionForeColor = value; } }


        /// <summary>
        /// Group box values follow the combo box set: back color, fore color, bold and italic
        /// flags, and an unchecked flat type string.
        /// </summary>
        private static Color _GroupBoxBackColor = Color.White;
        public static Color GroupBoxBackColor { get { return _GroupBoxBackColor; } set { _GroupBoxBackColor = value; } }

        private static Color _GroupBoxForeColor = Color.White;
        public static Color GroupBoxForeColor { get { return _GroupBoxForeColor; } set { _GroupBoxForeColor = value; } }

        private static bool _GroupBoxFontBold = false;
        public static bool GroupBoxFontBold { get { return _GroupBoxFontBold; } set { _GroupBoxFontBold = value; } }

        private static bool _GroupBoxFontItalic = false;
        public static bool GroupBoxFontItalic { get { return _GroupBoxFontItalic; } set { _GroupBoxFontItalic = value; } }

        private static string _GroupBoxFlatType = "Flat";
        public static string GroupBoxFlatType { get { return _GroupBoxFlatType; } set { _GroupBoxFlatType = value; } }



        /// <summary>
        /// Only back and fore colors are kept for forms. Like every other value here, one
        /// assignment is seen by every reader in the process.
        /// </summary>
        private static Color _FormBackColor = Color.White;
        public static Color FormBackColor { get { return _FormBackColor; } set { _FormBackColor = value; } }

        private static Color _FormForeColor = Color.White;
        public static Color FormForeColor { get { return _FormForeColor; } set { _FormForeColor = value; } }

    }
}
