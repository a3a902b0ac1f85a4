/*
 * Defines two string constants that name the Windows Forms control types GroupBox and TabControl.
 */
namespace LANRAVO.CommonUtilities
{
    using System.Resources;
    using System.Windows.Forms;

    public static class ControlTypeName
    {
        public const string GroupBox = "GroupBox";
        public const string TabControl = "TabControl";
    }
}
