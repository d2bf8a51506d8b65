/*
 * Edits and stores the service's settings as one positional, '|'-separated record.
 * FormSettings_Load decodes AppSettings.txt, splits it into fields and fills each control by
 * index, falling back to a default when the file or a field is missing. SaveAppParameters writes
 * the properties back in the same index order, then encodes the text with the same folder. The
 * field list and the indices in the load handler are two copies of one layout and must change
 * together. The constructor binds the two lookups to value/name tables before Load sets their
 * EditValue.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using track.application.Logic;

namespace ServiceConfiguration
{
    /// <summary>
    /// The service's settings (the values the OK handler fills) and their file: AppSettings.txt in
    /// this program's folder, the service's folder, one string of '|'-separated fields at the
    /// positions timetrackService.LoadAppParameters reads, encoded with Globals.Encode and the key
    /// file beside the program.
    /// </summary>
    public partial class FormSettings
    {
        public FormSettings()
        {
            // Must run first: it creates every control, and the lines below would dereference null
            // lookUpEdit fields without it.
            InitializeComponent();
            // DisplayMember shows the Name column while EditValue holds the Value column. The load
            // handler assigns "SQL" or "Cloud", and an EditValue that matches no Value row shows
            // no selection.
            lookUpEditTypeDatabase.Properties.DataSource = Items(("SQL", "SQL Server"), ("Cloud", "Cloud"));
            lookUpEditTypeDatabase.Properties.DisplayMember = "Name";
            lookUpEditTypeDatabase.Properties.ValueMember = "Value";
            // The culture codes are the stored values. T(0, "pt-PT") in the load handler defaults
            // to the first row, so a saved code missing from this list shows as no selection.
            lookUpEditLanguage.Properties.DataSource = Items(("pt-PT", "Português (Portugal)"), ("pt-AO", "Português (Angola)"),
                ("pt-MZ", "Português (Moçambique)"), ("en-GB", "English"), ("es-ES", "Español"), ("fr-FR", "Français"));
            lookUpEditLanguage.Properties.DisplayMember = "Name";
            lookUpEditLanguage.Properties.ValueMember = "Value";
        }

        /// <summary>
        /// Declaration order here has no effect on the file: only the order of the list in
        /// SaveAppParameters fixes each property's position.
        /// </summary>
        public string Language { get; set; }
        /// <summary>
        /// Stored whole at position 2. The load handler splits it into server, database, login and
        /// password boxes rather than showing it as one string.
        /// </summary>
        public string SqlConnectionString { get; set; }
        /// <summary>
        /// Position 3; the load handler maps true to the "Cloud" lookup row and false to "SQL".
        /// </summary>
        public bool UseCloud { get; set; }
        public string TimetrackPortalURL { get; set; }
        public string Pictures { get; set; }
        public string PathSaveBackupFiles { get; set; }
        public string SaveReportsFiles { get; set; }
        public bool CustomSMTPRelay { get; set; }
        public bool SendAttachEmails { get; set; }
        public bool SendEmailsInHtml { get; set; }
        public bool ForceAbort { get; set; }
        /// <summary>
        /// Position 13. The load handler reads it back as a decimal into the spin edit, with 9999
        /// when the field is absent or unparsable.
        /// </summary>
        public int TimeToKillThread { get; set; }
        public bool CheckPing { get; set; }
        public bool OnlyTimeDevices { get; set; }
        public bool NeedToProcessPlayAlarm { get; set; }
        public bool NeedToProcessEmployeesDeleted { get; set; }
        public bool CloseDays { get; set; }
        public bool NeedToProcessNotTratedMoviments { get; set; }
        public bool NeedToProcessNotTratedTaskMoviments { get; set; }
        /// <summary>
        /// Position 21; the load handler defaults it to 30 when the field is absent or unparsable.
        /// </summary>
        public int ToleranceToSendSMS { get; set; }
        public bool MovimentsWithouTreatment { get; set; }
        public bool MovimentsByCreatedAt { get; set; }
        public bool NeedToProcessSAPWS { get; set; }
        public string FolderSAPIn { get; set; }
        public string FolderSAPOut { get; set; }
        public string NameFileAbsences { get; set; }
        public string NameFileChangeScale { get; set; }
        public string NameFileChangeSchedules { get; set; }
        public string NameFileExtraHours { get; set; }
        public string NameFileIDs { get; set; }
        public string NameFileMoviments { get; set; }
        public string NameFileNightWork { get; set; }
        public string NameFilePresences { get; set; }
        public string NameFileVacations { get; set; }
        public string PrimaveraFolderLocation { get; set; }
        public string PrimaveraFilename { get; set; }
        public string ExcelLocation { get; set; }
        public string FolderDrarilinExport { get; set; }
        public string NameFileDrarilin { get; set; }
        public bool ConvertCardDrarilin { get; set; }
        public bool NeedNetworkCredentials { get; set; }
        public string InfosMULTIFolderLocation { get; set; }
        public string NetworkCredentialsLogin { get; set; }
        public string NetworkCredentialsPassword { get; set; }
        public string NetworkCredentialsDomain { get; set; }
        public bool ImportMovementsBeforeExport { get; set; }
        public string URLLogin { get; set; }
        public string URLOpenCompany { get; set; }
        public string URLGetTasks { get; set; }
        public string URLGetTasksByID { get; set; }
        public string URLUpdateState { get; set; }
        public string URLFinish { get; set; }
        public string EticadataLogin { get; set; }
        public string EticadataPassword { get; set; }
        public string EticadataLanguage { get; set; }
        public string EticadataServer { get; set; }
        public string EticadataSystem { get; set; }
        public string EticadataCompany { get; set; }
        public string EticadataExercise { get; set; }
        public string EticadataSection { get; set; }
        public string URLLogout { get; set; }
        public bool ProccessReceivedSMS { get; set; }
        public string ClientSMS { get; set; }
        public string URLGop { get; set; }
        public string URLGopEmployees { get; set; }
        public string URLEmployees { get; set; }
        public string URLSgmApi { get; set; }
        public string HydraSgmServer { get; set; }
        public string HydraSgmDatabase { get; set; }
        public string HydraSgmLogin { get; set; }
        public string HydraSgmPassword { get; set; }
        public string NameFileAbsencesSapAO { get; set; }
        public string NameFileExtraHoursSapAO { get; set; }

        /// <summary>The folder of this program and of the service beside it.</summary>
        private static string SettingsDirectory => AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');

        /// <summary>
        /// Builds an untyped two-column table, one row per tuple, in call order. For example,
        /// ("SQL", "SQL Server") becomes Value "SQL", Name "SQL Server". With no arguments the
        /// table has columns but no rows.
        /// </summary>
        private static DataTable Items(params (string value, string name)[] items)
        {
            var table = new DataTable();
            table.Columns.Add("Value");
            table.Columns.Add("Name");
            foreach (var item in items) table.Rows.Add(item.value, item.name);
            return table;
        }

        /// <summary>
        /// Writes the settings in the service's positions. Field 1 (UseSQLLite) is always false, field
        /// 4 stays empty: the service reads neither.
        /// </summary>
        private void SaveAppParameters()
        {
            // List index equals file position, 0 through 74, 75 entries. Inserting or removing an
            // entry shifts every later field, so the matching T/B/N index in FormSettings_Load
            // must move with it. The literal false and "" keep positions 1 and 4 filled.
            var fields = new List<object>
            {
                Language,
                false,
                SqlConnectionString,
                UseCloud,
                "",
                TimetrackPortalURL,
                Pictures,
                PathSaveBackupFiles,
                SaveReportsFiles,
                CustomSMTPRelay,
                SendAttachEmails,
                SendEmailsInHtml,
                ForceAbort,
                TimeToKillThread,
                CheckPing,
                OnlyTimeDevices,
                NeedToProcessPlayAlarm,
                NeedToProcessEmployeesDeleted,
                CloseDays,
                NeedToProcessNotTratedMoviments,
                NeedToProcessNotTratedTaskMoviments,
                ToleranceToSendSMS,
                MovimentsWithouTreatment,
                MovimentsByCreatedAt,
                NeedToProcessSAPWS,
                FolderSAPIn,
                FolderSAPOut,
                NameFileAbsences,
                NameFileChangeScale,
                NameFileChangeSchedules,
                NameFileExtraHours,
                NameFileIDs,
                NameFileMoviments,
                NameFileNightWork,
                NameFilePresences,
                NameFileVacations,
                PrimaveraFolderLocation,
                PrimaveraFilename,
                ExcelLocation,
                FolderDrarilinExport,
                NameFileDrarilin,
                ConvertCardDrarilin,
                NeedNetworkCredentials,
                InfosMULTIFolderLocation,
                NetworkCredentialsLogin,
                NetworkCredentialsPassword,
                NetworkCredentialsDomain,
                ImportMovementsBeforeExport,
                URLLogin,
                URLOpenCompany,
                URLGetTasks,
                URLGetTasksByID,
                URLUpdateState,
                URLFinish,
                EticadataLogin,
                EticadataPassword,
                EticadataLanguage,
                EticadataServer,
                EticadataSystem,
                EticadataCompany,
                EticadataExercise,
                EticadataSection,
                URLLogout,
                ProccessReceivedSMS,
                ClientSMS,
                URLGop,
                URLGopEmployees,
                URLEmployees,
                URLSgmApi,
                HydraSgmServer,
                HydraSgmDatabase,
                HydraSgmLogin,
                HydraSgmPassword,
                NameFileAbsencesSapAO,
                NameFileExtraHoursSapAO,
            };
            // Join calls ToString on each entry: bools become "True"/"False", which bool.TryParse
            // reads back regardless of case, and null strings become empty fields. No value may
            // contain '|', because the load handler splits on it and every later position would
            // shift.
            var text = string.Join("|", fields);
            // Overwrites the whole file. SettingsDirectory is passed to Encode here and to Decode
            // in the load handler, so both directions use the same folder.
            File.WriteAllText(Path.Combine(SettingsDirectory, "AppSettings.txt"), Globals.Encode(text, SettingsDirectory));
        }

        /// <summary>Fills the form from the saved AppSettings.txt; without one, with the service's own defaults.</summary>
        private void FormSettings_Load(object sender, EventArgs e)
        {
            var dir = SettingsDirectory;
            var file = Path.Combine(dir, "AppSettings.txt");
            // A missing file gives an empty array, so every helper below returns its default and
            // the form shows the service's defaults.
            var p = File.Exists(file) ? Globals.Decode(File.ReadAllText(file), dir).Split('|') : new string[0];
            // Returns the default only when the index is past the end. A field that is present but
            // empty yields "", not the default. For example, a file with 50 fields leaves
            // positions 50 to 74 at their defaults, but an empty field 6 leaves the pictures box
            // blank.
            string T(int i, string value = "") => i < p.Length ? p[i] : value;
            // Unlike T and N, a present field that fails to parse gives false, not the default.
            // "True" or "true" gives true, while "x" at position 10 gives false even though its
            // default is true.
            bool B(int i, bool value = false) => i < p.Length ? bool.TryParse(p[i], out var b) && b : value;
            // Both an absent and an unparsable field fall back to the default. Parsing uses the
            // current culture.
            decimal N(int i, decimal value) => i < p.Length && decimal.TryParse(p[i], out var d) ? d : value;

            // An empty field gives an empty builder, whose DataSource, InitialCatalog, UserID and
            // Password are all "". A malformed stored string makes the builder constructor throw
            // ArgumentException, and the rest of the handler does not run.
            var connection = new SqlConnectionStringBuilder(T(2));
            textEditServer.Text = connection.DataSource;
            textEditDatabase.Text = connection.InitialCatalog;
            textEditLogin.Text = connection.UserID;
            textEditPassword.Text = connection.Password;
            // The strings must match the Value column bound in the constructor.
            lookUpEditTypeDatabase.EditValue = B(3) ? "Cloud" : "SQL";
            lookUpEditLanguage.EditValue = T(0, "pt-PT");
            // Positions 1 and 4 are not read; the save routine writes fixed values there.
            textEditPortalUrl.Text = T(5);
            // Path defaults are built on the program folder, whose trailing separator
            // SettingsDirectory removes. For example, C:\Svc\ becomes C:\Svc\Images rather than
            // C:\Svc\\Images.
            textEditPictures.Text = T(6, dir + @"\Images");
            textEditPathSaveBackupFiles.Text = T(7, dir + @"\BD");
            textEditSaveReportsFiles.Text = T(8, dir + @"\ServiceReports");
            checkEditCustomSMTPRelay.Checked = B(9);
            // Among the flags, only positions 10, 14, 19, 20 and 22 default to true when absent.
            checkEditSendAttachEmails.Checked = B(10, true);
            checkEditSendEmailsInHtml.Checked = B(11);
            checkEditForceAbort.Checked = B(12);
            // SpinEdit.Value is a decimal, which is why N returns decimal while the property is an
            // int.
            spinEditTimeToKillThread.Value = N(13, 9999);
            checkEditCheckPing.Checked = B(14, true);
            checkEditOnlyTimeDevices.Checked = B(15);
            checkEditNeedToProcessPlayAlarm.Checked = B(16);
            checkEditNeedToProcessEmployeesDeleted.Checked = B(17);
            checkEditCloseDays.Checked = B(18);
            checkEditNeedToProcessNotTratedMoviments.Checked = B(19, true);
            checkEditNeedToProcessNotTratedTaskMoviments.Checked = B(20, true);
            spinEditToleranceToSendSMS.Value = N(21, 30);
            checkEditMovimentsWithouTreatment.Checked = B(22, true);
            checkEditMovimentsByCreatedAt.Checked = B(23);
            checkEditNeedToProcessSAPWS.Checked = B(24);
            textEditFolderSAPIn.Text = T(25);
            textEditFolderSAPOut.Text = T(26);
            // Positions 27 to 35 carry fixed default file names when the file is shorter. A
            // present but empty field still clears the box, as T shows.
            textEditNameFileAbsences.Text = T(27, "3_ausencias.txt");
            textEditNameFileChangeScale.Text = T(28, "2_AltHorario.txt");
            textEditNameFileChangeSchedules.Text = T(29, "2_Subst.txt");
            textEditNameFileExtraHours.Text = T(30, "6_TrabalhoSuplementar.txt");
            textEditNameFileIDs.Text = T(31, "9_IDs.txt");
            textEditNameFileMoviments.Text = T(32, "8_marcacoes.txt");
            textEditNameFileNightWork.Text = T(33, "7_TrabalhoNocturno.txt");
            textEditNameFilePresences.Text = T(34, "4_presencas.txt");
            textEditNameFileVacations.Text = T(35, "5_contingentes.txt");
            textEditPrimaveraFolderLocation.Text = T(36);
            textEditPrimaveraFilename.Text = T(37);
            textEditExcelLocation.Text = T(38);
            textEditFolderDrarilinExport.Text = T(39);
            // The only default outside the SAP group and the path fields.
            textEditNameFileDrarilin.Text = T(40, "Drarilin.txt");
            checkEditConvertCardDrarilin.Checked = B(41);
            checkEditNeedNetworkCredentials.Checked = B(42);
            textEditInfosMultiFolderLocation.Text = T(43);
            textEditNetworkCredentialsLogin.Text = T(44);
            textEditNetworkCredentialsPassword.Text = T(45);
            textEditNetworkCredentialsDomain.Text = T(46);
            checkEditImportMovementsBeforeExport.Checked = B(47);
            textEditURLLogin.Text = T(48);
            textEditURLOpenCompany.Text = T(49);
            textEditURLGetTasks.Text = T(50);
            textEditURLGetTasksByID.Text = T(51);
            textEditURLUpdateState.Text = T(52);
            textEditURLFinish.Text = T(53);
            textEditEticadataLogin.Text = T(54);
            textEditEticadataPassword.Text = T(55);
            textEditEticadataLanguage.Text = T(56);
            textEditEticadataServer.Text = T(57);
            textEditEticadataSystem.Text = T(58);
            textEditEticadataCompany.Text = T(59);
            textEditEticadataExercise.Text = T(60);
            textEditEticadataSection.Text = T(61);
            textEditURLLogout.Text = T(62);
            checkEditProccessReceivedSMS.Checked = B(63);
            textEditClientSMS.Text = T(64);
            textEditURLGop.Text = T(65);
            textEditURLGopEmployees.Text = T(66);
            textEditURLEmployees.Text = T(67);
            textEditURLSgmApi.Text = T(68);
            textEditHydraSgmServer.Text = T(69);
            textEditHydraSgmDataBase.Text = T(70);
            textEditHydraSgmLogin.Text = T(71);
            textEditHydraSgmPassword.Text = T(72);
            // Positions 73 and 74 end the record and have no default. A file saved before these
            // fields existed leaves the boxes empty.
            textEditNameFileAbsencesSapAO.Text = T(73);
            textEditNameFileExtraHoursSapAO.Text = T(74);
        }
    }
}
