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
        public DXErrorProvider(ContainerControl parentControl) { ContainerControl = parentControl; }

        public ContainerControl ContainerControl { get => provider.ContainerControl; set => provider.ContainerControl = value; }
        public object DataSource { get => provider.DataSource; set => provider.DataSource = value; }

        public bool HasErrors => errors.Values.Any(e => !string.IsNullOrEmpty(e));

        public void SetError(Control control, string errorText) => SetError(control, errorText, ErrorType.Default);

        public void SetError(Control control, string errorText, ErrorType errorType)
        {
            if (control == null) return;
            if (string.IsNullOrEmpty(errorText) || errorType == ErrorType.None) errors.Remove(control);
            else errors[control] = errorText;
            provider.SetError(control, errorType == ErrorType.None ? "" : errorText ?? "");
        }

        public string GetError(Control control) => control != null && errors.TryGetValue(control, out var e) ? e : "";
        public ErrorType GetErrorType(Control control) => string.IsNullOrEmpty(GetError(control)) ? ErrorType.None : ErrorType.Default;

        public void ClearErrors()
        {
            foreach (var control in errors.Keys.ToList()) provider.SetError(control, "");
            errors.Clear();
        }

        public Control[] GetControlsWithError() => errors.Keys.ToArray();

        protected override void Dispose(bool disposing)
        {
            if (disposing) provider.Dispose();
            base.Dispose(disposing);
        }
    }
}
