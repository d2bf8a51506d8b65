namespace ServiceConfiguration
{
    partial class FormSettings
    {
        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tabControlSettings = new System.Windows.Forms.TabControl();
            this.tabPageDatabase = new System.Windows.Forms.TabPage();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.tabPageService = new System.Windows.Forms.TabPage();
            this.tabPageSap = new System.Windows.Forms.TabPage();
            this.tabPageExports = new System.Windows.Forms.TabPage();
            this.tabPageEticadata = new System.Windows.Forms.TabPage();
            this.tabPageSms = new System.Windows.Forms.TabPage();
            this.lookUpEditTypeDatabase = new DevExpress.XtraEditors.LookUpEdit();
            this.textEditServer = new DevExpress.XtraEditors.TextEdit();
            this.textEditDatabase = new DevExpress.XtraEditors.TextEdit();
            this.textEditLogin = new DevExpress.XtraEditors.TextEdit();
            this.textEditPassword = new DevExpress.XtraEditors.TextEdit();
            this.lookUpEditLanguage = new DevExpress.XtraEditors.LookUpEdit();
            this.textEditPortalUrl = new DevExpress.XtraEditors.TextEdit();
            this.textEditPictures = new DevExpress.XtraEditors.TextEdit();
            this.textEditPathSaveBackupFiles = new DevExpress.XtraEditors.TextEdit();
            this.textEditSaveReportsFiles = new DevExpress.XtraEditors.TextEdit();
            this.checkEditCustomSMTPRelay = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditSendAttachEmails = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditSendEmailsInHtml = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditForceAbort = new DevExpress.XtraEditors.CheckEdit();
            this.spinEditTimeToKillThread = new DevExpress.XtraEditors.SpinEdit();
            this.checkEditCheckPing = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditOnlyTimeDevices = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditNeedToProcessPlayAlarm = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditNeedToProcessEmployeesDeleted = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditCloseDays = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditNeedToProcessNotTratedMoviments = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditNeedToProcessNotTratedTaskMoviments = new DevExpress.XtraEditors.CheckEdit();
            this.spinEditToleranceToSendSMS = new DevExpress.XtraEditors.SpinEdit();
            this.checkEditMovimentsWithouTreatment = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditMovimentsByCreatedAt = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditImportMovementsBeforeExport = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditNeedToProcessSAPWS = new DevExpress.XtraEditors.CheckEdit();
            this.textEditFolderSAPIn = new DevExpress.XtraEditors.TextEdit();
            this.textEditFolderSAPOut = new DevExpress.XtraEditors.TextEdit();
            this.textEditNameFileAbsences = new DevExpress.XtraEditors.TextEdit();
            this.textEditNameFileChangeScale = new DevExpress.XtraEditors.TextEdit();
            this.textEditNameFileChangeSchedules = new DevExpress.XtraEditors.TextEdit();
            this.textEditNameFileExtraHours = new DevExpress.XtraEditors.TextEdit();
            this.textEditNameFileIDs = new DevExpress.XtraEditors.TextEdit();
            this.textEditNameFileMoviments = new DevExpress.XtraEditors.TextEdit();
            this.textEditNameFileNightWork = new DevExpress.XtraEditors.TextEdit();
            this.textEditNameFilePresences = new DevExpress.XtraEditors.TextEdit();
            this.textEditNameFileVacations = new DevExpress.XtraEditors.TextEdit();
            this.textEditNameFileAbsencesSapAO = new DevExpress.XtraEditors.TextEdit();
            this.textEditNameFileExtraHoursSapAO = new DevExpress.XtraEditors.TextEdit();
            this.textEditPrimaveraFolderLocation = new DevExpress.XtraEditors.TextEdit();
            this.textEditPrimaveraFilename = new DevExpress.XtraEditors.TextEdit();
            this.textEditExcelLocation = new DevExpress.XtraEditors.TextEdit();
            this.textEditFolderDrarilinExport = new DevExpress.XtraEditors.TextEdit();
            this.textEditNameFileDrarilin = new DevExpress.XtraEditors.TextEdit();
            this.checkEditConvertCardDrarilin = new DevExpress.XtraEditors.CheckEdit();
            this.textEditInfosMultiFolderLocation = new DevExpress.XtraEditors.TextEdit();
            this.checkEditNeedNetworkCredentials = new DevExpress.XtraEditors.CheckEdit();
            this.textEditNetworkCredentialsLogin = new DevExpress.XtraEditors.TextEdit();
            this.textEditNetworkCredentialsPassword = new DevExpress.XtraEditors.TextEdit();
            this.textEditNetworkCredentialsDomain = new DevExpress.XtraEditors.TextEdit();
            this.textEditURLLogin = new DevExpress.XtraEditors.TextEdit();
            this.textEditURLOpenCompany = new DevExpress.XtraEditors.TextEdit();
            this.textEditURLGetTasks = new DevExpress.XtraEditors.TextEdit();
            this.textEditURLGetTasksByID = new DevExpress.XtraEditors.TextEdit();
            this.textEditURLUpdateState = new DevExpress.XtraEditors.TextEdit();
            this.textEditURLFinish = new DevExpress.XtraEditors.TextEdit();
            this.textEditURLLogout = new DevExpress.XtraEditors.TextEdit();
            this.textEditEticadataLogin = new DevExpress.XtraEditors.TextEdit();
            this.textEditEticadataPassword = new DevExpress.XtraEditors.TextEdit();
            this.textEditEticadataLanguage = new DevExpress.XtraEditors.TextEdit();
            this.textEditEticadataServer = new DevExpress.XtraEditors.TextEdit();
            this.textEditEticadataSystem = new DevExpress.XtraEditors.TextEdit();
            this.textEditEticadataCompany = new DevExpress.XtraEditors.TextEdit();
            this.textEditEticadataExercise = new DevExpress.XtraEditors.TextEdit();
            this.textEditEticadataSection = new DevExpress.XtraEditors.TextEdit();
            this.textEditURLGop = new DevExpress.XtraEditors.TextEdit();
            this.textEditURLGopEmployees = new DevExpress.XtraEditors.TextEdit();
            this.textEditURLEmployees = new DevExpress.XtraEditors.TextEdit();
            this.checkEditProccessReceivedSMS = new DevExpress.XtraEditors.CheckEdit();
            this.textEditClientSMS = new DevExpress.XtraEditors.TextEdit();
            this.textEditURLSgmApi = new DevExpress.XtraEditors.TextEdit();
            this.textEditHydraSgmServer = new DevExpress.XtraEditors.TextEdit();
            this.textEditHydraSgmDataBase = new DevExpress.XtraEditors.TextEdit();
            this.textEditHydraSgmLogin = new DevExpress.XtraEditors.TextEdit();
            this.textEditHydraSgmPassword = new DevExpress.XtraEditors.TextEdit();
            this.labelControlTypeDatabase = new DevExpress.XtraEditors.LabelControl();
            this.labelControlServer = new DevExpress.XtraEditors.LabelControl();
            this.labelControlDatabase = new DevExpress.XtraEditors.LabelControl();
            this.labelControlLogin = new DevExpress.XtraEditors.LabelControl();
            this.labelControlPassword = new DevExpress.XtraEditors.LabelControl();
            this.labelControlLanguage = new DevExpress.XtraEditors.LabelControl();
            this.labelControlPortalUrl = new DevExpress.XtraEditors.LabelControl();
            this.labelControlPictures = new DevExpress.XtraEditors.LabelControl();
            this.labelControlPathSaveBackupFiles = new DevExpress.XtraEditors.LabelControl();
            this.labelControlSaveReportsFiles = new DevExpress.XtraEditors.LabelControl();
            this.labelControlTimeToKillThread = new DevExpress.XtraEditors.LabelControl();
            this.labelControlToleranceToSendSMS = new DevExpress.XtraEditors.LabelControl();
            this.labelControlFolderSAPIn = new DevExpress.XtraEditors.LabelControl();
            this.labelControlFolderSAPOut = new DevExpress.XtraEditors.LabelControl();
            this.labelControlNameFileAbsences = new DevExpress.XtraEditors.LabelControl();
            this.labelControlNameFileChangeScale = new DevExpress.XtraEditors.LabelControl();
            this.labelControlNameFileChangeSchedules = new DevExpress.XtraEditors.LabelControl();
            this.labelControlNameFileExtraHours = new DevExpress.XtraEditors.LabelControl();
            this.labelControlNameFileIDs = new DevExpress.XtraEditors.LabelControl();
            this.labelControlNameFileMoviments = new DevExpress.XtraEditors.LabelControl();
            this.labelControlNameFileNightWork = new DevExpress.XtraEditors.LabelControl();
            this.labelControlNameFilePresences = new DevExpress.XtraEditors.LabelControl();
            this.labelControlNameFileVacations = new DevExpress.XtraEditors.LabelControl();
            this.labelControlNameFileAbsencesSapAO = new DevExpress.XtraEditors.LabelControl();
            this.labelControlNameFileExtraHoursSapAO = new DevExpress.XtraEditors.LabelControl();
            this.labelControlPrimaveraFolderLocation = new DevExpress.XtraEditors.LabelControl();
            this.labelControlPrimaveraFilename = new DevExpress.XtraEditors.LabelControl();
            this.labelControlExcelLocation = new DevExpress.XtraEditors.LabelControl();
            this.labelControlFolderDrarilinExport = new DevExpress.XtraEditors.LabelControl();
            this.labelControlNameFileDrarilin = new DevExpress.XtraEditors.LabelControl();
            this.labelControlInfosMultiFolderLocation = new DevExpress.XtraEditors.LabelControl();
            this.labelControlNetworkCredentialsLogin = new DevExpress.XtraEditors.LabelControl();
            this.labelControlNetworkCredentialsPassword = new DevExpress.XtraEditors.LabelControl();
            this.labelControlNetworkCredentialsDomain = new DevExpress.XtraEditors.LabelControl();
            this.labelControlURLLogin = new DevExpress.XtraEditors.LabelControl();
            this.labelControlURLOpenCompany = new DevExpress.XtraEditors.LabelControl();
            this.labelControlURLGetTasks = new DevExpress.XtraEditors.LabelControl();
            this.labelControlURLGetTasksByID = new DevExpress.XtraEditors.LabelControl();
            this.labelControlURLUpdateState = new DevExpress.XtraEditors.LabelControl();
            this.labelControlURLFinish = new DevExpress.XtraEditors.LabelControl();
            this.labelControlURLLogout = new DevExpress.XtraEditors.LabelControl();
            this.labelControlEticadataLogin = new DevExpress.XtraEditors.LabelControl();
            this.labelControlEticadataPassword = new DevExpress.XtraEditors.LabelControl();
            this.labelControlEticadataLanguage = new DevExpress.XtraEditors.LabelControl();
            this.labelControlEticadataServer = new DevExpress.XtraEditors.LabelControl();
            this.labelControlEticadataSystem = new DevExpress.XtraEditors.LabelControl();
            this.labelControlEticadataCompany = new DevExpress.XtraEditors.LabelControl();
            this.labelControlEticadataExercise = new DevExpress.XtraEditors.LabelControl();
            this.labelControlEticadataSection = new DevExpress.XtraEditors.LabelControl();
            this.labelControlURLGop = new DevExpress.XtraEditors.LabelControl();
            this.labelControlURLGopEmployees = new DevExpress.XtraEditors.LabelControl();
            this.labelControlURLEmployees = new DevExpress.XtraEditors.LabelControl();
            this.labelControlClientSMS = new DevExpress.XtraEditors.LabelControl();
            this.labelControlURLSgmApi = new DevExpress.XtraEditors.LabelControl();
            this.labelControlHydraSgmServer = new DevExpress.XtraEditors.LabelControl();
            this.labelControlHydraSgmDataBase = new DevExpress.XtraEditors.LabelControl();
            this.labelControlHydraSgmLogin = new DevExpress.XtraEditors.LabelControl();
            this.labelControlHydraSgmPassword = new DevExpress.XtraEditors.LabelControl();
            this.panelControlButtons = new DevExpress.XtraEditors.PanelControl();
            this.simpleButtonOk = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonClose = new DevExpress.XtraEditors.SimpleButton();
            this.tabControlSettings.SuspendLayout();
            this.panelControlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlSettings
            // 
            this.tabControlSettings.Controls.Add(this.tabPageDatabase);
            this.tabControlSettings.Controls.Add(this.tabPageGeneral);
            this.tabControlSettings.Controls.Add(this.tabPageService);
            this.tabControlSettings.Controls.Add(this.tabPageSap);
            this.tabControlSettings.Controls.Add(this.tabPageExports);
            this.tabControlSettings.Controls.Add(this.tabPageEticadata);
            this.tabControlSettings.Controls.Add(this.tabPageSms);
            this.tabControlSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlSettings.Name = "tabControlSettings";
            this.tabControlSettings.TabIndex = 0;
            // 
            // tabPageDatabase
            // 
            this.tabPageDatabase.AutoScroll = true;
            this.tabPageDatabase.Controls.Add(this.labelControlTypeDatabase);
            this.tabPageDatabase.Controls.Add(this.lookUpEditTypeDatabase);
            this.tabPageDatabase.Controls.Add(this.labelControlServer);
            this.tabPageDatabase.Controls.Add(this.textEditServer);
            this.tabPageDatabase.Controls.Add(this.labelControlDatabase);
            this.tabPageDatabase.Controls.Add(this.textEditDatabase);
            this.tabPageDatabase.Controls.Add(this.labelControlLogin);
            this.tabPageDatabase.Controls.Add(this.textEditLogin);
            this.tabPageDatabase.Controls.Add(this.labelControlPassword);
            this.tabPageDatabase.Controls.Add(this.textEditPassword);
            this.tabPageDatabase.Controls.Add(this.labelControlLanguage);
            this.tabPageDatabase.Controls.Add(this.lookUpEditLanguage);
            this.tabPageDatabase.Name = "tabPageDatabase";
            this.tabPageDatabase.Text = "Base de dados";
            // 
            // labelControlTypeDatabase
            // 
            this.labelControlTypeDatabase.Location = new System.Drawing.Point(12, 17);
            this.labelControlTypeDatabase.Name = "labelControlTypeDatabase";
            this.labelControlTypeDatabase.Text = "Tipo de base de dados";
            // 
            // lookUpEditTypeDatabase
            // 
            this.lookUpEditTypeDatabase.Location = new System.Drawing.Point(260, 14);
            this.lookUpEditTypeDatabase.Name = "lookUpEditTypeDatabase";
            this.lookUpEditTypeDatabase.Size = new System.Drawing.Size(380, 20);
            this.lookUpEditTypeDatabase.TabIndex = 1;
            // 
            // labelControlServer
            // 
            this.labelControlServer.Location = new System.Drawing.Point(12, 45);
            this.labelControlServer.Name = "labelControlServer";
            this.labelControlServer.Text = "Servidor";
            // 
            // textEditServer
            // 
            this.textEditServer.Location = new System.Drawing.Point(260, 42);
            this.textEditServer.Name = "textEditServer";
            this.textEditServer.Size = new System.Drawing.Size(380, 20);
            this.textEditServer.TabIndex = 2;
            // 
            // labelControlDatabase
            // 
            this.labelControlDatabase.Location = new System.Drawing.Point(12, 73);
            this.labelControlDatabase.Name = "labelControlDatabase";
            this.labelControlDatabase.Text = "Base de dados";
            // 
            // textEditDatabase
            // 
            this.textEditDatabase.Location = new System.Drawing.Point(260, 70);
            this.textEditDatabase.Name = "textEditDatabase";
            this.textEditDatabase.Size = new System.Drawing.Size(380, 20);
            this.textEditDatabase.TabIndex = 3;
            // 
            // labelControlLogin
            // 
            this.labelControlLogin.Location = new System.Drawing.Point(12, 101);
            this.labelControlLogin.Name = "labelControlLogin";
            this.labelControlLogin.Text = "Utilizador";
            // 
            // textEditLogin
            // 
            this.textEditLogin.Location = new System.Drawing.Point(260, 98);
            this.textEditLogin.Name = "textEditLogin";
            this.textEditLogin.Size = new System.Drawing.Size(380, 20);
            this.textEditLogin.TabIndex = 4;
            // 
            // labelControlPassword
            // 
            this.labelControlPassword.Location = new System.Drawing.Point(12, 129);
            this.labelControlPassword.Name = "labelControlPassword";
            this.labelControlPassword.Text = "Palavra-passe";
            // 
            // textEditPassword
            // 
            this.textEditPassword.Location = new System.Drawing.Point(260, 126);
            this.textEditPassword.Name = "textEditPassword";
            this.textEditPassword.Size = new System.Drawing.Size(380, 20);
            this.textEditPassword.TabIndex = 5;
            this.textEditPassword.Properties.UseSystemPasswordChar = true;
            // 
            // labelControlLanguage
            // 
            this.labelControlLanguage.Location = new System.Drawing.Point(12, 157);
            this.labelControlLanguage.Name = "labelControlLanguage";
            this.labelControlLanguage.Text = "Idioma";
            // 
            // lookUpEditLanguage
            // 
            this.lookUpEditLanguage.Location = new System.Drawing.Point(260, 154);
            this.lookUpEditLanguage.Name = "lookUpEditLanguage";
            this.lookUpEditLanguage.Size = new System.Drawing.Size(380, 20);
            this.lookUpEditLanguage.TabIndex = 6;
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.AutoScroll = true;
            this.tabPageGeneral.Controls.Add(this.labelControlPortalUrl);
            this.tabPageGeneral.Controls.Add(this.textEditPortalUrl);
            this.tabPageGeneral.Controls.Add(this.labelControlPictures);
            this.tabPageGeneral.Controls.Add(this.textEditPictures);
            this.tabPageGeneral.Controls.Add(this.labelControlPathSaveBackupFiles);
            this.tabPageGeneral.Controls.Add(this.textEditPathSaveBackupFiles);
            this.tabPageGeneral.Controls.Add(this.labelControlSaveReportsFiles);
            this.tabPageGeneral.Controls.Add(this.textEditSaveReportsFiles);
            this.tabPageGeneral.Controls.Add(this.checkEditCustomSMTPRelay);
            this.tabPageGeneral.Controls.Add(this.checkEditSendAttachEmails);
            this.tabPageGeneral.Controls.Add(this.checkEditSendEmailsInHtml);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Text = "Geral";
            // 
            // labelControlPortalUrl
            // 
            this.labelControlPortalUrl.Location = new System.Drawing.Point(12, 17);
            this.labelControlPortalUrl.Name = "labelControlPortalUrl";
            this.labelControlPortalUrl.Text = "URL do portal";
            // 
            // textEditPortalUrl
            // 
            this.textEditPortalUrl.Location = new System.Drawing.Point(260, 14);
            this.textEditPortalUrl.Name = "textEditPortalUrl";
            this.textEditPortalUrl.Size = new System.Drawing.Size(380, 20);
            this.textEditPortalUrl.TabIndex = 7;
            // 
            // labelControlPictures
            // 
            this.labelControlPictures.Location = new System.Drawing.Point(12, 45);
            this.labelControlPictures.Name = "labelControlPictures";
            this.labelControlPictures.Text = "Pasta das fotografias";
            // 
            // textEditPictures
            // 
            this.textEditPictures.Location = new System.Drawing.Point(260, 42);
            this.textEditPictures.Name = "textEditPictures";
            this.textEditPictures.Size = new System.Drawing.Size(380, 20);
            this.textEditPictures.TabIndex = 8;
            // 
            // labelControlPathSaveBackupFiles
            // 
            this.labelControlPathSaveBackupFiles.Location = new System.Drawing.Point(12, 73);
            this.labelControlPathSaveBackupFiles.Name = "labelControlPathSaveBackupFiles";
            this.labelControlPathSaveBackupFiles.Text = "Pasta das cópias de segurança";
            // 
            // textEditPathSaveBackupFiles
            // 
            this.textEditPathSaveBackupFiles.Location = new System.Drawing.Point(260, 70);
            this.textEditPathSaveBackupFiles.Name = "textEditPathSaveBackupFiles";
            this.textEditPathSaveBackupFiles.Size = new System.Drawing.Size(380, 20);
            this.textEditPathSaveBackupFiles.TabIndex = 9;
            // 
            // labelControlSaveReportsFiles
            // 
            this.labelControlSaveReportsFiles.Location = new System.Drawing.Point(12, 101);
            this.labelControlSaveReportsFiles.Name = "labelControlSaveReportsFiles";
            this.labelControlSaveReportsFiles.Text = "Pasta dos relatórios";
            // 
            // textEditSaveReportsFiles
            // 
            this.textEditSaveReportsFiles.Location = new System.Drawing.Point(260, 98);
            this.textEditSaveReportsFiles.Name = "textEditSaveReportsFiles";
            this.textEditSaveReportsFiles.Size = new System.Drawing.Size(380, 20);
            this.textEditSaveReportsFiles.TabIndex = 10;
            // 
            // checkEditCustomSMTPRelay
            // 
            this.checkEditCustomSMTPRelay.Location = new System.Drawing.Point(12, 126);
            this.checkEditCustomSMTPRelay.Name = "checkEditCustomSMTPRelay";
            this.checkEditCustomSMTPRelay.Size = new System.Drawing.Size(600, 20);
            this.checkEditCustomSMTPRelay.TabIndex = 11;
            this.checkEditCustomSMTPRelay.Text = "Relay SMTP próprio";
            // 
            // checkEditSendAttachEmails
            // 
            this.checkEditSendAttachEmails.Location = new System.Drawing.Point(12, 154);
            this.checkEditSendAttachEmails.Name = "checkEditSendAttachEmails";
            this.checkEditSendAttachEmails.Size = new System.Drawing.Size(600, 20);
            this.checkEditSendAttachEmails.TabIndex = 12;
            this.checkEditSendAttachEmails.Text = "Enviar anexos nos emails";
            // 
            // checkEditSendEmailsInHtml
            // 
            this.checkEditSendEmailsInHtml.Location = new System.Drawing.Point(12, 182);
            this.checkEditSendEmailsInHtml.Name = "checkEditSendEmailsInHtml";
            this.checkEditSendEmailsInHtml.Size = new System.Drawing.Size(600, 20);
            this.checkEditSendEmailsInHtml.TabIndex = 13;
            this.checkEditSendEmailsInHtml.Text = "Enviar emails em HTML";
            // 
            // tabPageService
            // 
            this.tabPageService.AutoScroll = true;
            this.tabPageService.Controls.Add(this.checkEditForceAbort);
            this.tabPageService.Controls.Add(this.labelControlTimeToKillThread);
            this.tabPageService.Controls.Add(this.spinEditTimeToKillThread);
            this.tabPageService.Controls.Add(this.checkEditCheckPing);
            this.tabPageService.Controls.Add(this.checkEditOnlyTimeDevices);
            this.tabPageService.Controls.Add(this.checkEditNeedToProcessPlayAlarm);
            this.tabPageService.Controls.Add(this.checkEditNeedToProcessEmployeesDeleted);
            this.tabPageService.Controls.Add(this.checkEditCloseDays);
            this.tabPageService.Controls.Add(this.checkEditNeedToProcessNotTratedMoviments);
            this.tabPageService.Controls.Add(this.checkEditNeedToProcessNotTratedTaskMoviments);
            this.tabPageService.Controls.Add(this.labelControlToleranceToSendSMS);
            this.tabPageService.Controls.Add(this.spinEditToleranceToSendSMS);
            this.tabPageService.Controls.Add(this.checkEditMovimentsWithouTreatment);
            this.tabPageService.Controls.Add(this.checkEditMovimentsByCreatedAt);
            this.tabPageService.Controls.Add(this.checkEditImportMovementsBeforeExport);
            this.tabPageService.Name = "tabPageService";
            this.tabPageService.Text = "Serviço";
            // 
            // checkEditForceAbort
            // 
            this.checkEditForceAbort.Location = new System.Drawing.Point(12, 14);
            this.checkEditForceAbort.Name = "checkEditForceAbort";
            this.checkEditForceAbort.Size = new System.Drawing.Size(600, 20);
            this.checkEditForceAbort.TabIndex = 14;
            this.checkEditForceAbort.Text = "Forçar o fim de tarefas demoradas";
            // 
            // labelControlTimeToKillThread
            // 
            this.labelControlTimeToKillThread.Location = new System.Drawing.Point(12, 45);
            this.labelControlTimeToKillThread.Name = "labelControlTimeToKillThread";
            this.labelControlTimeToKillThread.Text = "Tempo máximo de uma tarefa (minutos)";
            // 
            // spinEditTimeToKillThread
            // 
            this.spinEditTimeToKillThread.Location = new System.Drawing.Point(260, 42);
            this.spinEditTimeToKillThread.Name = "spinEditTimeToKillThread";
            this.spinEditTimeToKillThread.Size = new System.Drawing.Size(120, 20);
            this.spinEditTimeToKillThread.TabIndex = 15;
            // 
            // checkEditCheckPing
            // 
            this.checkEditCheckPing.Location = new System.Drawing.Point(12, 70);
            this.checkEditCheckPing.Name = "checkEditCheckPing";
            this.checkEditCheckPing.Size = new System.Drawing.Size(600, 20);
            this.checkEditCheckPing.TabIndex = 16;
            this.checkEditCheckPing.Text = "Verificar ping dos terminais";
            // 
            // checkEditOnlyTimeDevices
            // 
            this.checkEditOnlyTimeDevices.Location = new System.Drawing.Point(12, 98);
            this.checkEditOnlyTimeDevices.Name = "checkEditOnlyTimeDevices";
            this.checkEditOnlyTimeDevices.Size = new System.Drawing.Size(600, 20);
            this.checkEditOnlyTimeDevices.TabIndex = 17;
            this.checkEditOnlyTimeDevices.Text = "Só terminais de assiduidade";
            // 
            // checkEditNeedToProcessPlayAlarm
            // 
            this.checkEditNeedToProcessPlayAlarm.Location = new System.Drawing.Point(12, 126);
            this.checkEditNeedToProcessPlayAlarm.Name = "checkEditNeedToProcessPlayAlarm";
            this.checkEditNeedToProcessPlayAlarm.Size = new System.Drawing.Size(600, 20);
            this.checkEditNeedToProcessPlayAlarm.TabIndex = 18;
            this.checkEditNeedToProcessPlayAlarm.Text = "Tocar alarmes";
            // 
            // checkEditNeedToProcessEmployeesDeleted
            // 
            this.checkEditNeedToProcessEmployeesDeleted.Location = new System.Drawing.Point(12, 154);
            this.checkEditNeedToProcessEmployeesDeleted.Name = "checkEditNeedToProcessEmployeesDeleted";
            this.checkEditNeedToProcessEmployeesDeleted.Size = new System.Drawing.Size(600, 20);
            this.checkEditNeedToProcessEmployeesDeleted.TabIndex = 19;
            this.checkEditNeedToProcessEmployeesDeleted.Text = "Tratar funcionários apagados";
            // 
            // checkEditCloseDays
            // 
            this.checkEditCloseDays.Location = new System.Drawing.Point(12, 182);
            this.checkEditCloseDays.Name = "checkEditCloseDays";
            this.checkEditCloseDays.Size = new System.Drawing.Size(600, 20);
            this.checkEditCloseDays.TabIndex = 20;
            this.checkEditCloseDays.Text = "Fechar dias";
            // 
            // checkEditNeedToProcessNotTratedMoviments
            // 
            this.checkEditNeedToProcessNotTratedMoviments.Location = new System.Drawing.Point(12, 210);
            this.checkEditNeedToProcessNotTratedMoviments.Name = "checkEditNeedToProcessNotTratedMoviments";
            this.checkEditNeedToProcessNotTratedMoviments.Size = new System.Drawing.Size(600, 20);
            this.checkEditNeedToProcessNotTratedMoviments.TabIndex = 21;
            this.checkEditNeedToProcessNotTratedMoviments.Text = "Tratar marcações por tratar";
            // 
            // checkEditNeedToProcessNotTratedTaskMoviments
            // 
            this.checkEditNeedToProcessNotTratedTaskMoviments.Location = new System.Drawing.Point(12, 238);
            this.checkEditNeedToProcessNotTratedTaskMoviments.Name = "checkEditNeedToProcessNotTratedTaskMoviments";
            this.checkEditNeedToProcessNotTratedTaskMoviments.Size = new System.Drawing.Size(600, 20);
            this.checkEditNeedToProcessNotTratedTaskMoviments.TabIndex = 22;
            this.checkEditNeedToProcessNotTratedTaskMoviments.Text = "Tratar marcações de tarefas por tratar";
            // 
            // labelControlToleranceToSendSMS
            // 
            this.labelControlToleranceToSendSMS.Location = new System.Drawing.Point(12, 269);
            this.labelControlToleranceToSendSMS.Name = "labelControlToleranceToSendSMS";
            this.labelControlToleranceToSendSMS.Text = "Tolerância para envio de SMS (minutos)";
            // 
            // spinEditToleranceToSendSMS
            // 
            this.spinEditToleranceToSendSMS.Location = new System.Drawing.Point(260, 266);
            this.spinEditToleranceToSendSMS.Name = "spinEditToleranceToSendSMS";
            this.spinEditToleranceToSendSMS.Size = new System.Drawing.Size(120, 20);
            this.spinEditToleranceToSendSMS.TabIndex = 23;
            // 
            // checkEditMovimentsWithouTreatment
            // 
            this.checkEditMovimentsWithouTreatment.Location = new System.Drawing.Point(12, 294);
            this.checkEditMovimentsWithouTreatment.Name = "checkEditMovimentsWithouTreatment";
            this.checkEditMovimentsWithouTreatment.Size = new System.Drawing.Size(600, 20);
            this.checkEditMovimentsWithouTreatment.TabIndex = 24;
            this.checkEditMovimentsWithouTreatment.Text = "Marcações sem tratamento";
            // 
            // checkEditMovimentsByCreatedAt
            // 
            this.checkEditMovimentsByCreatedAt.Location = new System.Drawing.Point(12, 322);
            this.checkEditMovimentsByCreatedAt.Name = "checkEditMovimentsByCreatedAt";
            this.checkEditMovimentsByCreatedAt.Size = new System.Drawing.Size(600, 20);
            this.checkEditMovimentsByCreatedAt.TabIndex = 25;
            this.checkEditMovimentsByCreatedAt.Text = "Marcações pela data de criação";
            // 
            // checkEditImportMovementsBeforeExport
            // 
            this.checkEditImportMovementsBeforeExport.Location = new System.Drawing.Point(12, 350);
            this.checkEditImportMovementsBeforeExport.Name = "checkEditImportMovementsBeforeExport";
            this.checkEditImportMovementsBeforeExport.Size = new System.Drawing.Size(600, 20);
            this.checkEditImportMovementsBeforeExport.TabIndex = 26;
            this.checkEditImportMovementsBeforeExport.Text = "Importar marcações antes de exportar";
            // 
            // tabPageSap
            // 
            this.tabPageSap.AutoScroll = true;
            this.tabPageSap.Controls.Add(this.checkEditNeedToProcessSAPWS);
            this.tabPageSap.Controls.Add(this.labelControlFolderSAPIn);
            this.tabPageSap.Controls.Add(this.textEditFolderSAPIn);
            this.tabPageSap.Controls.Add(this.labelControlFolderSAPOut);
            this.tabPageSap.Controls.Add(this.textEditFolderSAPOut);
            this.tabPageSap.Controls.Add(this.labelControlNameFileAbsences);
            this.tabPageSap.Controls.Add(this.textEditNameFileAbsences);
            this.tabPageSap.Controls.Add(this.labelControlNameFileChangeScale);
            this.tabPageSap.Controls.Add(this.textEditNameFileChangeScale);
            this.tabPageSap.Controls.Add(this.labelControlNameFileChangeSchedules);
            this.tabPageSap.Controls.Add(this.textEditNameFileChangeSchedules);
            this.tabPageSap.Controls.Add(this.labelControlNameFileExtraHours);
            this.tabPageSap.Controls.Add(this.textEditNameFileExtraHours);
            this.tabPageSap.Controls.Add(this.labelControlNameFileIDs);
            this.tabPageSap.Controls.Add(this.textEditNameFileIDs);
            this.tabPageSap.Controls.Add(this.labelControlNameFileMoviments);
            this.tabPageSap.Controls.Add(this.textEditNameFileMoviments);
            this.tabPageSap.Controls.Add(this.labelControlNameFileNightWork);
            this.tabPageSap.Controls.Add(this.textEditNameFileNightWork);
            this.tabPageSap.Controls.Add(this.labelControlNameFilePresences);
            this.tabPageSap.Controls.Add(this.textEditNameFilePresences);
            this.tabPageSap.Controls.Add(this.labelControlNameFileVacations);
            this.tabPageSap.Controls.Add(this.textEditNameFileVacations);
            this.tabPageSap.Controls.Add(this.labelControlNameFileAbsencesSapAO);
            this.tabPageSap.Controls.Add(this.textEditNameFileAbsencesSapAO);
            this.tabPageSap.Controls.Add(this.labelControlNameFileExtraHoursSapAO);
            this.tabPageSap.Controls.Add(this.textEditNameFileExtraHoursSapAO);
            this.tabPageSap.Name = "tabPageSap";
            this.tabPageSap.Text = "SAP";
            // 
            // checkEditNeedToProcessSAPWS
            // 
            this.checkEditNeedToProcessSAPWS.Location = new System.Drawing.Point(12, 14);
            this.checkEditNeedToProcessSAPWS.Name = "checkEditNeedToProcessSAPWS";
            this.checkEditNeedToProcessSAPWS.Size = new System.Drawing.Size(600, 20);
            this.checkEditNeedToProcessSAPWS.TabIndex = 27;
            this.checkEditNeedToProcessSAPWS.Text = "Processar SAP";
            // 
            // labelControlFolderSAPIn
            // 
            this.labelControlFolderSAPIn.Location = new System.Drawing.Point(12, 45);
            this.labelControlFolderSAPIn.Name = "labelControlFolderSAPIn";
            this.labelControlFolderSAPIn.Text = "Pasta de entrada";
            // 
            // textEditFolderSAPIn
            // 
            this.textEditFolderSAPIn.Location = new System.Drawing.Point(260, 42);
            this.textEditFolderSAPIn.Name = "textEditFolderSAPIn";
            this.textEditFolderSAPIn.Size = new System.Drawing.Size(380, 20);
            this.textEditFolderSAPIn.TabIndex = 28;
            // 
            // labelControlFolderSAPOut
            // 
            this.labelControlFolderSAPOut.Location = new System.Drawing.Point(12, 73);
            this.labelControlFolderSAPOut.Name = "labelControlFolderSAPOut";
            this.labelControlFolderSAPOut.Text = "Pasta de saída";
            // 
            // textEditFolderSAPOut
            // 
            this.textEditFolderSAPOut.Location = new System.Drawing.Point(260, 70);
            this.textEditFolderSAPOut.Name = "textEditFolderSAPOut";
            this.textEditFolderSAPOut.Size = new System.Drawing.Size(380, 20);
            this.textEditFolderSAPOut.TabIndex = 29;
            // 
            // labelControlNameFileAbsences
            // 
            this.labelControlNameFileAbsences.Location = new System.Drawing.Point(12, 101);
            this.labelControlNameFileAbsences.Name = "labelControlNameFileAbsences";
            this.labelControlNameFileAbsences.Text = "Ficheiro de ausências";
            // 
            // textEditNameFileAbsences
            // 
            this.textEditNameFileAbsences.Location = new System.Drawing.Point(260, 98);
            this.textEditNameFileAbsences.Name = "textEditNameFileAbsences";
            this.textEditNameFileAbsences.Size = new System.Drawing.Size(380, 20);
            this.textEditNameFileAbsences.TabIndex = 30;
            // 
            // labelControlNameFileChangeScale
            // 
            this.labelControlNameFileChangeScale.Location = new System.Drawing.Point(12, 129);
            this.labelControlNameFileChangeScale.Name = "labelControlNameFileChangeScale";
            this.labelControlNameFileChangeScale.Text = "Ficheiro de alteração de horário";
            // 
            // textEditNameFileChangeScale
            // 
            this.textEditNameFileChangeScale.Location = new System.Drawing.Point(260, 126);
            this.textEditNameFileChangeScale.Name = "textEditNameFileChangeScale";
            this.textEditNameFileChangeScale.Size = new System.Drawing.Size(380, 20);
            this.textEditNameFileChangeScale.TabIndex = 31;
            // 
            // labelControlNameFileChangeSchedules
            // 
            this.labelControlNameFileChangeSchedules.Location = new System.Drawing.Point(12, 157);
            this.labelControlNameFileChangeSchedules.Name = "labelControlNameFileChangeSchedules";
            this.labelControlNameFileChangeSchedules.Text = "Ficheiro de substituições";
            // 
            // textEditNameFileChangeSchedules
            // 
            this.textEditNameFileChangeSchedules.Location = new System.Drawing.Point(260, 154);
            this.textEditNameFileChangeSchedules.Name = "textEditNameFileChangeSchedules";
            this.textEditNameFileChangeSchedules.Size = new System.Drawing.Size(380, 20);
            this.textEditNameFileChangeSchedules.TabIndex = 32;
            // 
            // labelControlNameFileExtraHours
            // 
            this.labelControlNameFileExtraHours.Location = new System.Drawing.Point(12, 185);
            this.labelControlNameFileExtraHours.Name = "labelControlNameFileExtraHours";
            this.labelControlNameFileExtraHours.Text = "Ficheiro de trabalho suplementar";
            // 
            // textEditNameFileExtraHours
            // 
            this.textEditNameFileExtraHours.Location = new System.Drawing.Point(260, 182);
            this.textEditNameFileExtraHours.Name = "textEditNameFileExtraHours";
            this.textEditNameFileExtraHours.Size = new System.Drawing.Size(380, 20);
            this.textEditNameFileExtraHours.TabIndex = 33;
            // 
            // labelControlNameFileIDs
            // 
            this.labelControlNameFileIDs.Location = new System.Drawing.Point(12, 213);
            this.labelControlNameFileIDs.Name = "labelControlNameFileIDs";
            this.labelControlNameFileIDs.Text = "Ficheiro de IDs";
            // 
            // textEditNameFileIDs
            // 
            this.textEditNameFileIDs.Location = new System.Drawing.Point(260, 210);
            this.textEditNameFileIDs.Name = "textEditNameFileIDs";
            this.textEditNameFileIDs.Size = new System.Drawing.Size(380, 20);
            this.textEditNameFileIDs.TabIndex = 34;
            // 
            // labelControlNameFileMoviments
            // 
            this.labelControlNameFileMoviments.Location = new System.Drawing.Point(12, 241);
            this.labelControlNameFileMoviments.Name = "labelControlNameFileMoviments";
            this.labelControlNameFileMoviments.Text = "Ficheiro de marcações";
            // 
            // textEditNameFileMoviments
            // 
            this.textEditNameFileMoviments.Location = new System.Drawing.Point(260, 238);
            this.textEditNameFileMoviments.Name = "textEditNameFileMoviments";
            this.textEditNameFileMoviments.Size = new System.Drawing.Size(380, 20);
            this.textEditNameFileMoviments.TabIndex = 35;
            // 
            // labelControlNameFileNightWork
            // 
            this.labelControlNameFileNightWork.Location = new System.Drawing.Point(12, 269);
            this.labelControlNameFileNightWork.Name = "labelControlNameFileNightWork";
            this.labelControlNameFileNightWork.Text = "Ficheiro de trabalho nocturno";
            // 
            // textEditNameFileNightWork
            // 
            this.textEditNameFileNightWork.Location = new System.Drawing.Point(260, 266);
            this.textEditNameFileNightWork.Name = "textEditNameFileNightWork";
            this.textEditNameFileNightWork.Size = new System.Drawing.Size(380, 20);
            this.textEditNameFileNightWork.TabIndex = 36;
            // 
            // labelControlNameFilePresences
            // 
            this.labelControlNameFilePresences.Location = new System.Drawing.Point(12, 297);
            this.labelControlNameFilePresences.Name = "labelControlNameFilePresences";
            this.labelControlNameFilePresences.Text = "Ficheiro de presenças";
            // 
            // textEditNameFilePresences
            // 
            this.textEditNameFilePresences.Location = new System.Drawing.Point(260, 294);
            this.textEditNameFilePresences.Name = "textEditNameFilePresences";
            this.textEditNameFilePresences.Size = new System.Drawing.Size(380, 20);
            this.textEditNameFilePresences.TabIndex = 37;
            // 
            // labelControlNameFileVacations
            // 
            this.labelControlNameFileVacations.Location = new System.Drawing.Point(12, 325);
            this.labelControlNameFileVacations.Name = "labelControlNameFileVacations";
            this.labelControlNameFileVacations.Text = "Ficheiro de contingentes";
            // 
            // textEditNameFileVacations
            // 
            this.textEditNameFileVacations.Location = new System.Drawing.Point(260, 322);
            this.textEditNameFileVacations.Name = "textEditNameFileVacations";
            this.textEditNameFileVacations.Size = new System.Drawing.Size(380, 20);
            this.textEditNameFileVacations.TabIndex = 38;
            // 
            // labelControlNameFileAbsencesSapAO
            // 
            this.labelControlNameFileAbsencesSapAO.Location = new System.Drawing.Point(12, 353);
            this.labelControlNameFileAbsencesSapAO.Name = "labelControlNameFileAbsencesSapAO";
            this.labelControlNameFileAbsencesSapAO.Text = "Ficheiro de ausências (AO)";
            // 
            // textEditNameFileAbsencesSapAO
            // 
            this.textEditNameFileAbsencesSapAO.Location = new System.Drawing.Point(260, 350);
            this.textEditNameFileAbsencesSapAO.Name = "textEditNameFileAbsencesSapAO";
            this.textEditNameFileAbsencesSapAO.Size = new System.Drawing.Size(380, 20);
            this.textEditNameFileAbsencesSapAO.TabIndex = 39;
            // 
            // labelControlNameFileExtraHoursSapAO
            // 
            this.labelControlNameFileExtraHoursSapAO.Location = new System.Drawing.Point(12, 381);
            this.labelControlNameFileExtraHoursSapAO.Name = "labelControlNameFileExtraHoursSapAO";
            this.labelControlNameFileExtraHoursSapAO.Text = "Ficheiro de trabalho suplementar (AO)";
            // 
            // textEditNameFileExtraHoursSapAO
            // 
            this.textEditNameFileExtraHoursSapAO.Location = new System.Drawing.Point(260, 378);
            this.textEditNameFileExtraHoursSapAO.Name = "textEditNameFileExtraHoursSapAO";
            this.textEditNameFileExtraHoursSapAO.Size = new System.Drawing.Size(380, 20);
            this.textEditNameFileExtraHoursSapAO.TabIndex = 40;
            // 
            // tabPageExports
            // 
            this.tabPageExports.AutoScroll = true;
            this.tabPageExports.Controls.Add(this.labelControlPrimaveraFolderLocation);
            this.tabPageExports.Controls.Add(this.textEditPrimaveraFolderLocation);
            this.tabPageExports.Controls.Add(this.labelControlPrimaveraFilename);
            this.tabPageExports.Controls.Add(this.textEditPrimaveraFilename);
            this.tabPageExports.Controls.Add(this.labelControlExcelLocation);
            this.tabPageExports.Controls.Add(this.textEditExcelLocation);
            this.tabPageExports.Controls.Add(this.labelControlFolderDrarilinExport);
            this.tabPageExports.Controls.Add(this.textEditFolderDrarilinExport);
            this.tabPageExports.Controls.Add(this.labelControlNameFileDrarilin);
            this.tabPageExports.Controls.Add(this.textEditNameFileDrarilin);
            this.tabPageExports.Controls.Add(this.checkEditConvertCardDrarilin);
            this.tabPageExports.Controls.Add(this.labelControlInfosMultiFolderLocation);
            this.tabPageExports.Controls.Add(this.textEditInfosMultiFolderLocation);
            this.tabPageExports.Controls.Add(this.checkEditNeedNetworkCredentials);
            this.tabPageExports.Controls.Add(this.labelControlNetworkCredentialsLogin);
            this.tabPageExports.Controls.Add(this.textEditNetworkCredentialsLogin);
            this.tabPageExports.Controls.Add(this.labelControlNetworkCredentialsPassword);
            this.tabPageExports.Controls.Add(this.textEditNetworkCredentialsPassword);
            this.tabPageExports.Controls.Add(this.labelControlNetworkCredentialsDomain);
            this.tabPageExports.Controls.Add(this.textEditNetworkCredentialsDomain);
            this.tabPageExports.Name = "tabPageExports";
            this.tabPageExports.Text = "Exportações";
            // 
            // labelControlPrimaveraFolderLocation
            // 
            this.labelControlPrimaveraFolderLocation.Location = new System.Drawing.Point(12, 17);
            this.labelControlPrimaveraFolderLocation.Name = "labelControlPrimaveraFolderLocation";
            this.labelControlPrimaveraFolderLocation.Text = "Pasta Primavera";
            // 
            // textEditPrimaveraFolderLocation
            // 
            this.textEditPrimaveraFolderLocation.Location = new System.Drawing.Point(260, 14);
            this.textEditPrimaveraFolderLocation.Name = "textEditPrimaveraFolderLocation";
            this.textEditPrimaveraFolderLocation.Size = new System.Drawing.Size(380, 20);
            this.textEditPrimaveraFolderLocation.TabIndex = 41;
            // 
            // labelControlPrimaveraFilename
            // 
            this.labelControlPrimaveraFilename.Location = new System.Drawing.Point(12, 45);
            this.labelControlPrimaveraFilename.Name = "labelControlPrimaveraFilename";
            this.labelControlPrimaveraFilename.Text = "Ficheiro Primavera";
            // 
            // textEditPrimaveraFilename
            // 
            this.textEditPrimaveraFilename.Location = new System.Drawing.Point(260, 42);
            this.textEditPrimaveraFilename.Name = "textEditPrimaveraFilename";
            this.textEditPrimaveraFilename.Size = new System.Drawing.Size(380, 20);
            this.textEditPrimaveraFilename.TabIndex = 42;
            // 
            // labelControlExcelLocation
            // 
            this.labelControlExcelLocation.Location = new System.Drawing.Point(12, 73);
            this.labelControlExcelLocation.Name = "labelControlExcelLocation";
            this.labelControlExcelLocation.Text = "Pasta Excel";
            // 
            // textEditExcelLocation
            // 
            this.textEditExcelLocation.Location = new System.Drawing.Point(260, 70);
            this.textEditExcelLocation.Name = "textEditExcelLocation";
            this.textEditExcelLocation.Size = new System.Drawing.Size(380, 20);
            this.textEditExcelLocation.TabIndex = 43;
            // 
            // labelControlFolderDrarilinExport
            // 
            this.labelControlFolderDrarilinExport.Location = new System.Drawing.Point(12, 101);
            this.labelControlFolderDrarilinExport.Name = "labelControlFolderDrarilinExport";
            this.labelControlFolderDrarilinExport.Text = "Pasta Drarilin";
            // 
            // textEditFolderDrarilinExport
            // 
            this.textEditFolderDrarilinExport.Location = new System.Drawing.Point(260, 98);
            this.textEditFolderDrarilinExport.Name = "textEditFolderDrarilinExport";
            this.textEditFolderDrarilinExport.Size = new System.Drawing.Size(380, 20);
            this.textEditFolderDrarilinExport.TabIndex = 44;
            // 
            // labelControlNameFileDrarilin
            // 
            this.labelControlNameFileDrarilin.Location = new System.Drawing.Point(12, 129);
            this.labelControlNameFileDrarilin.Name = "labelControlNameFileDrarilin";
            this.labelControlNameFileDrarilin.Text = "Ficheiro Drarilin";
            // 
            // textEditNameFileDrarilin
            // 
            this.textEditNameFileDrarilin.Location = new System.Drawing.Point(260, 126);
            this.textEditNameFileDrarilin.Name = "textEditNameFileDrarilin";
            this.textEditNameFileDrarilin.Size = new System.Drawing.Size(380, 20);
            this.textEditNameFileDrarilin.TabIndex = 45;
            // 
            // checkEditConvertCardDrarilin
            // 
            this.checkEditConvertCardDrarilin.Location = new System.Drawing.Point(12, 154);
            this.checkEditConvertCardDrarilin.Name = "checkEditConvertCardDrarilin";
            this.checkEditConvertCardDrarilin.Size = new System.Drawing.Size(600, 20);
            this.checkEditConvertCardDrarilin.TabIndex = 46;
            this.checkEditConvertCardDrarilin.Text = "Converter cartão Drarilin";
            // 
            // labelControlInfosMultiFolderLocation
            // 
            this.labelControlInfosMultiFolderLocation.Location = new System.Drawing.Point(12, 185);
            this.labelControlInfosMultiFolderLocation.Name = "labelControlInfosMultiFolderLocation";
            this.labelControlInfosMultiFolderLocation.Text = "Pasta INFOS MULTI";
            // 
            // textEditInfosMultiFolderLocation
            // 
            this.textEditInfosMultiFolderLocation.Location = new System.Drawing.Point(260, 182);
            this.textEditInfosMultiFolderLocation.Name = "textEditInfosMultiFolderLocation";
            this.textEditInfosMultiFolderLocation.Size = new System.Drawing.Size(380, 20);
            this.textEditInfosMultiFolderLocation.TabIndex = 47;
            // 
            // checkEditNeedNetworkCredentials
            // 
            this.checkEditNeedNetworkCredentials.Location = new System.Drawing.Point(12, 210);
            this.checkEditNeedNetworkCredentials.Name = "checkEditNeedNetworkCredentials";
            this.checkEditNeedNetworkCredentials.Size = new System.Drawing.Size(600, 20);
            this.checkEditNeedNetworkCredentials.TabIndex = 48;
            this.checkEditNeedNetworkCredentials.Text = "Usar credenciais de rede";
            // 
            // labelControlNetworkCredentialsLogin
            // 
            this.labelControlNetworkCredentialsLogin.Location = new System.Drawing.Point(12, 241);
            this.labelControlNetworkCredentialsLogin.Name = "labelControlNetworkCredentialsLogin";
            this.labelControlNetworkCredentialsLogin.Text = "Utilizador de rede";
            // 
            // textEditNetworkCredentialsLogin
            // 
            this.textEditNetworkCredentialsLogin.Location = new System.Drawing.Point(260, 238);
            this.textEditNetworkCredentialsLogin.Name = "textEditNetworkCredentialsLogin";
            this.textEditNetworkCredentialsLogin.Size = new System.Drawing.Size(380, 20);
            this.textEditNetworkCredentialsLogin.TabIndex = 49;
            // 
            // labelControlNetworkCredentialsPassword
            // 
            this.labelControlNetworkCredentialsPassword.Location = new System.Drawing.Point(12, 269);
            this.labelControlNetworkCredentialsPassword.Name = "labelControlNetworkCredentialsPassword";
            this.labelControlNetworkCredentialsPassword.Text = "Palavra-passe de rede";
            // 
            // textEditNetworkCredentialsPassword
            // 
            this.textEditNetworkCredentialsPassword.Location = new System.Drawing.Point(260, 266);
            this.textEditNetworkCredentialsPassword.Name = "textEditNetworkCredentialsPassword";
            this.textEditNetworkCredentialsPassword.Size = new System.Drawing.Size(380, 20);
            this.textEditNetworkCredentialsPassword.TabIndex = 50;
            this.textEditNetworkCredentialsPassword.Properties.UseSystemPasswordChar = true;
            // 
            // labelControlNetworkCredentialsDomain
            // 
            this.labelControlNetworkCredentialsDomain.Location = new System.Drawing.Point(12, 297);
            this.labelControlNetworkCredentialsDomain.Name = "labelControlNetworkCredentialsDomain";
            this.labelControlNetworkCredentialsDomain.Text = "Domínio";
            // 
            // textEditNetworkCredentialsDomain
            // 
            this.textEditNetworkCredentialsDomain.Location = new System.Drawing.Point(260, 294);
            this.textEditNetworkCredentialsDomain.Name = "textEditNetworkCredentialsDomain";
            this.textEditNetworkCredentialsDomain.Size = new System.Drawing.Size(380, 20);
            this.textEditNetworkCredentialsDomain.TabIndex = 51;
            // 
            // tabPageEticadata
            // 
            this.tabPageEticadata.AutoScroll = true;
            this.tabPageEticadata.Controls.Add(this.labelControlURLLogin);
            this.tabPageEticadata.Controls.Add(this.textEditURLLogin);
            this.tabPageEticadata.Controls.Add(this.labelControlURLOpenCompany);
            this.tabPageEticadata.Controls.Add(this.textEditURLOpenCompany);
            this.tabPageEticadata.Controls.Add(this.labelControlURLGetTasks);
            this.tabPageEticadata.Controls.Add(this.textEditURLGetTasks);
            this.tabPageEticadata.Controls.Add(this.labelControlURLGetTasksByID);
            this.tabPageEticadata.Controls.Add(this.textEditURLGetTasksByID);
            this.tabPageEticadata.Controls.Add(this.labelControlURLUpdateState);
            this.tabPageEticadata.Controls.Add(this.textEditURLUpdateState);
            this.tabPageEticadata.Controls.Add(this.labelControlURLFinish);
            this.tabPageEticadata.Controls.Add(this.textEditURLFinish);
            this.tabPageEticadata.Controls.Add(this.labelControlURLLogout);
            this.tabPageEticadata.Controls.Add(this.textEditURLLogout);
            this.tabPageEticadata.Controls.Add(this.labelControlEticadataLogin);
            this.tabPageEticadata.Controls.Add(this.textEditEticadataLogin);
            this.tabPageEticadata.Controls.Add(this.labelControlEticadataPassword);
            this.tabPageEticadata.Controls.Add(this.textEditEticadataPassword);
            this.tabPageEticadata.Controls.Add(this.labelControlEticadataLanguage);
            this.tabPageEticadata.Controls.Add(this.textEditEticadataLanguage);
            this.tabPageEticadata.Controls.Add(this.labelControlEticadataServer);
            this.tabPageEticadata.Controls.Add(this.textEditEticadataServer);
            this.tabPageEticadata.Controls.Add(this.labelControlEticadataSystem);
            this.tabPageEticadata.Controls.Add(this.textEditEticadataSystem);
            this.tabPageEticadata.Controls.Add(this.labelControlEticadataCompany);
            this.tabPageEticadata.Controls.Add(this.textEditEticadataCompany);
            this.tabPageEticadata.Controls.Add(this.labelControlEticadataExercise);
            this.tabPageEticadata.Controls.Add(this.textEditEticadataExercise);
            this.tabPageEticadata.Controls.Add(this.labelControlEticadataSection);
            this.tabPageEticadata.Controls.Add(this.textEditEticadataSection);
            this.tabPageEticadata.Controls.Add(this.labelControlURLGop);
            this.tabPageEticadata.Controls.Add(this.textEditURLGop);
            this.tabPageEticadata.Controls.Add(this.labelControlURLGopEmployees);
            this.tabPageEticadata.Controls.Add(this.textEditURLGopEmployees);
            this.tabPageEticadata.Controls.Add(this.labelControlURLEmployees);
            this.tabPageEticadata.Controls.Add(this.textEditURLEmployees);
            this.tabPageEticadata.Name = "tabPageEticadata";
            this.tabPageEticadata.Text = "Eticadata / GOP";
            // 
            // labelControlURLLogin
            // 
            this.labelControlURLLogin.Location = new System.Drawing.Point(12, 17);
            this.labelControlURLLogin.Name = "labelControlURLLogin";
            this.labelControlURLLogin.Text = "URL Login";
            // 
            // textEditURLLogin
            // 
            this.textEditURLLogin.Location = new System.Drawing.Point(260, 14);
            this.textEditURLLogin.Name = "textEditURLLogin";
            this.textEditURLLogin.Size = new System.Drawing.Size(380, 20);
            this.textEditURLLogin.TabIndex = 52;
            // 
            // labelControlURLOpenCompany
            // 
            this.labelControlURLOpenCompany.Location = new System.Drawing.Point(12, 45);
            this.labelControlURLOpenCompany.Name = "labelControlURLOpenCompany";
            this.labelControlURLOpenCompany.Text = "URL OpenCompany";
            // 
            // textEditURLOpenCompany
            // 
            this.textEditURLOpenCompany.Location = new System.Drawing.Point(260, 42);
            this.textEditURLOpenCompany.Name = "textEditURLOpenCompany";
            this.textEditURLOpenCompany.Size = new System.Drawing.Size(380, 20);
            this.textEditURLOpenCompany.TabIndex = 53;
            // 
            // labelControlURLGetTasks
            // 
            this.labelControlURLGetTasks.Location = new System.Drawing.Point(12, 73);
            this.labelControlURLGetTasks.Name = "labelControlURLGetTasks";
            this.labelControlURLGetTasks.Text = "URL GetTasks";
            // 
            // textEditURLGetTasks
            // 
            this.textEditURLGetTasks.Location = new System.Drawing.Point(260, 70);
            this.textEditURLGetTasks.Name = "textEditURLGetTasks";
            this.textEditURLGetTasks.Size = new System.Drawing.Size(380, 20);
            this.textEditURLGetTasks.TabIndex = 54;
            // 
            // labelControlURLGetTasksByID
            // 
            this.labelControlURLGetTasksByID.Location = new System.Drawing.Point(12, 101);
            this.labelControlURLGetTasksByID.Name = "labelControlURLGetTasksByID";
            this.labelControlURLGetTasksByID.Text = "URL GetTasksByID";
            // 
            // textEditURLGetTasksByID
            // 
            this.textEditURLGetTasksByID.Location = new System.Drawing.Point(260, 98);
            this.textEditURLGetTasksByID.Name = "textEditURLGetTasksByID";
            this.textEditURLGetTasksByID.Size = new System.Drawing.Size(380, 20);
            this.textEditURLGetTasksByID.TabIndex = 55;
            // 
            // labelControlURLUpdateState
            // 
            this.labelControlURLUpdateState.Location = new System.Drawing.Point(12, 129);
            this.labelControlURLUpdateState.Name = "labelControlURLUpdateState";
            this.labelControlURLUpdateState.Text = "URL UpdateState";
            // 
            // textEditURLUpdateState
            // 
            this.textEditURLUpdateState.Location = new System.Drawing.Point(260, 126);
            this.textEditURLUpdateState.Name = "textEditURLUpdateState";
            this.textEditURLUpdateState.Size = new System.Drawing.Size(380, 20);
            this.textEditURLUpdateState.TabIndex = 56;
            // 
            // labelControlURLFinish
            // 
            this.labelControlURLFinish.Location = new System.Drawing.Point(12, 157);
            this.labelControlURLFinish.Name = "labelControlURLFinish";
            this.labelControlURLFinish.Text = "URL Finish";
            // 
            // textEditURLFinish
            // 
            this.textEditURLFinish.Location = new System.Drawing.Point(260, 154);
            this.textEditURLFinish.Name = "textEditURLFinish";
            this.textEditURLFinish.Size = new System.Drawing.Size(380, 20);
            this.textEditURLFinish.TabIndex = 57;
            // 
            // labelControlURLLogout
            // 
            this.labelControlURLLogout.Location = new System.Drawing.Point(12, 185);
            this.labelControlURLLogout.Name = "labelControlURLLogout";
            this.labelControlURLLogout.Text = "URL Logout";
            // 
            // textEditURLLogout
            // 
            this.textEditURLLogout.Location = new System.Drawing.Point(260, 182);
            this.textEditURLLogout.Name = "textEditURLLogout";
            this.textEditURLLogout.Size = new System.Drawing.Size(380, 20);
            this.textEditURLLogout.TabIndex = 58;
            // 
            // labelControlEticadataLogin
            // 
            this.labelControlEticadataLogin.Location = new System.Drawing.Point(12, 213);
            this.labelControlEticadataLogin.Name = "labelControlEticadataLogin";
            this.labelControlEticadataLogin.Text = "Utilizador";
            // 
            // textEditEticadataLogin
            // 
            this.textEditEticadataLogin.Location = new System.Drawing.Point(260, 210);
            this.textEditEticadataLogin.Name = "textEditEticadataLogin";
            this.textEditEticadataLogin.Size = new System.Drawing.Size(380, 20);
            this.textEditEticadataLogin.TabIndex = 59;
            // 
            // labelControlEticadataPassword
            // 
            this.labelControlEticadataPassword.Location = new System.Drawing.Point(12, 241);
            this.labelControlEticadataPassword.Name = "labelControlEticadataPassword";
            this.labelControlEticadataPassword.Text = "Palavra-passe";
            // 
            // textEditEticadataPassword
            // 
            this.textEditEticadataPassword.Location = new System.Drawing.Point(260, 238);
            this.textEditEticadataPassword.Name = "textEditEticadataPassword";
            this.textEditEticadataPassword.Size = new System.Drawing.Size(380, 20);
            this.textEditEticadataPassword.TabIndex = 60;
            this.textEditEticadataPassword.Properties.UseSystemPasswordChar = true;
            // 
            // labelControlEticadataLanguage
            // 
            this.labelControlEticadataLanguage.Location = new System.Drawing.Point(12, 269);
            this.labelControlEticadataLanguage.Name = "labelControlEticadataLanguage";
            this.labelControlEticadataLanguage.Text = "Idioma";
            // 
            // textEditEticadataLanguage
            // 
            this.textEditEticadataLanguage.Location = new System.Drawing.Point(260, 266);
            this.textEditEticadataLanguage.Name = "textEditEticadataLanguage";
            this.textEditEticadataLanguage.Size = new System.Drawing.Size(380, 20);
            this.textEditEticadataLanguage.TabIndex = 61;
            // 
            // labelControlEticadataServer
            // 
            this.labelControlEticadataServer.Location = new System.Drawing.Point(12, 297);
            this.labelControlEticadataServer.Name = "labelControlEticadataServer";
            this.labelControlEticadataServer.Text = "Servidor";
            // 
            // textEditEticadataServer
            // 
            this.textEditEticadataServer.Location = new System.Drawing.Point(260, 294);
            this.textEditEticadataServer.Name = "textEditEticadataServer";
            this.textEditEticadataServer.Size = new System.Drawing.Size(380, 20);
            this.textEditEticadataServer.TabIndex = 62;
            // 
            // labelControlEticadataSystem
            // 
            this.labelControlEticadataSystem.Location = new System.Drawing.Point(12, 325);
            this.labelControlEticadataSystem.Name = "labelControlEticadataSystem";
            this.labelControlEticadataSystem.Text = "Sistema";
            // 
            // textEditEticadataSystem
            // 
            this.textEditEticadataSystem.Location = new System.Drawing.Point(260, 322);
            this.textEditEticadataSystem.Name = "textEditEticadataSystem";
            this.textEditEticadataSystem.Size = new System.Drawing.Size(380, 20);
            this.textEditEticadataSystem.TabIndex = 63;
            // 
            // labelControlEticadataCompany
            // 
            this.labelControlEticadataCompany.Location = new System.Drawing.Point(12, 353);
            this.labelControlEticadataCompany.Name = "labelControlEticadataCompany";
            this.labelControlEticadataCompany.Text = "Empresa";
            // 
            // textEditEticadataCompany
            // 
            this.textEditEticadataCompany.Location = new System.Drawing.Point(260, 350);
            this.textEditEticadataCompany.Name = "textEditEticadataCompany";
            this.textEditEticadataCompany.Size = new System.Drawing.Size(380, 20);
            this.textEditEticadataCompany.TabIndex = 64;
            // 
            // labelControlEticadataExercise
            // 
            this.labelControlEticadataExercise.Location = new System.Drawing.Point(12, 381);
            this.labelControlEticadataExercise.Name = "labelControlEticadataExercise";
            this.labelControlEticadataExercise.Text = "Exercício";
            // 
            // textEditEticadataExercise
            // 
            this.textEditEticadataExercise.Location = new System.Drawing.Point(260, 378);
            this.textEditEticadataExercise.Name = "textEditEticadataExercise";
            this.textEditEticadataExercise.Size = new System.Drawing.Size(380, 20);
            this.textEditEticadataExercise.TabIndex = 65;
            // 
            // labelControlEticadataSection
            // 
            this.labelControlEticadataSection.Location = new System.Drawing.Point(12, 409);
            this.labelControlEticadataSection.Name = "labelControlEticadataSection";
            this.labelControlEticadataSection.Text = "Secção";
            // 
            // textEditEticadataSection
            // 
            this.textEditEticadataSection.Location = new System.Drawing.Point(260, 406);
            this.textEditEticadataSection.Name = "textEditEticadataSection";
            this.textEditEticadataSection.Size = new System.Drawing.Size(380, 20);
            this.textEditEticadataSection.TabIndex = 66;
            // 
            // labelControlURLGop
            // 
            this.labelControlURLGop.Location = new System.Drawing.Point(12, 437);
            this.labelControlURLGop.Name = "labelControlURLGop";
            this.labelControlURLGop.Text = "URL GOP";
            // 
            // textEditURLGop
            // 
            this.textEditURLGop.Location = new System.Drawing.Point(260, 434);
            this.textEditURLGop.Name = "textEditURLGop";
            this.textEditURLGop.Size = new System.Drawing.Size(380, 20);
            this.textEditURLGop.TabIndex = 67;
            // 
            // labelControlURLGopEmployees
            // 
            this.labelControlURLGopEmployees.Location = new System.Drawing.Point(12, 465);
            this.labelControlURLGopEmployees.Name = "labelControlURLGopEmployees";
            this.labelControlURLGopEmployees.Text = "URL GOP funcionários";
            // 
            // textEditURLGopEmployees
            // 
            this.textEditURLGopEmployees.Location = new System.Drawing.Point(260, 462);
            this.textEditURLGopEmployees.Name = "textEditURLGopEmployees";
            this.textEditURLGopEmployees.Size = new System.Drawing.Size(380, 20);
            this.textEditURLGopEmployees.TabIndex = 68;
            // 
            // labelControlURLEmployees
            // 
            this.labelControlURLEmployees.Location = new System.Drawing.Point(12, 493);
            this.labelControlURLEmployees.Name = "labelControlURLEmployees";
            this.labelControlURLEmployees.Text = "URL funcionários";
            // 
            // textEditURLEmployees
            // 
            this.textEditURLEmployees.Location = new System.Drawing.Point(260, 490);
            this.textEditURLEmployees.Name = "textEditURLEmployees";
            this.textEditURLEmployees.Size = new System.Drawing.Size(380, 20);
            this.textEditURLEmployees.TabIndex = 69;
            // 
            // tabPageSms
            // 
            this.tabPageSms.AutoScroll = true;
            this.tabPageSms.Controls.Add(this.checkEditProccessReceivedSMS);
            this.tabPageSms.Controls.Add(this.labelControlClientSMS);
            this.tabPageSms.Controls.Add(this.textEditClientSMS);
            this.tabPageSms.Controls.Add(this.labelControlURLSgmApi);
            this.tabPageSms.Controls.Add(this.textEditURLSgmApi);
            this.tabPageSms.Controls.Add(this.labelControlHydraSgmServer);
            this.tabPageSms.Controls.Add(this.textEditHydraSgmServer);
            this.tabPageSms.Controls.Add(this.labelControlHydraSgmDataBase);
            this.tabPageSms.Controls.Add(this.textEditHydraSgmDataBase);
            this.tabPageSms.Controls.Add(this.labelControlHydraSgmLogin);
            this.tabPageSms.Controls.Add(this.textEditHydraSgmLogin);
            this.tabPageSms.Controls.Add(this.labelControlHydraSgmPassword);
            this.tabPageSms.Controls.Add(this.textEditHydraSgmPassword);
            this.tabPageSms.Name = "tabPageSms";
            this.tabPageSms.Text = "SMS / SGM";
            // 
            // checkEditProccessReceivedSMS
            // 
            this.checkEditProccessReceivedSMS.Location = new System.Drawing.Point(12, 14);
            this.checkEditProccessReceivedSMS.Name = "checkEditProccessReceivedSMS";
            this.checkEditProccessReceivedSMS.Size = new System.Drawing.Size(600, 20);
            this.checkEditProccessReceivedSMS.TabIndex = 70;
            this.checkEditProccessReceivedSMS.Text = "Processar SMS recebidos";
            // 
            // labelControlClientSMS
            // 
            this.labelControlClientSMS.Location = new System.Drawing.Point(12, 45);
            this.labelControlClientSMS.Name = "labelControlClientSMS";
            this.labelControlClientSMS.Text = "Cliente SMS";
            // 
            // textEditClientSMS
            // 
            this.textEditClientSMS.Location = new System.Drawing.Point(260, 42);
            this.textEditClientSMS.Name = "textEditClientSMS";
            this.textEditClientSMS.Size = new System.Drawing.Size(380, 20);
            this.textEditClientSMS.TabIndex = 71;
            // 
            // labelControlURLSgmApi
            // 
            this.labelControlURLSgmApi.Location = new System.Drawing.Point(12, 73);
            this.labelControlURLSgmApi.Name = "labelControlURLSgmApi";
            this.labelControlURLSgmApi.Text = "URL API SGM";
            // 
            // textEditURLSgmApi
            // 
            this.textEditURLSgmApi.Location = new System.Drawing.Point(260, 70);
            this.textEditURLSgmApi.Name = "textEditURLSgmApi";
            this.textEditURLSgmApi.Size = new System.Drawing.Size(380, 20);
            this.textEditURLSgmApi.TabIndex = 72;
            // 
            // labelControlHydraSgmServer
            // 
            this.labelControlHydraSgmServer.Location = new System.Drawing.Point(12, 101);
            this.labelControlHydraSgmServer.Name = "labelControlHydraSgmServer";
            this.labelControlHydraSgmServer.Text = "Servidor Hydra SGM";
            // 
            // textEditHydraSgmServer
            // 
            this.textEditHydraSgmServer.Location = new System.Drawing.Point(260, 98);
            this.textEditHydraSgmServer.Name = "textEditHydraSgmServer";
            this.textEditHydraSgmServer.Size = new System.Drawing.Size(380, 20);
            this.textEditHydraSgmServer.TabIndex = 73;
            // 
            // labelControlHydraSgmDataBase
            // 
            this.labelControlHydraSgmDataBase.Location = new System.Drawing.Point(12, 129);
            this.labelControlHydraSgmDataBase.Name = "labelControlHydraSgmDataBase";
            this.labelControlHydraSgmDataBase.Text = "Base de dados Hydra SGM";
            // 
            // textEditHydraSgmDataBase
            // 
            this.textEditHydraSgmDataBase.Location = new System.Drawing.Point(260, 126);
            this.textEditHydraSgmDataBase.Name = "textEditHydraSgmDataBase";
            this.textEditHydraSgmDataBase.Size = new System.Drawing.Size(380, 20);
            this.textEditHydraSgmDataBase.TabIndex = 74;
            // 
            // labelControlHydraSgmLogin
            // 
            this.labelControlHydraSgmLogin.Location = new System.Drawing.Point(12, 157);
            this.labelControlHydraSgmLogin.Name = "labelControlHydraSgmLogin";
            this.labelControlHydraSgmLogin.Text = "Utilizador Hydra SGM";
            // 
            // textEditHydraSgmLogin
            // 
            this.textEditHydraSgmLogin.Location = new System.Drawing.Point(260, 154);
            this.textEditHydraSgmLogin.Name = "textEditHydraSgmLogin";
            this.textEditHydraSgmLogin.Size = new System.Drawing.Size(380, 20);
            this.textEditHydraSgmLogin.TabIndex = 75;
            // 
            // labelControlHydraSgmPassword
            // 
            this.labelControlHydraSgmPassword.Location = new System.Drawing.Point(12, 185);
            this.labelControlHydraSgmPassword.Name = "labelControlHydraSgmPassword";
            this.labelControlHydraSgmPassword.Text = "Palavra-passe Hydra SGM";
            // 
            // textEditHydraSgmPassword
            // 
            this.textEditHydraSgmPassword.Location = new System.Drawing.Point(260, 182);
            this.textEditHydraSgmPassword.Name = "textEditHydraSgmPassword";
            this.textEditHydraSgmPassword.Size = new System.Drawing.Size(380, 20);
            this.textEditHydraSgmPassword.TabIndex = 76;
            this.textEditHydraSgmPassword.Properties.UseSystemPasswordChar = true;
            // 
            // panelControlButtons
            // 
            this.panelControlButtons.Controls.Add(this.simpleButtonOk);
            this.panelControlButtons.Controls.Add(this.simpleButtonClose);
            this.panelControlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControlButtons.Name = "panelControlButtons";
            this.panelControlButtons.Size = new System.Drawing.Size(684, 44);
            // 
            // simpleButtonOk
            // 
            this.simpleButtonOk.Location = new System.Drawing.Point(476, 10);
            this.simpleButtonOk.Name = "simpleButtonOk";
            this.simpleButtonOk.Size = new System.Drawing.Size(95, 24);
            this.simpleButtonOk.TabIndex = 100;
            this.simpleButtonOk.Text = "OK";
            this.simpleButtonOk.Click += new System.EventHandler(this.simpleButtonOk_Click);
            // 
            // simpleButtonClose
            // 
            this.simpleButtonClose.Location = new System.Drawing.Point(577, 10);
            this.simpleButtonClose.Name = "simpleButtonClose";
            this.simpleButtonClose.Size = new System.Drawing.Size(95, 24);
            this.simpleButtonClose.TabIndex = 101;
            this.simpleButtonClose.Text = "Fechar";
            this.simpleButtonClose.Click += new System.EventHandler(this.simpleButtonClose_Click);
            // 
            // FormSettings
            // 
            this.ClientSize = new System.Drawing.Size(684, 561);
            this.Controls.Add(this.tabControlSettings);
            this.Controls.Add(this.panelControlButtons);
            this.Name = "FormSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Configuração do serviço";
            this.Load += new System.EventHandler(this.FormSettings_Load);
            this.tabControlSettings.ResumeLayout(false);
            this.panelControlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabControlSettings;
        private System.Windows.Forms.TabPage tabPageDatabase;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private System.Windows.Forms.TabPage tabPageService;
        private System.Windows.Forms.TabPage tabPageSap;
        private System.Windows.Forms.TabPage tabPageExports;
        private System.Windows.Forms.TabPage tabPageEticadata;
        private System.Windows.Forms.TabPage tabPageSms;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditTypeDatabase;
        private DevExpress.XtraEditors.TextEdit textEditServer;
        private DevExpress.XtraEditors.TextEdit textEditDatabase;
        private DevExpress.XtraEditors.TextEdit textEditLogin;
        private DevExpress.XtraEditors.TextEdit textEditPassword;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditLanguage;
        private DevExpress.XtraEditors.TextEdit textEditPortalUrl;
        private DevExpress.XtraEditors.TextEdit textEditPictures;
        private DevExpress.XtraEditors.TextEdit textEditPathSaveBackupFiles;
        private DevExpress.XtraEditors.TextEdit textEditSaveReportsFiles;
        private DevExpress.XtraEditors.CheckEdit checkEditCustomSMTPRelay;
        private DevExpress.XtraEditors.CheckEdit checkEditSendAttachEmails;
        private DevExpress.XtraEditors.CheckEdit checkEditSendEmailsInHtml;
        private DevExpress.XtraEditors.CheckEdit checkEditForceAbort;
        private DevExpress.XtraEditors.SpinEdit spinEditTimeToKillThread;
        private DevExpress.XtraEditors.CheckEdit checkEditCheckPing;
        private DevExpress.XtraEditors.CheckEdit checkEditOnlyTimeDevices;
        private DevExpress.XtraEditors.CheckEdit checkEditNeedToProcessPlayAlarm;
        private DevExpress.XtraEditors.CheckEdit checkEditNeedToProcessEmployeesDeleted;
        private DevExpress.XtraEditors.CheckEdit checkEditCloseDays;
        private DevExpress.XtraEditors.CheckEdit checkEditNeedToProcessNotTratedMoviments;
        private DevExpress.XtraEditors.CheckEdit checkEditNeedToProcessNotTratedTaskMoviments;
        private DevExpress.XtraEditors.SpinEdit spinEditToleranceToSendSMS;
        private DevExpress.XtraEditors.CheckEdit checkEditMovimentsWithouTreatment;
        private DevExpress.XtraEditors.CheckEdit checkEditMovimentsByCreatedAt;
        private DevExpress.XtraEditors.CheckEdit checkEditImportMovementsBeforeExport;
        private DevExpress.XtraEditors.CheckEdit checkEditNeedToProcessSAPWS;
        private DevExpress.XtraEditors.TextEdit textEditFolderSAPIn;
        private DevExpress.XtraEditors.TextEdit textEditFolderSAPOut;
        private DevExpress.XtraEditors.TextEdit textEditNameFileAbsences;
        private DevExpress.XtraEditors.TextEdit textEditNameFileChangeScale;
        private DevExpress.XtraEditors.TextEdit textEditNameFileChangeSchedules;
        private DevExpress.XtraEditors.TextEdit textEditNameFileExtraHours;
        private DevExpress.XtraEditors.TextEdit textEditNameFileIDs;
        private DevExpress.XtraEditors.TextEdit textEditNameFileMoviments;
        private DevExpress.XtraEditors.TextEdit textEditNameFileNightWork;
        private DevExpress.XtraEditors.TextEdit textEditNameFilePresences;
        private DevExpress.XtraEditors.TextEdit textEditNameFileVacations;
        private DevExpress.XtraEditors.TextEdit textEditNameFileAbsencesSapAO;
        private DevExpress.XtraEditors.TextEdit textEditNameFileExtraHoursSapAO;
        private DevExpress.XtraEditors.TextEdit textEditPrimaveraFolderLocation;
        private DevExpress.XtraEditors.TextEdit textEditPrimaveraFilename;
        private DevExpress.XtraEditors.TextEdit textEditExcelLocation;
        private DevExpress.XtraEditors.TextEdit textEditFolderDrarilinExport;
        private DevExpress.XtraEditors.TextEdit textEditNameFileDrarilin;
        private DevExpress.XtraEditors.CheckEdit checkEditConvertCardDrarilin;
        private DevExpress.XtraEditors.TextEdit textEditInfosMultiFolderLocation;
        private DevExpress.XtraEditors.CheckEdit checkEditNeedNetworkCredentials;
        private DevExpress.XtraEditors.TextEdit textEditNetworkCredentialsLogin;
        private DevExpress.XtraEditors.TextEdit textEditNetworkCredentialsPassword;
        private DevExpress.XtraEditors.TextEdit textEditNetworkCredentialsDomain;
        private DevExpress.XtraEditors.TextEdit textEditURLLogin;
        private DevExpress.XtraEditors.TextEdit textEditURLOpenCompany;
        private DevExpress.XtraEditors.TextEdit textEditURLGetTasks;
        private DevExpress.XtraEditors.TextEdit textEditURLGetTasksByID;
        private DevExpress.XtraEditors.TextEdit textEditURLUpdateState;
        private DevExpress.XtraEditors.TextEdit textEditURLFinish;
        private DevExpress.XtraEditors.TextEdit textEditURLLogout;
        private DevExpress.XtraEditors.TextEdit textEditEticadataLogin;
        private DevExpress.XtraEditors.TextEdit textEditEticadataPassword;
        private DevExpress.XtraEditors.TextEdit textEditEticadataLanguage;
        private DevExpress.XtraEditors.TextEdit textEditEticadataServer;
        private DevExpress.XtraEditors.TextEdit textEditEticadataSystem;
        private DevExpress.XtraEditors.TextEdit textEditEticadataCompany;
        private DevExpress.XtraEditors.TextEdit textEditEticadataExercise;
        private DevExpress.XtraEditors.TextEdit textEditEticadataSection;
        private DevExpress.XtraEditors.TextEdit textEditURLGop;
        private DevExpress.XtraEditors.TextEdit textEditURLGopEmployees;
        private DevExpress.XtraEditors.TextEdit textEditURLEmployees;
        private DevExpress.XtraEditors.CheckEdit checkEditProccessReceivedSMS;
        private DevExpress.XtraEditors.TextEdit textEditClientSMS;
        private DevExpress.XtraEditors.TextEdit textEditURLSgmApi;
        private DevExpress.XtraEditors.TextEdit textEditHydraSgmServer;
        private DevExpress.XtraEditors.TextEdit textEditHydraSgmDataBase;
        private DevExpress.XtraEditors.TextEdit textEditHydraSgmLogin;
        private DevExpress.XtraEditors.TextEdit textEditHydraSgmPassword;
        private DevExpress.XtraEditors.LabelControl labelControlTypeDatabase;
        private DevExpress.XtraEditors.LabelControl labelControlServer;
        private DevExpress.XtraEditors.LabelControl labelControlDatabase;
        private DevExpress.XtraEditors.LabelControl labelControlLogin;
        private DevExpress.XtraEditors.LabelControl labelControlPassword;
        private DevExpress.XtraEditors.LabelControl labelControlLanguage;
        private DevExpress.XtraEditors.LabelControl labelControlPortalUrl;
        private DevExpress.XtraEditors.LabelControl labelControlPictures;
        private DevExpress.XtraEditors.LabelControl labelControlPathSaveBackupFiles;
        private DevExpress.XtraEditors.LabelControl labelControlSaveReportsFiles;
        private DevExpress.XtraEditors.LabelControl labelControlTimeToKillThread;
        private DevExpress.XtraEditors.LabelControl labelControlToleranceToSendSMS;
        private DevExpress.XtraEditors.LabelControl labelControlFolderSAPIn;
        private DevExpress.XtraEditors.LabelControl labelControlFolderSAPOut;
        private DevExpress.XtraEditors.LabelControl labelControlNameFileAbsences;
        private DevExpress.XtraEditors.LabelControl labelControlNameFileChangeScale;
        private DevExpress.XtraEditors.LabelControl labelControlNameFileChangeSchedules;
        private DevExpress.XtraEditors.LabelControl labelControlNameFileExtraHours;
        private DevExpress.XtraEditors.LabelControl labelControlNameFileIDs;
        private DevExpress.XtraEditors.LabelControl labelControlNameFileMoviments;
        private DevExpress.XtraEditors.LabelControl labelControlNameFileNightWork;
        private DevExpress.XtraEditors.LabelControl labelControlNameFilePresences;
        private DevExpress.XtraEditors.LabelControl labelControlNameFileVacations;
        private DevExpress.XtraEditors.LabelControl labelControlNameFileAbsencesSapAO;
        private DevExpress.XtraEditors.LabelControl labelControlNameFileExtraHoursSapAO;
        private DevExpress.XtraEditors.LabelControl labelControlPrimaveraFolderLocation;
        private DevExpress.XtraEditors.LabelControl labelControlPrimaveraFilename;
        private DevExpress.XtraEditors.LabelControl labelControlExcelLocation;
        private DevExpress.XtraEditors.LabelControl labelControlFolderDrarilinExport;
        private DevExpress.XtraEditors.LabelControl labelControlNameFileDrarilin;
        private DevExpress.XtraEditors.LabelControl labelControlInfosMultiFolderLocation;
        private DevExpress.XtraEditors.LabelControl labelControlNetworkCredentialsLogin;
        private DevExpress.XtraEditors.LabelControl labelControlNetworkCredentialsPassword;
        private DevExpress.XtraEditors.LabelControl labelControlNetworkCredentialsDomain;
        private DevExpress.XtraEditors.LabelControl labelControlURLLogin;
        private DevExpress.XtraEditors.LabelControl labelControlURLOpenCompany;
        private DevExpress.XtraEditors.LabelControl labelControlURLGetTasks;
        private DevExpress.XtraEditors.LabelControl labelControlURLGetTasksByID;
        private DevExpress.XtraEditors.LabelControl labelControlURLUpdateState;
        private DevExpress.XtraEditors.LabelControl labelControlURLFinish;
        private DevExpress.XtraEditors.LabelControl labelControlURLLogout;
        private DevExpress.XtraEditors.LabelControl labelControlEticadataLogin;
        private DevExpress.XtraEditors.LabelControl labelControlEticadataPassword;
        private DevExpress.XtraEditors.LabelControl labelControlEticadataLanguage;
        private DevExpress.XtraEditors.LabelControl labelControlEticadataServer;
        private DevExpress.XtraEditors.LabelControl labelControlEticadataSystem;
        private DevExpress.XtraEditors.LabelControl labelControlEticadataCompany;
        private DevExpress.XtraEditors.LabelControl labelControlEticadataExercise;
        private DevExpress.XtraEditors.LabelControl labelControlEticadataSection;
        private DevExpress.XtraEditors.LabelControl labelControlURLGop;
        private DevExpress.XtraEditors.LabelControl labelControlURLGopEmployees;
        private DevExpress.XtraEditors.LabelControl labelControlURLEmployees;
        private DevExpress.XtraEditors.LabelControl labelControlClientSMS;
        private DevExpress.XtraEditors.LabelControl labelControlURLSgmApi;
        private DevExpress.XtraEditors.LabelControl labelControlHydraSgmServer;
        private DevExpress.XtraEditors.LabelControl labelControlHydraSgmDataBase;
        private DevExpress.XtraEditors.LabelControl labelControlHydraSgmLogin;
        private DevExpress.XtraEditors.LabelControl labelControlHydraSgmPassword;
        private DevExpress.XtraEditors.PanelControl panelControlButtons;
        private DevExpress.XtraEditors.SimpleButton simpleButtonOk;
        private DevExpress.XtraEditors.SimpleButton simpleButtonClose;
    }
}
