// Stand-in for DevExpress.XtraEditors.DXErrorProvider (DevExpress WinForms) over
// System.Windows.Forms.ErrorProvider: error texts set on editors, shown by the error icon.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical, User1, User2, User3, User4, User5, User6, User7, User8, User9 }

    public class DXErrorProvider : Component
    {
        private readonly ErrorProvider provider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        private readonly Dictionary<Control, string> errors = new Dictionary<Control, string>();

        public DXErrorProvider() { }
        public DXErrorProvider(IContainer container) { container?.Add(this); }

        public ContainerControl ContainerControl { get => provider.ContainerControl; set => provider.ContainerControl = value; }

        public bool HasErrors => errors.Values.Any(e => !string.IsNullOrEmpty(e));

        public void SetError(Control control, string errorText) => SetError(control, errorText, ErrorType.Default);

        public void SetError(Control control, string errorText, ErrorType errorType)
        {
            if (control == null) return;
            if (string.IsNullOrEmpty(errorText) || errorType == ErrorType.None) errors.Remove(control);
            else errors[control] = errorText;
            // Every type other than None shows the same ErrorProvider icon here, whereas
            // DevExpress picks the icon by type, such as a warning sign for Warning.
            provider.SetError(control, errorType == ErrorType.None ? "" : errorText ?? "");
        }

        public void ClearErrors()
        {
            foreach (var control in errors.Keys.ToList()) provider.SetError(control, "");
            errors.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) provider.Dispose();
            base.Dispose(disposing);
        }
    }
}
