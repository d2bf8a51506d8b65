/*
 * Setup page that collects SQL Server connection details, checks them and writes the resulting
 * configuration to AppDatabase.txt under the site root before sending the user to the login page.
 * On the first load InitData fills the database type list (SQL Server or Cloud), the SQL Server
 * instances found on the network and default login and database values, and the language is reset
 * to Portuguese. cmdLogin_Click builds a server-level and a database-level connection string from
 * the same inputs and tests the server. It then either runs the migrations (SQL) or only tests the
 * database (Cloud) before saving.
 */
using System;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Web;
using System.IO;
using System.Globalization;
using System.Threading;
using track.application.Logic;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using track.infrastructure.migration;

namespace track.time.track_portal.Common
{
    public partial class FormDatabase : BasePageExtended
    {

        /// <summary>
        /// Reset to false on each first load and kept in session across postbacks.
        /// </summary>
        public bool confirmCreateDatabase
        {
            get { return GetSessionValue<bool>("confirmCreateDatabase"); }
            set { SetSessionValue("confirmCreateDatabase", value); }
        }

        /// <summary>
        /// Reset to an empty string on each first load and kept in session across postbacks.
        /// </summary>
        public string lastDatabaseName
        {
            get { return GetSessionValue<string>("lastDatabaseName"); }
            set { SetSessionValue("lastDatabaseName", value); }
        }

        #region LOAD_DATA

        private void Page_Load(object sender, EventArgs e)
        {

            try
            {
                if (!IsCallback && !IsPostBack)
                {
                    // Points the working directory at the site's bin folder before the data load;
                    // Environment.CurrentDirectory is process-wide, so this affects every request
                    // the application handles.
                    System.Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory + "\\bin";
                    InitData();
                    confirmCreateDatabase = false;
                    lastDatabaseName = "";
                    // Each fresh visit starts in Portuguese, whatever language was chosen earlier.
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-PT");
                    languageSession = "PT";
                }

                // Runs on every request; the language handlers call it again after changing
                // culture because they fire after Page_Load.
                loadLanguageResources();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }

        }


        #endregion

        #region LOAD_LANGUAGE_RESOURCES

        private void loadLanguageResources()
        {
            // The null-conditional leaves the title empty when the shared logic has not been
            // loaded.
            LabelCopyright.Text = DateTime.Now.Year.ToString() + " Copyright © " + TimeTrackLogic?.TitleApplication;

            ButtonOk.Text = Resx.Enter;
            ASPxComboBoxDatabase.NullText = Resx.Type;
            ASPxComboBoxServers.NullText = Resx.Servers;
            ASPxTextBoxServer.NullText = Resx.Server;
            ASPxTextBoxLogin.NullText = Resx.Login;
            ASPxTextBoxPassword.NullText = Resx.Password;
            ASPxTextBoxDatabase.NullText = Resx.Database;
        }

        #endregion

        #region INIT_DATA

        /// <summary>
        /// Fills the form once per visit: the two database types, the discovered servers, the login
        /// and a proposed database name.
        /// </summary>
        private void InitData()
        {
            //Carregar tipos de bases de dados
            DataTable databases = new DataTable();
            databases.Columns.Add("id", typeof(string));
            databases.Columns.Add("name", typeof(string));

            //Adicionar tipos de bases de dados para a tabela
            databases.Rows.Add("SQL", "SQL Server");
            databases.Rows.Add("Cloud", "Cloud");

            ASPxComboBoxDatabase.Items.Clear();
            ASPxComboBoxDatabase.DataSource = databases;
            ASPxComboBoxDatabase.ValueField = "id";
            ASPxComboBoxDatabase.TextField = "name";
            ASPxComboBoxDatabase.DataBind();
            // SQL Server is preselected, so cmdLogin_Click takes the SQL branch unless Cloud is
            // picked.
            ASPxComboBoxDatabase.SelectedIndex = 0;

            //Carregar servidores da base de dados
            DataTable dtSql = new DataTable();
            dtSql.Columns.Add("name", typeof(string));
            dtSql.Columns.Add("version", typeof(string));

            // Lists SQL Server instances found on the local network; a named instance becomes
            // server\instance and a default one just the server name, e.g. ServerName SRV1 with
            // InstanceName SQLEXPRESS gives SRV1\SQLEXPRESS.
            foreach (DataRow p in SqlDataSourceEnumerator.Instance.GetDataSources().Rows)
            {
                dtSql.Rows.Add((p["InstanceName"].ToString() == "") ? p["ServerName"].ToString() : p["ServerName"].ToString() + "\\" + p["InstanceName"].ToString(), p["Version"].ToString());
            }


            // Sorting the DefaultView and copying it back with ToTable gives a name-ordered table
            // for binding.
            DataView view = dtSql.DefaultView;
            view.Sort = "name";
            dtSql = view.ToTable();


            ASPxComboBoxServers.Items.Clear();
            ASPxComboBoxServers.DataSource = dtSql;
            ASPxComboBoxServers.ValueField = "name";
            ASPxComboBoxServers.TextField = "name";
            ASPxComboBoxServers.DataBind();

            //Carregar os dados no Login
            ASPxTextBoxLogin.Text = "sa";

            //Database Dordebex vs TimeTrack
            string rootPath = Server.MapPath("~");
            // Adds a trailing backslash so the marker file name joins onto the root path
            // correctly.
            if (!rootPath.EndsWith("\\"))
            {
                rootPath += "\\";
            }
            // Whether a marker file exists in the site root decides which default database name is
            // proposed; the user can still edit it.
            if (System.IO.File.Exists(rootPath + "DordeBex.txt"))
            {
                ASPxTextBoxDatabase.Text = "DordebexTimeDB_v6";
            }
            else
            {
                ASPxTextBoxDatabase.Text = "timetrackDB_v6";
            }
        }

        #endregion

        #region CHANGE_LANGUAGE

        protected void LinkButtonPT_Click(object sender, EventArgs e)
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-PT");
                languageSession = "PT";
                loadLanguageResources();
            }
            catch
            {
            }
        }

        protected void LinkButtonEN_Click(object sender, EventArgs e)
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                languageSession = "EN";
                loadLanguageResources();
            }
            catch
            {
            }
        }

        protected void LinkButtonFR_Click(object sender, EventArgs e)
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
                languageSession = "FR";
                loadLanguageResources();
            }
            catch
            {
            }
        }

        protected void LinkButtonES_Click(object sender, EventArgs e)
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("es-ES");
                languageSession = "ES";
                loadLanguageResources();
            }
            catch
            {
            }
        }

        #endregion

        #region LOGIN

        /// <summary>
        /// All four text fields are required; the server combo only copies into ASPxTextBoxServer,
        /// so that text box is what gets checked and used.
        /// </summary>
        protected void cmdLogin_Click(object sender, EventArgs e)
        {
            try
            {

                if (ASPxTextBoxServer.Text == "")
                {
                    ShowAlertBox("Tem de preencher o campo servidor!", "warning", "");
                    return;
                }

                if (ASPxTextBoxLogin.Text == "")
                {
                    ShowAlertBox("Tem de preencher o campo login!", "warning", "");
                    return;
                }

                if (ASPxTextBoxPassword.Text == "")
                {
                    ShowAlertBox("Tem de preencher o campo password!", "warning", "");
                    return;
                }

                if (ASPxTextBoxDatabase.Text == "")
                {
                    ShowAlertBox("Tem de preencher o campo base de dados!", "warning", "");
                    return;
                }

                // Two strings are built from the same inputs: one without InitialCatalog to test
                // the server itself, one with it for the target database; the builder handles
                // quoting of special characters in the password.
                SqlConnectionStringBuilder serverBuilder = new SqlConnectionStringBuilder();
                serverBuilder.DataSource = ASPxTextBoxServer.Text;
                serverBuilder.UserID = ASPxTextBoxLogin.Text;
                serverBuilder.Password = ASPxTextBoxPassword.Text;
                string serverConnectionString = serverBuilder.ConnectionString;

                SqlConnectionStringBuilder databaseBuilder = new SqlConnectionStringBuilder();
                databaseBuilder.DataSource = ASPxTextBoxServer.Text;
                databaseBuilder.InitialCatalog = ASPxTextBoxDatabase.Text;
                databaseBuilder.UserID = ASPxTextBoxLogin.Text;
                databaseBuilder.Password = ASPxTextBoxPassword.Text;
                string databaseConnectionString = databaseBuilder.ConnectionString;

                // Step 1: Test SQL Server connection
                try
                {
                    // Step 1 stops early: a wrong server, login or password ends here with the
                    // exception text shown.
                    MigrationRunner.TestSqlConnection(serverConnectionString);
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("SQL connection test failed", ex);
                    ShowAlertBox("Não foi possível obter ligação ao servidor! Verique os dados introduzidos!\n\n" + ex.Message, "error", "");
                    return;
                }

                // Step 2: Run database migrations (SQL mode) or test the cloud database
                bool useCloudMode = false;
                string rootPath = Server.MapPath("~");
                // Keeps the last two characters of languageSession when it is longer, e.g. "pt-PT"
                // gives "PT"; a value of two or fewer characters is used as it is, and null falls
                // back to "PT".
                string migrationLang = languageSession?.Length > 2
                    ? languageSession.Substring(languageSession.Length - 2)
                    : languageSession ?? "PT";

                try
                {
                    // Value is read with ToString, so a selection is needed; InitData preselects
                    // the first item.
                    if (ASPxComboBoxDatabase.Value.ToString() == "SQL")
                    {
                        AppLog.Log.Debug("Running MigrationRunner.Execute for SQL mode");
                        try
                        {
                            // In SQL mode the migrations run against the target database with the
                            // chosen language.
                            var migrationRunner = new MigrationRunner(databaseConnectionString, migrationLang);
                            migrationRunner.Execute();
                            AppLog.Log.Debug("MigrationRunner.Execute completed successfully");
                        }
                        catch (Exception ex)
                        {
                            AppLog.Log.Error("Database migration failed", ex);
                            ShowAlertBox("Erro ao configurar a base de dados!\n\n" + ex.Message, "error", "");
                            return;
                        }
                    }
                    else if (ASPxComboBoxDatabase.Value.ToString() == "Cloud")
                    {
                        // Cloud mode runs no migrations; it only checks that the named database
                        // can be opened.
                        useCloudMode = true;
                        try
                        {
                            MigrationRunner.TestSqlConnection(databaseConnectionString);
                        }
                        catch (Exception ex)
                        {
                            AppLog.Log.Error("Cloud database connection failed", ex);
                            ShowAlertBox("Não foi possível comunicar com a base de dados da cloud, verifique os dados introduzidos!\n\n" + ex.Message, "error", "");
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors outside the inner try blocks are only logged, and the flow goes on to
                    // write the file.
                    AppLog.Log.Error("", ex);
                }

                // Step 3: Save the AppDatabase.txt file
                string encodedText = Globals.Encode(false.ToString() + "|" + databaseConnectionString + "|" + useCloudMode.ToString() + "|" + rootPath + "|" + migrationLang, rootPath);

                // The saved record is false, the database connection string (password included),
                // the cloud flag, the root path and the language, joined by "|" and passed through
                // Globals.Encode with the root path.
                File.WriteAllText(rootPath + "\\AppDatabase.txt", encodedText);

                // Passing false lets the request finish without a thread abort, so the catch below
                // does not receive one.
                Page.Response.Redirect("FormLogin.aspx", false);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("cmdLogin_Click: ", ex);
            }
        }


        #endregion

        #region TEXTBOX_PASSWORD

        /// <summary>
        /// Swaps the CSS class so an empty field keeps its placeholder style; the login and server
        /// handlers below do the same.
        /// </summary>
        protected void TextBoxPassword_TextChanged(object sender, EventArgs e)
        {
            if (ASPxTextBoxPassword.Text == "")
            {
                ASPxTextBoxPassword.CssClass = "defTitle login_password_text";
            }
            else
            {
                ASPxTextBoxPassword.CssClass = "defTitle login_password_text_default";
            }
        }

        #endregion

        protected void TextBoxLogin_TextChanged(object sender, EventArgs e)
        {
            if (ASPxTextBoxLogin.Text == "")
            {
                ASPxTextBoxLogin.CssClass = "defTitle login_utilizador_text";
            }
            else
            {
                ASPxTextBoxLogin.CssClass = "defTitle login_utilizador_text_default";
            }
        }

        protected void ASPxTextBoxServer_TextChanged(object sender, EventArgs e)
        {
            if (ASPxTextBoxServer.Text == "")
            {
                ASPxTextBoxServer.CssClass = "defTitle login_utilizador_text";
            }
            else
            {
                ASPxTextBoxServer.CssClass = "defTitle login_utilizador_text_default";
            }
        }

        /// <summary>
        /// Copies the picked instance into the server text box, which is the value cmdLogin_Click
        /// reads.
        /// </summary>
        protected void ASPxComboBoxServers_ValueChanged(object sender, EventArgs e)
        {
            ASPxTextBoxServer.Text = ASPxComboBoxServers.Value.ToString();
        }
    }


}
