// Stand-in for DevExpress.XtraEditors.Mask (DevExpress WinForms): the input mask settings of a text
// editor. The mask is kept as set; a numeric mask on a SpinEdit sets its decimal places.
namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom, TimeSpan }

    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; } = "";
        public bool UseMaskAsDisplayFormat { get; set; }
        public bool ShowPlaceHolders { get; set; } = true;
        public char PlaceHolder { get; set; } = '_';
        public bool SaveLiteral { get; set; } = true;
        public bool IgnoreMaskBlank { get; set; } = true;
        public bool BeepOnError { get; set; }
    }
}
