/*
 * Small WinForms dialogs and helpers the screens share: a message box, an OK/Cancel question, an
 * error reporter, a timed tooltip notice, drag payloads, the department editor and an undo log.
 * The forms build their controls in field initializers, lay them out in constructors by docking or
 * a table, and take captions from Resources.ResourceManager by key. DepartmentEdit needs
 * InitializeLanguageResource and FillContents called by its user before it is shown.
 * DataPersistence.Undo is one static list shared by the whole process.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using track.domain.Entities;
using track.infrastructure.logging;

namespace time.track
{
    /// <summary>A message dialog of the screens: the text in Text, an OK button.</summary>
    public partial class Messages : XtraForm
    {
        private readonly LabelControl labelText = new LabelControl { Dock = DockStyle.Fill, Name = "labelText" };
        /// <summary>
        /// Public and hidden at start, so the caller can show the error heading above the message.
        /// </summary>
        public readonly LabelControl errorMsg = new LabelControl { Dock = DockStyle.Top, Name = "errorMsg", Visible = false };
        public readonly SimpleButton simpleButtonOk = new SimpleButton { Dock = DockStyle.Bottom, Name = "simpleButtonOk", DialogResult = DialogResult.OK };

        public Messages()
        {
            errorMsg.Text = Resources.ResourceManager.GetString("Error");
            simpleButtonOk.Text = "OK";
            // Fill is added before the Top and Bottom controls because WinForms docks the
            // last-added control first, so the label gets only the space those two leave.
            Controls.Add(labelText);
            Controls.Add(errorMsg);
            Controls.Add(simpleButtonOk);
            // Enter closes the dialog through OK with DialogResult.OK.
            AcceptButton = simpleButtonOk;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(360, 160);
        }

        public FormMain FormMainLink { get; set; }

        /// <summary>The message shown.</summary>
        public override string Text
        {
            get => labelText.Text;
            set => labelText.Text = value;
        }
    }

    /// <summary>A question with OK and Cancel: title, caption and text.</summary>
    public class MessageForm : XtraForm
    {
        public readonly SimpleButton simpleButtonOk = new SimpleButton { Name = "simpleButtonOk", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
        public readonly SimpleButton simpleButtonCancel = new SimpleButton { Name = "simpleButtonCancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };

        public MessageForm(string title, string caption, string text)
        {
            Text = title;
            simpleButtonCancel.Text = Resources.ResourceManager.GetString("Cancel");
            // Both buttons dock Right inside this panel; Cancel, added last, takes the right edge
            // and OK sits to its left.
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(simpleButtonOk);
            buttons.Controls.Add(simpleButtonCancel);
            // The fill label is added before the caption and the button panel, for the same
            // docking-order reason as in Messages.
            Controls.Add(new LabelControl { Dock = DockStyle.Fill, Text = text, Name = "labelText" });
            Controls.Add(new LabelControl { Dock = DockStyle.Top, Text = caption, Name = "labelCaption" });
            Controls.Add(buttons);
            AcceptButton = simpleButtonOk;
            // Esc returns DialogResult.Cancel.
            CancelButton = simpleButtonCancel;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(400, 180);
        }
    }

    /// <summary>Shows an error of a screen to the user and writes it to the log.</summary>
    public class ExceptionHelper
    {
        private readonly FormMain _main;

        public ExceptionHelper(FormMain main)
        {
            _main = main;
        }

        public void Show(Exception ex)
        {
            // Logged before the modal box opens, so the entry exists while the box waits for the
            // user.
            AppLog.Log.Error("", ex);
            XtraMessageBox.Show(ex.Message, Resources.ResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>A short notification next to a control, closing by itself.</summary>
    public static class FMToastNotifier
    {
        public static void ShowNotification(Control owner, string type, string title, string text, Image image)
        {
            AppLog.Log.Info(title + ": " + text);
            // The tooltip appears next to owner and hides after 3000 ms; the notice is also
            // written to the log at Info level.
            new ToolTip { ToolTipTitle = title }.Show(text, owner, 3000);
        }
    }

    /// <summary>What a department drag carries: the tree and the node under the mouse.</summary>
    public class DragDepartment
    {
        /// <summary>
        /// Holds the tree and node read-only for the drop target.
        /// </summary>
        public DragDepartment(TreeList treeList, TreeListNode node)
        {
            TreeList = treeList;
            Node = node;
        }

        public TreeList TreeList { get; }
        public TreeListNode Node { get; }
    }

    /// <summary>What a cost-centre drag carries.</summary>
    [Serializable]
    public class DragCC
    {
        public Guid id;
        public string code;
        public string name;
        /// <summary>0 a department entry, 1 a centre.</summary>
        public int isCostCenter;
    }

    /// <summary>Which tree nodes a selection returns.</summary>
    public enum NodeFilterType
    {
        EmployeesOnly,
        OnlyParent,
        All
    }

    /// <summary>
    /// The department dialog: name, description, code and the father department.
    /// </summary>
    public class DepartmentEdit : XtraForm
    {
        public TextEdit textEditName = new TextEdit { Name = "textEditName" };
        public TextEdit textEditDescription = new TextEdit { Name = "textEditDescription" };
        public TextEdit textEditCode = new TextEdit { Name = "textEditCode" };
        public LookUpEdit lookUpEditFather = new LookUpEdit { Name = "lookUpEditFather" };
        private readonly SimpleButton simpleButtonOk = new SimpleButton { Name = "simpleButtonOk", DialogResult = DialogResult.OK };
        private readonly SimpleButton simpleButtonCancel = new SimpleButton { Name = "simpleButtonCancel", DialogResult = DialogResult.Cancel };
        /// <summary>
        /// One label per editor, matched by index in the constructor loop; the two arrays must keep
        /// the same length.
        /// </summary>
        private readonly Label[] labels = { new Label(), new Label(), new Label(), new Label() };

        public DepartmentEdit()
        {
            lookUpEditFather.Properties.DisplayMember = "Name";
            lookUpEditFather.Properties.ValueMember = "Id";
            // Four editor rows plus row 4 for the buttons.
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 5 };
            Control[] editors = { textEditName, textEditDescription, textEditCode, lookUpEditFather };
            for (int i = 0; i < editors.Length; i++)
            {
                table.Controls.Add(labels[i], 0, i);
                table.Controls.Add(editors[i], 1, i);
            }
            table.Controls.Add(simpleButtonOk, 0, 4);
            table.Controls.Add(simpleButtonCancel, 1, 4);
            Controls.Add(table);
            AcceptButton = simpleButtonOk;
            CancelButton = simpleButtonCancel;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(420, 220);
        }

        /// <summary>
        /// Any EditValue that is not a Guid, such as null when nothing is chosen, yields
        /// Guid.Empty.
        /// </summary>
        public Guid SelectedFatherId => lookUpEditFather.EditValue is Guid id ? id : Guid.Empty;

        /// <summary>
        /// The constructor leaves every label and button caption empty; this fills them and must be
        /// called before the form is shown.
        /// </summary>
        public void InitializeLanguageResource()
        {
            Text = Resources.ResourceManager.GetString("Department");
            labels[0].Text = Resources.ResourceManager.GetString("Name");
            labels[1].Text = Resources.ResourceManager.GetString("Description");
            labels[2].Text = Resources.ResourceManager.GetString("Code");
            labels[3].Text = Resources.ResourceManager.GetString("Father");
            simpleButtonOk.Text = Resources.ResourceManager.GetString("Save");
            simpleButtonCancel.Text = Resources.ResourceManager.GetString("Cancel");
        }

        public void FillContents(DepartmentDto department)
        {
            // The data source is set before EditValue so the lookup can find IdFather among the
            // rows and show that department's Name.
            lookUpEditFather.Properties.DataSource = new DepartmentCatalog(Parametro.appLogic.Logic).GetAll();
            textEditName.Text = department.Name;
            textEditDescription.Text = department.Description;
            textEditCode.Text = department.Code;
            lookUpEditFather.EditValue = department.IdFather;
        }
    }

    /// <summary>The undo records of the task-management screens: kept in memory, newest last.</summary>
    public static class DataPersistence
    {
        /// <summary>
        /// Each entry is (object name, operation, JSON); AddUndo appends, so the last item is the
        /// newest.
        /// </summary>
        public static System.Collections.Generic.List<Tuple<string, string, string>> Undo { get; } = new System.Collections.Generic.List<Tuple<string, string, string>>();

        public static void AddUndo(string objectName, string operation, string json)
        {
            Undo.Add(Tuple.Create(objectName, operation, json));
        }
    }
}

namespace time.track.Construction
{
    /// <summary>The images of the cost-centre screen (blank placeholders: the images are not in the first commit).</summary>
    internal static class Resources
    {
        /// <summary>
        /// Expression-bodied, so every read returns a new 16x16 bitmap rather than one shared
        /// image.
        /// </summary>
        internal static Bitmap recycle => new Bitmap(16, 16);
        internal static Bitmap alert => new Bitmap(16, 16);
    }
}
