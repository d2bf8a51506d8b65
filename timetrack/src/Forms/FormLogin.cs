using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using track.domain.Entities;
using track.infrastructure.logging;

namespace time.track
{
    /// <summary>
    /// The login: user name and password checked against the users of the database (002's
    /// UserService). OK closes with DialogResult.OK and the logged user in Credentials.Current; a
    /// wrong user or password is refused with a message and the dialog stays open.
    /// </summary>
    public class FormLogin : XtraForm
    {
        public TextEdit textEditLogin = new TextEdit { Name = "textEditLogin" };
        public TextEdit textEditPassword = new TextEdit { Name = "textEditPassword", UseSystemPasswordChar = true };
        public SimpleButton simpleButtonOk = new SimpleButton { Name = "simpleButtonOk" };
        public SimpleButton simpleButtonCancel = new SimpleButton { Name = "simpleButtonCancel", DialogResult = DialogResult.Cancel };
        public LabelControl labelError = new LabelControl { Name = "labelError", ForeColor = Color.Red, AutoSize = true };

        public FormLogin()
        {
            Text = Resources.ResourceManager.GetString("Login");
            simpleButtonOk.Text = "OK";
            simpleButtonCancel.Text = Resources.ResourceManager.GetString("Cancel");
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 4 };
            table.Controls.Add(new Label { Text = Resources.ResourceManager.GetString("User"), AutoSize = true }, 0, 0);
            table.Controls.Add(textEditLogin, 1, 0);
            table.Controls.Add(new Label { Text = Resources.ResourceManager.GetString("Password"), AutoSize = true }, 0, 1);
            table.Controls.Add(textEditPassword, 1, 1);
            table.Controls.Add(labelError, 1, 2);
            table.Controls.Add(simpleButtonOk, 0, 3);
            table.Controls.Add(simpleButtonCancel, 1, 3);
            Controls.Add(table);
            simpleButtonOk.Click += simpleButtonOk_Click;
            AcceptButton = simpleButtonOk;
            CancelButton = simpleButtonCancel;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(360, 180);
            if (!string.IsNullOrEmpty(Parametro.appParameters?.Login))
            {
                textEditLogin.Text = Parametro.appParameters.Login;
            }
        }

        private void simpleButtonOk_Click(object sender, EventArgs e)
        {
            UserDto user = Parametro.appLogic.Logic.UserService.GetByCredentials(textEditLogin.Text.Trim(), textEditPassword.Text);
            if (user == null)
            {
                AppLog.Log.Info("Login refused: " + textEditLogin.Text);
                labelError.Text = Resources.ResourceManager.GetString("WrongUserOrPassword");
                textEditPassword.Text = "";
                return;
            }

            AppLog.Log.Info("Login: " + user.Username);
            Credentials.Current = new Credentials { userId = user.IdUsers.ToString(), userName = user.Username };
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// The login page shown when the settings ask for Active Directory (ShowActiveDirectoryLoginPage).
    /// A domain login needs a Windows domain; here it answers No, so Main shows the standard login.
    /// </summary>
    public class FormLoginActiveDirectory : XtraForm
    {
        public new DialogResult ShowDialog()
        {
            AppLog.Log.Info("Active Directory login: no Windows domain here, standard login");
            return DialogResult.No;
        }
    }
}
