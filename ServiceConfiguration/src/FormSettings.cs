/*
 * Collects service settings from the form's editors, checks that the database server can be
 * reached, and then prepares the target database before saving anything. The OK handler runs three
 * stages in order. First it tests the server with a connection string that has no catalog. Then it
 * either runs migrations (the SQL choice) or tests the full database connection (the Cloud
 * choice). Finally it copies every editor value into the form's properties and calls
 * SaveAppParameters. A failure in either of the first two stages is logged, shown in a message box
 * and returned from, so nothing is saved unless the connection stages succeed.
 */
using track.application.Helpers;
using track.infrastructure.logging;
using track.infrastructure.migration;
using track.resources;
using System;
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace ServiceConfiguration
{
    public partial class FormSettings : DevExpress.XtraEditors.XtraForm
    {
        #region Events

        /// <summary>
        /// Runs the test, database and save stages one after another, and each failing stage
        /// returns early. The database stage only sets UseCloud and prepares the database; the
        /// settings themselves are written only in the last stage.
        /// </summary>
        private void simpleButtonOk_Click(object sender, System.EventArgs e)
        {
            // This string leaves out Initial Catalog, so the first test checks only the server
            // address and login, not the database named in textEditDatabase.
            string serverSMO = $@"Data Source={textEditServer.Text};User ID={textEditLogin.Text};Password={textEditPassword.Text}";
            // This string adds the catalog. It is used for the migration or the cloud test and is
            // later stored as SqlConnectionString.
            string connectionString = $@"Data Source={textEditServer.Text};Initial Catalog={textEditDatabase.Text};User ID={textEditLogin.Text};Password={textEditPassword.Text}";

            // Test server connection
            try
            {
                // Any exception from the test counts as a failed connection, and the handler stops
                // before touching the database.
                MigrationRunner.TestSqlConnection(serverSMO);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error($"SQL connection test failed: {ex.Message}", ex);
                XtraMessageBox.Show($"Não foi possível obter ligação ao servidor! Verique os dados introduzidos!\n\n{ex.Message}", Resources.Localization.Resx.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Configure database
            try
            {
                // Only the values "SQL" and "Cloud" are acted on. Any other value skips both
                // branches and goes straight on to saving. A null EditValue makes ToString throw,
                // and the outer catch below handles it.
                if (this.lookUpEditTypeDatabase.EditValue.ToString() == "SQL")
                {
                    // UseCloud is set before the migration runs, so it stays false even if the
                    // migration fails and the handler returns.
                    UseCloud = false;

                    // Falls back to "PT" when the language editor has no value.
                    var currentLanguage = this.lookUpEditLanguage.EditValue?.ToString() ?? "PT";
                    // Keeps only the last two characters, for example "pt-PT" becomes "PT", while
                    // "EN" or a one-character value is used unchanged.
                    var language = currentLanguage.Length > 2 ? currentLanguage.Substring(currentLanguage.Length - 2) : currentLanguage;
                    try
                    {
                        // The migration receives the full connection string with the catalog and
                        // the two-letter language code. Any exception it throws is reported here
                        // as a database setup error.
                        var runner = new MigrationRunner(connectionString, language);
                        runner.Execute();
                    }
                    catch (Exception ex)
                    {
                        AppLog.Log.Error($"Database migration failed: {ex.Message}", ex);
                        XtraMessageBox.Show($"Erro ao configurar a base de dados!\n\n{ex.Message}", Resources.Localization.Resx.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                // This is a separate check rather than an else, but the two compared values
                // differ, so at most one branch runs.
                if (this.lookUpEditTypeDatabase.EditValue.ToString() == "Cloud")
                {
                    UseCloud = true;
                    try
                    {
                        // The Cloud path runs no migration; it only checks that the full
                        // connection string, catalog included, can be opened.
                        MigrationRunner.TestSqlConnection(connectionString);
                    }
                    catch (Exception ex)
                    {
                        AppLog.Log.Error($"Cloud database connection failed: {ex.Message}", ex);
                        // This message uses the Question caption and icon rather than the Error
                        // ones used elsewhere.
                        XtraMessageBox.Show($"Não foi possível comunicar com a base de dados da cloud, verifique os dados introduzidos\n\n{ex.Message}", Resources.Localization.Resx.Question, MessageBoxButtons.OK, MessageBoxIcon.Question);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the inner try blocks, such as the null EditValue case
                // above, and stops before saving.
                AppLog.Log.Error($"Error saving settings: {ex.Message}", ex);
                XtraMessageBox.Show($"Erro ao guardar dados!\n\n{ex.Message}", Resources.Localization.Resx.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Save configuration
            try
            {
                // Properties are assigned one by one. If any assignment throws, the ones after it
                // are skipped and SaveAppParameters is not called, but the ones already made keep
                // their new values on the form.
                this.SqlConnectionString = connectionString;
                // Stores the full editor value, not the two-letter code passed to the migration,
                // and throws if the editor is empty.
                this.Language = this.lookUpEditLanguage.EditValue.ToString();
                this.TimetrackPortalURL = this.textEditPortalUrl.Text;
                this.Pictures = this.textEditPictures.Text;
                this.PathSaveBackupFiles = this.textEditPathSaveBackupFiles.Text;
                this.SaveReportsFiles = this.textEditSaveReportsFiles.Text;
                this.CustomSMTPRelay = this.checkEditCustomSMTPRelay.Checked;
                this.SendAttachEmails = this.checkEditSendAttachEmails.Checked;
                this.SendEmailsInHtml = this.checkEditSendEmailsInHtml.Checked;
                this.ForceAbort = this.checkEditForceAbort.Checked;
                // Convert.ToInt32 rounds a decimal to the nearest integer, with halves going to
                // the even number (2.5 gives 2, 3.5 gives 4). A value outside the Int32 range
                // throws OverflowException, which the catch below handles.
                this.TimeToKillThread = Convert.ToInt32(this.spinEditTimeToKillThread.Value);
                this.CheckPing = this.checkEditCheckPing.Checked;
                this.OnlyTimeDevices = this.checkEditOnlyTimeDevices.Checked;
                this.NeedToProcessPlayAlarm = this.checkEditNeedToProcessPlayAlarm.Checked;
                this.NeedToProcessEmployeesDeleted = this.checkEditNeedToProcessEmployeesDeleted.Checked;
                this.CloseDays = this.checkEditCloseDays.Checked;
                this.NeedToProcessNotTratedMoviments = this.checkEditNeedToProcessNotTratedMoviments.Checked;
                this.NeedToProcessNotTratedTaskMoviments = this.checkEditNeedToProcessNotTratedTaskMoviments.Checked;
                this.ToleranceToSendSMS = Convert.ToInt32(this.spinEditToleranceToSendSMS.Value);
                this.MovimentsWithouTreatment = this.checkEditMovimentsWithouTreatment.Checked;
                this.MovimentsByCreatedAt = this.checkEditMovimentsByCreatedAt.Checked;
                this.NeedToProcessSAPWS = this.checkEditNeedToProcessSAPWS.Checked;
                this.FolderSAPIn = this.textEditFolderSAPIn.Text;
                this.FolderSAPOut = this.textEditFolderSAPOut.Text;
                this.NameFileAbsences = this.textEditNameFileAbsences.Text;
                this.NameFileChangeScale = this.textEditNameFileChangeScale.Text;
                this.NameFileChangeSchedules = this.textEditNameFileChangeSchedules.Text;
                this.NameFileExtraHours = this.textEditNameFileExtraHours.Text;
                this.NameFileIDs = this.textEditNameFileIDs.Text;
                this.NameFileMoviments = this.textEditNameFileMoviments.Text;
                this.NameFileNightWork = this.textEditNameFileNightWork.Text;
                this.NameFilePresences = this.textEditNameFilePresences.Text;
                this.NameFileVacations = this.textEditNameFileVacations.Text;
                this.PrimaveraFolderLocation = this.textEditPrimaveraFolderLocation.Text;
                this.PrimaveraFilename = this.textEditPrimaveraFilename.Text;
                this.ExcelLocation = this.textEditExcelLocation.Text;
                this.FolderDrarilinExport = this.textEditFolderDrarilinExport.Text;
                this.NameFileDrarilin = this.textEditNameFileDrarilin.Text;
                this.ConvertCardDrarilin = this.checkEditConvertCardDrarilin.Checked;
                this.NeedNetworkCredentials = this.checkEditNeedNetworkCredentials.Checked;
                this.InfosMULTIFolderLocation = this.textEditInfosMultiFolderLocation.Text;
                this.NetworkCredentialsLogin = this.textEditNetworkCredentialsLogin.Text;
                this.NetworkCredentialsPassword = this.textEditNetworkCredentialsPassword.Text;
                this.NetworkCredentialsDomain = this.textEditNetworkCredentialsDomain.Text;
                this.ImportMovementsBeforeExport = this.checkEditImportMovementsBeforeExport.Checked;
                this.URLLogin = this.textEditURLLogin.Text;
                this.URLOpenCompany = this.textEditURLOpenCompany.Text;
                this.URLGetTasks = this.textEditURLGetTasks.Text;
                this.URLGetTasksByID = this.textEditURLGetTasksByID.Text;
                this.URLUpdateState = this.textEditURLUpdateState.Text;
                this.URLFinish = this.textEditURLFinish.Text;
                this.EticadataLogin = this.textEditEticadataLogin.Text;
                this.EticadataPassword = this.textEditEticadataPassword.Text;
                this.EticadataLanguage = this.textEditEticadataLanguage.Text;
                this.EticadataServer = this.textEditEticadataServer.Text;
                this.EticadataSystem = this.textEditEticadataSystem.Text;
                this.EticadataCompany = this.textEditEticadataCompany.Text;
                this.EticadataExercise = this.textEditEticadataExercise.Text;
                this.EticadataSection = this.textEditEticadataSection.Text;
                this.URLLogout = this.textEditURLLogout.Text;
                this.ProccessReceivedSMS = this.checkEditProccessReceivedSMS.Checked;
                this.ClientSMS = this.textEditClientSMS.Text;
                this.URLGop = this.textEditURLGop.Text;
                this.URLGopEmployees = this.textEditURLGopEmployees.Text;
                this.URLEmployees = this.textEditURLEmployees.Text;
                this.URLSgmApi = this.textEditURLSgmApi.Text;
                this.HydraSgmServer = this.textEditHydraSgmServer.Text;
                this.HydraSgmDatabase = this.textEditHydraSgmDataBase.Text;
                this.HydraSgmLogin = this.textEditHydraSgmLogin.Text;
                this.HydraSgmPassword = this.textEditHydraSgmPassword.Text;
                this.NameFileAbsencesSapAO = this.textEditNameFileAbsencesSapAO.Text;
				this.NameFileExtraHoursSapAO = this.textEditNameFileExtraHoursSapAO.Text;
                // The success message is shown only after SaveAppParameters returns without
                // throwing.
                SaveAppParameters();
                XtraMessageBox.Show("Dados guardados com sucesso!", Resources.Localization.Resx.Information, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                // Any exception from the assignments or from SaveAppParameters ends here. The
                // handler then returns without a success message.
                AppLog.Log.Error($"Error saving settings: {ex.Message}", ex);
                XtraMessageBox.Show($"Erro ao guardar dados!\n\n{ex.Message}", track.resources.Resources.Localization.Resx.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void simpleButtonClose_Click(object sender, System.EventArgs e)
        {
            // Closes the form without saving. Only the OK handler writes settings.
            this.Close();
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // The designer's component container is disposed only on an explicit dispose and only
            // when it exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base form's cleanup runs in every case, including when this is not an explicit
            // dispose.
            base.Dispose(disposing);
        }

        #endregion
    }
}
