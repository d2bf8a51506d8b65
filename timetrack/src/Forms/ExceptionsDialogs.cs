/*
 * Builds the dialogs and printout of the exceptions screen. The confirmation and password dialogs
 * place fixed controls at pixel positions and report the choice through DialogResult; the password
 * prompt turns that into a string. ExceptionsReport binds one label per column of the given
 * DataTable in a single detail band, and ReportPreview shows that report's HTML export as plain
 * text in a read-only box.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;

namespace time.track
{
    /// <summary>A question with an OK and a Cancel button of the given texts (the exceptions screen asks whether to print all).</summary>
    public class PrintConfirmationDialog : XtraForm
    {
        public PrintConfirmationDialog(string text, string title, string okText, string cancelText, string caption = "")
        {
            Text = title;
            Width = 360;
            Height = 160;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            // Positions assume the fixed 360 by 160 size: the buttons at x 150 and 250 sit inside
            // its width.
            var label = new LabelControl { Text = text, Location = new Point(12, 12), AutoSize = true, Name = "labelText" };
            var ok = new SimpleButton { Text = okText, DialogResult = DialogResult.OK, Location = new Point(150, 80), Name = "simpleButtonOk" };
            var cancel = new SimpleButton { Text = cancelText, DialogResult = DialogResult.Cancel, Location = new Point(250, 80), Name = "simpleButtonCancel" };
            Controls.AddRange(new Control[] { label, ok, cancel });
            // Enter picks the okText button and Esc the cancel one.
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }

    /// <summary>Asks the employee for the password (the exceptions screen's treatment); empty when cancelled.</summary>
    public class PasswordKeyboardFunction
    {
        public string getPassword()
        {
            // The using block disposes the form after ShowDialog returns; password.Text is read in
            // the return expression before that disposal.
            using (var form = new XtraForm { Text = ResourceLoader.GetString("Password"), Width = 300, Height = 140, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent })
            {
                var password = new TextEdit { Location = new Point(12, 12), Width = 260, Name = "textEditPassword" };
                password.PasswordChar = '*';
                var ok = new SimpleButton { Text = ResourceLoader.keyboard_OK, DialogResult = DialogResult.OK, Location = new Point(100, 50), Name = "simpleButtonOk" };
                var cancel = new SimpleButton { Text = ResourceLoader.buttonCancel, DialogResult = DialogResult.Cancel, Location = new Point(190, 50), Name = "simpleButtonCancel" };
                form.Controls.AddRange(new Control[] { password, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                // Cancel or closing the window gives an empty string, the same value as OK with
                // nothing typed.
                return form.ShowDialog() == DialogResult.OK ? password.Text : string.Empty;
            }
        }
    }

    /// <summary>The printout of the exceptions: one detail line per row (number, employee, department, date, exception, comments).</summary>
    public class ExceptionsReport : XtraReport
    {
        public ExceptionsReport(FormMain main, DataTable exceptions)
        {
            DataSource = exceptions;
            var detail = new DetailBand();
            // These must match DataTable column names; the label for FuncName, for example, gets
            // the expression [FuncName] and shows that column of each row.
            string[] fields = { "FuncNumber", "FuncName", "Department", "Date", "ExceptionType", "Comments" };
            for (int i = 0; i < fields.Length; i++)
            {
                var label = new XRLabel { Name = "xrLabel" + fields[i] };
                // Evaluated on BeforePrint for each detail row, setting the label's Text.
                label.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", "[" + fields[i] + "]"));
                detail.Controls.Add(label);
            }
            // Only a detail band, so the printout has no header or footer rows.
            Bands.Add(detail);
        }
    }

    /// <summary>Shows a report as its rendered text (the exceptions screen's preview).</summary>
    public partial class ReportPreview : XtraForm
    {
        public ReportPreview(XtraReport report)
        {
            Report = report;
            Text = ResourceLoader.GetString("ShowExceptions");
            Width = 800;
            Height = 600;
            // ExportToHtmlString returns markup, which the TextBox shows as raw HTML text, not as
            // a rendered page.
            var page = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Name = "textBoxPage", Text = report.ExportToHtmlString() };
            Controls.Add(page);
        }

        public XtraReport Report { get; }
    }
}
