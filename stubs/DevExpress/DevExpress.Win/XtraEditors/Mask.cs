// Stand-in for DevExpress.XtraEditors.Mask (DevExpress WinForms): the input mask settings of a text
// editor, kept as set; the WinForms editors do not mask their input.
namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom, TimeSpan }

    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; } = "";
        public bool UseMaskAsDisplayFormat { get; set; }
    }
}
