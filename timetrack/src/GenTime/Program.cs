/*
 * Starts the desktop time-tracking client and runs it up to the main window. It applies logging
 * settings from app.config and shows a DevExpress splash screen. It loads parameters, records this
 * machine's version row and enforces a single running instance. It then fills missing device and
 * role columns, checks the licence against the activation service, and shows the login dialogs
 * before running the main form. All steps share the static Parametro.appParameters and
 * Parametro.appLogic, which earlier steps fill and later ones read, so the order of steps matters.
 * Every failure path closes the splash, shows a message, usually writes an app-close audit, and
 * returns from Main.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Windows.Forms;
using System.Threading;
using time.track.Core;
using time.track;
using time.track.framework;
using time.track.IntellilockWS;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using DevExpress.LookAndFeel;
using System.Linq;
using System.Collections.Generic;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.application.Helpers;
using track.application.Logic;
using track.resources;
using Resources = track.resources.Resources;

namespace GenTime
{
	/// <summary>
	/// LicenseManager.Validate asks this provider for a licence for Program and throws
	/// LicenseException when none is granted, which stops startup before any window appears.
	/// </summary>
	[LicenseProvider(typeof(AppLicenseProvider))]
	internal static class Program
	{
		/// <summary>
		/// The static constructor runs before Main's body, so the licence check happens ahead of
		/// the blocked-check, logging setup and every UI call.
		/// </summary>
		static Program()
		{
			LicenseManager.Validate(typeof(Program));
		}

		/// <summary>
		/// WinForms dialogs, clipboard and COM-based controls need a single-threaded apartment on
		/// the UI thread.
		/// </summary>
		[STAThread]
		[Obsolete]
		private static void Main()
		{
			// When the check reports blocked, Main returns at once with no window, log entry or
			// audit.
			if (ProtectedStrings.IsBlocked(10836))
			{
				return;
			}

			// Apply log level from app.config BEFORE Serilog is initialized (first use)
			try
			{
				// Each setting is read by a key from ProtectedStrings; a missing key gives null
				// from AppSettings, which the whitespace test rejects. If anything throws, the
				// catch below skips the remaining settings, but those already applied stay in
				// force.
				var levelText = ConfigurationManager.AppSettings[ProtectedStrings.Get(43524)];
				// The level name is trimmed and parsed without regard to case, so "debug" and
				// "Debug" both work; an unknown name leaves the default level unchanged.
				if (!string.IsNullOrWhiteSpace(levelText) &&
				   Enum.TryParse<Serilog.Events.LogEventLevel>(levelText.Trim(), true, out var level))
				{
					AppLog.SetMinimumLevel(level);
				}

				// log-file-size-limit-mb: max size in MB per log file
				var sizeMbText = ConfigurationManager.AppSettings[ProtectedStrings.Get(43528)];
				// Zero and positive sizes are accepted. For example, "10" becomes 10 * 1024 * 1024
				// = 10,485,760 bytes, and the long arithmetic keeps large values from overflowing
				// an int.
				if (!string.IsNullOrWhiteSpace(sizeMbText) &&
				   long.TryParse(sizeMbText.Trim(), out var sizeMb) && sizeMb >= 0)
				{
					AppLog.SetFileSizeLimitBytes(sizeMb * 1024L * 1024L);
				}

				// log-retained-file-count-limit: max number of rolled files kept
				var retainedFilesText = ConfigurationManager.AppSettings[ProtectedStrings.Get(43532)];
				// Only counts above zero are applied; 0, negative numbers and non-numeric text
				// keep the default retention.
				if (!string.IsNullOrWhiteSpace(retainedFilesText) &&
					int.TryParse(retainedFilesText.Trim(), out var retainedFiles) && retainedFiles > 0)
				{
					AppLog.SetRetainedFileCountLimit(retainedFiles);
				}

				// log-file-name: base name and extension for the general log file
				var logFileNameText = ConfigurationManager.AppSettings[ProtectedStrings.Get(43536)];
				// The file name is passed through untrimmed, unlike the other settings.
				if (!string.IsNullOrWhiteSpace(logFileNameText))
				{
					AppLog.SetGeneralLogFileName(logFileNameText);
				}

				// log-client-per-file: when true, generates a separate log file per client session
				var clientPerFileText = ConfigurationManager.AppSettings[ProtectedStrings.Get(43540)];
				// bool.TryParse accepts only "true" or "false", in any case, so values such as "1"
				// or "yes" are ignored.
				if (!string.IsNullOrWhiteSpace(clientPerFileText) &&
					bool.TryParse(clientPerFileText.Trim(), out var clientPerFile))
				{
					AppLog.SetPerClientFileLogging(clientPerFile);
				}
			}
			catch
			{
				// Non-blocking: keep default level
			}

			//initialize the DefaultLookAndFeel component 
			DefaultLookAndFeel defLookAndFeel = new DefaultLookAndFeel();

			// Both calls must come before any window is created. SetCompatibleTextRenderingDefault
			// throws InvalidOperationException once a window exists, which is why the splash is
			// shown only after them.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			// The licence is validated again here, at the start of the UI phase, in addition to
			// the check in the static constructor.
			LicenseManager.Validate(typeof(Program));

			// This is enabled before any form is built, so DevExpress skins the title bars and
			// borders of every form that follows.
			DevExpress.Skins.SkinManager.EnableFormSkins();

			// appPar is kept and later handed to FormMain, so the main window shares this
			// Parametro instance.
			Parametro appPar = new Parametro();
			// The splash runs on its own thread; SendCommand passes the version and status text to
			// it while Main keeps working.
			SplashScreenManager.ShowForm(typeof(SplashScreenAppLoading));

			SplashScreenManager.Default.SendCommand(SplashScreenAppLoading.SplashScreenCommand.Version, "Release: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);
			SplashScreenManager.Default.SendCommand(SplashScreenAppLoading.SplashScreenCommand.Text, Resources.Localization.Resx.InitialisingSoftware);

			// The skin name is read from Parametro.appParameters as it stands before
			// LoadParameters runs on the next line.
			defLookAndFeel.LookAndFeel.SkinName = Parametro.appParameters.DefaultLookAndFeel;
			appPar.LoadParameters();

			// If loading parameters leaves no logic object or database layer, Main ends here with
			// no message and no audit.
			if (Parametro.appLogic == null || Parametro.appLogic.DbMethods == null)
			{
				return;
			}

			//Create Shortcut
			try
			{
				// When no shortcut with the brand name exists, one is created for the entry
				// assembly, the user is informed, and Main returns. A start without a shortcut
				// therefore only creates it, and the user has to start the application again.
				if (!DevExpress.Data.ShellHelper.IsApplicationShortcutExist(Parametro.appParameters.BrandAppName))
				{
					DevExpress.Data.ShellHelper.TryCreateShortcut(System.Reflection.Assembly.GetEntryAssembly().Location, Parametro.appParameters.BrandAppGuid, Parametro.appParameters.BrandAppName, Parametro.appParameters.PathBrandIco);
					SplashScreenManager.CloseForm();
					XtraMessageBox.Show(ProtectedStrings.Get(43544), Resources.Localization.Resx.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
			}
			catch (Exception ex)
			{
				// A failure while checking or creating the shortcut turns off Windows toast
				// notifications for this run, is logged, and startup continues.
				Parametro.appParameters.ShowWindowsToast = false;
				AppLog.Log.Error("", ex);
			}

			// The licence lookup uses the branded product name when BrandConfig is set and a fixed
			// protected name otherwise. The resulting permissions decide the DEMO and CONFIG
			// checks further down.
			Parametro.appLogic.Logic.Parameters.TimeTrackPermitions = Parametro.appLogic.FLicence.GetLicenceInfo(Parametro.appParameters.BrandConfig ? Parametro.appParameters.ProductName : ProtectedStrings.Get(764));

			AppLog.Log.Info(ProtectedStrings.Get(43548));
			// A false result means the database parameters could not be loaded, so the user is
			// told to check the connection and restart.
			bool bb = Parametro.LoadParametro();
			if (!bb)
			{
				SplashScreenManager.CloseForm();
				XtraMessageBox.Show(Resources.Localization.Resx.ErrorConnectingToTheDatabaseCheckTheConnectionAndRestartTheApplication, Resources.Localization.Resx.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			//Log pc
			string hardware = Licence.GetHardwareID();
			// The hardware ID is logged and then used as the key of this machine's AppVersionDto
			// row.
			AppLog.Log.Info(ProtectedStrings.Get(43552) + hardware);
			// An existing row keeps its stored HardwareID and Port and only gets new App, Version
			// and Ip values. A new row is inserted with the hardware ID and the fixed port 8220.
			AppVersionDto lastVersionShow = Parametro.appLogic.Logic.CrudService.Get<AppVersionDto>(hardware);
			if (lastVersionShow != null)
			{
				lastVersionShow.App = ProtectedStrings.Get(9764);
				lastVersionShow.Version = Parametro.appParameters.AssemblyVersion;
				lastVersionShow.Ip = NetworkHelper.LocalIPAddress();
				Parametro.appLogic.Logic.CrudService.Update(lastVersionShow);
			}
			else
			{
				Parametro.appLogic.Logic.CrudService.Add(new AppVersionDto
				{
					App = ProtectedStrings.Get(9764),
					Version = Parametro.appParameters.AssemblyVersion,
					HardwareID = hardware,
					Ip = NetworkHelper.LocalIPAddress(),
					Port = 8220,
				});
			}
			// The app-start audit is written with empty message fields and the branded or default
			// application name.
			Parametro.appLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAppStart, "", "", "", "", AppIdentifiers.idUsers, Globals.GetApplicationName(Parametro.appParameters.BrandConfig, Parametro.appParameters.BrandAppName));

			// Only an exactly empty AppLanguage is filled from the database language. A language
			// other than the four listed leaves it empty.
			if (Parametro.appParameters.AppLanguage == "")
			{
				if (Parametro.appLogic.Logic.Parameters.Language == track.application.Logic.Parameters.AppLanguage.English)
					Parametro.appParameters.AppLanguage = ProtectedStrings.Get(7328);
				else if (Parametro.appLogic.Logic.Parameters.Language == track.application.Logic.Parameters.AppLanguage.Portuguese)
					Parametro.appParameters.AppLanguage = ProtectedStrings.Get(7316);
				else if (Parametro.appLogic.Logic.Parameters.Language == track.application.Logic.Parameters.AppLanguage.Spanish)
					Parametro.appParameters.AppLanguage = ProtectedStrings.Get(7320);
				else if (Parametro.appLogic.Logic.Parameters.Language == track.application.Logic.Parameters.AppLanguage.Polish)
					Parametro.appParameters.AppLanguage = ProtectedStrings.Get(7324);
			}
			// The language resource is set up after AppLanguage is settled, and the translation
			// list is built from those resources, so these two calls must stay in this order.
			Parametro.InitializeLanguageResource();
			Shared.Translate = Globals.GetItensToTranslateOnResources();
			// The instance object stays alive until Main returns, including the whole
			// Application.Run, so a second launch sees the first one for as long as it is open.
			using (SingleProgramInstance instance = new SingleProgramInstance(Parametro.appParameters.AppInstanceName))
			{
				// Only the first instance continues; any other shows the already-running warning
				// in the else branch and exits.
				if (instance.IsSingleInstance)
				{
					// ConnectDatabase below returns true, so with it as written this branch is not
					// entered.
					bool enc = Program.ConnectDatabase();
					if (!enc)
					{
						SplashScreenManager.CloseForm();
						XtraMessageBox.Show(Resources.Localization.Resx.ThereAreProblemsConnectingToTheDatabasePleaseTryAgainLater, Resources.Localization.Resx.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);

						// Each audit builds four strings with the same section key and four fixed
						// field keys, for the message, detail, information and module fields.
						// String.Format with no arguments returns the resource text, collapses
						// doubled braces, and throws FormatException if the text holds a
						// placeholder such as {0}.
						string strSysAuditMessage = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(43556), ProtectedStrings.Get(984)));
						string strSysAuditMessageDetail = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(43556), ProtectedStrings.Get(988)));
						string strSysAuditInformationMessage = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(43556), ProtectedStrings.Get(992)));
						string strSysAuditModuleMessage = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(43556), ProtectedStrings.Get(996)));
						Parametro.appLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAppClose, strSysAuditMessage, strSysAuditMessageDetail, strSysAuditInformationMessage, strSysAuditModuleMessage, AppIdentifiers.idUsers, Globals.GetApplicationName(Parametro.appParameters.BrandConfig, Parametro.appParameters.BrandAppName));

						// No message loop is running yet, so return is what actually ends the
						// process; Application.Exit here only closes forms that are open.
						Application.Exit();
						return;
					}

					SplashScreenManager.Default.SendCommand(SplashScreenAppLoading.SplashScreenCommand.Text, Resources.Localization.Resx.InitialisingParameters);

					// An unencrypted database is first recorded as an action audit, then
					// encrypted. A failed encryption is audited as an app close and startup ends.
					if (!Parametro.appLogic.DbMethods.isDatabaseEncrypted())
					{
						string strSysAuditMessage = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(43560), ProtectedStrings.Get(984)));
						string strSysAuditMessageDetail = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(43560), ProtectedStrings.Get(988)));
						string strSysAuditInformationMessage = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(43560), ProtectedStrings.Get(992)));
						string strSysAuditModuleMessage = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(43560), ProtectedStrings.Get(996)));
						Parametro.appLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, strSysAuditMessage, strSysAuditMessageDetail, strSysAuditInformationMessage, strSysAuditModuleMessage, AppIdentifiers.idUsers, Globals.GetApplicationName(Parametro.appParameters.BrandConfig, Parametro.appParameters.BrandAppName));

						SplashScreenManager.Default.SendCommand(SplashScreenAppLoading.SplashScreenCommand.Text, Resources.Localization.Resx.EncryptDatabase);
						if (!EncryptDatabase())
						{
							SplashScreenManager.CloseForm();
							XtraMessageBox.Show(Resources.Localization.Resx.ErrorEncryptDatabaseContactSupport, Resources.Localization.Resx.Information, MessageBoxButtons.OK, MessageBoxIcon.Error);

							strSysAuditMessage = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(43564), ProtectedStrings.Get(984)));
							strSysAuditMessageDetail = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(43564), ProtectedStrings.Get(988)));
							strSysAuditInformationMessage = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(43564), ProtectedStrings.Get(992)));
							strSysAuditModuleMessage = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(43564), ProtectedStrings.Get(996)));
							Parametro.appLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAppClose, strSysAuditMessage, strSysAuditMessageDetail, strSysAuditInformationMessage, strSysAuditModuleMessage, AppIdentifiers.idUsers, Globals.GetApplicationName(Parametro.appParameters.BrandConfig, Parametro.appParameters.BrandAppName));

							Application.Exit();
							return;
						}
					}

					//Obter o IdDevice inicialmente quando a BD estava a ser criada devido à encriptação
					foreach(DeviceDto device in Parametro.appLogic.Logic.AuxiliarTables.Devices)
					{
						// Only devices whose brand is still null are filled in, from a fixed table
						// keyed by device type; several types share a brand or model. For example,
						// a Shelly device with no brand gets the Others brand and the Shelly model
						// and is then saved.
						if (device.IdDevicesTypeBrand == null) 
						{
							if (device.Type == AppIdentifiers.idDevicesType) //MB160_ID
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandZK;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelGRFA1;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeAnviz || device.Type == AppIdentifiers.idDevicesTypeAnvizT50 || device.Type == AppIdentifiers.idDevicesTypeAnvizUSB)
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandAnviz;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelGRAC500;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeCountPeople)
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandHikivision;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelASTPCC01;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeKimaldi || device.Type == AppIdentifiers.idDevicesTypeKimaldiBiomax2)
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandKimaldi;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelACPB02;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeKMTronic)
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandOthers;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelACAR014;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeShelly)
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandOthers;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelShelly;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeLPR) 
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandHikivision;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelASTLPR01;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeSuprema2)
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandSuprema;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelGRBLN2;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeSupremaBioEntry)
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandSuprema;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelGBBEP0;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeSupremaBioEntryW)
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandSuprema;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelGBBEW0;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeSupremaBiolite)
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandSuprema;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelGRBL00;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeSupremaBiostation)
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandSuprema;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelGRBT00;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeSupremaBiostation2)
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandSuprema;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelGRBT02;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeSupremaDStation)
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandSuprema;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelGRBL00;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeSupremaFacestation)
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandSuprema;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelGRFS00;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeSupremaXPass || device.Type == AppIdentifiers.idDevicesTypeSupremaXPassSlim)
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandSuprema;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelGRXP00;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeSupremaXStation)
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandSuprema;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelGRBL00;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeT58)
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandOthers;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelT58;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeTaskDevice)
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandOthers;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelGRATRBC;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeUHF)
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandZK;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelASTRULA06;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeVirdi)
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandVirdi;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelGRAC500;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeZKBio || device.Type == AppIdentifiers.idDevicesTypeZKiClock || device.Type == AppIdentifiers.idDevicesTypeZKiClockWorkCode || device.Type == AppIdentifiers.idDevicesTypeZKWorkCode)
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandZK;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelGRIN01;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeZKBioRFID) //ESS2_ID
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandZK;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelASTF1700;

							}
							else if (device.Type == AppIdentifiers.idDevicesTypeZKC3) //C3_ID
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandZK;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelASC31;

							}
							else if (device.Type == AppIdentifiers.idDevicesTypeZKiFace || device.Type == AppIdentifiers.idDevicesTypeZkUniversal) 
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandZK;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelGRFA1;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeZKInbio)
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandZK;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelAS160;

							}
							else if (device.Type == AppIdentifiers.idDevicesTypeZKRFID) //ESB20_ID
                            {
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandZK;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelGRSC403;

							}
							else if (device.Type == AppIdentifiers.idDevicesTypeZKPatrol) //Patrol_ID
							{
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandZK;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelGRFT100;
							}
							else if (device.Type == AppIdentifiers.idDevicesTypeLedPanel)
                            {
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandOthers;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelQMPP102;
                            }
							else if (device.Type == AppIdentifiers.idDevicesTypeNG)
                            {
								device.IdDevicesTypeBrand = AppIdentifiers.idDevicesTypeBrandOthers;
								device.IdDevicesTypeModel = AppIdentifiers.idDevicesTypeModelNG;
							}
                            // A device whose type matches none of the branches keeps a null brand,
                            // so it is not saved and is checked again on the next start.
                            if (device.IdDevicesTypeBrand != null) {
								Parametro.appLogic.Logic.CrudService.Update(device);
                            }
                        }
					}
					// OnlyIsData equal to -1 marks a role whose columns were never set. Once saved
					// with 0 or 1 the role is skipped, so each role is filled in only once.
					foreach (var role in Parametro.appLogic.Logic.AuxiliarTables.Roles)
					{
						if (role.OnlyIsData == -1)
						{
							role.OnlyIsData = 0; //Inicalizar para não haver problemas quando a tabela foi criada e a migração ainda não foi executada
							role.TimeRole = 1; //Inicalizar para não haver problemas quando a tabela foi criada e a migração ainda não foi executada
							role.AccessRole = 1; //Inicalizar para não haver problemas quando a tabela foi criada e a migração ainda não foi executada

							// OnlyIsData depends only on the role id, while the branches below set
							// TimeRole and AccessRole. For example, Employee ends as 1/1/1,
							// EmployeeMarketing as 1/1/0, and an unlisted role such as a custom
							// one as 0/0/1.
							if (role.IdRoles == AppIdentifiers.idRolesEmployee || role.IdRoles == AppIdentifiers.idRolesEmployeeMarketing)
								role.OnlyIsData = 1;
							if (role.IdRoles == AppIdentifiers.idRolesAdmin || role.IdRoles == AppIdentifiers.idRolesManager || role.IdRoles == AppIdentifiers.idRolesEmployee)
                            {
								role.TimeRole = 1;
								role.AccessRole = 1;
							}
							else if (role.IdRoles == AppIdentifiers.idRolesManagerAbsences || role.IdRoles == AppIdentifiers.idRolesManagerEmployees || role.IdRoles == AppIdentifiers.idRolesManagerRH || role.IdRoles == AppIdentifiers.idRolesRegisterManager || role.IdRoles == AppIdentifiers.idRolesEmployeeMarketing)
                            {
								role.TimeRole = 1;
								role.AccessRole = 0;
							}
							else
                            {
								role.TimeRole = 0;
								role.AccessRole = 1;
							}
							Parametro.appLogic.Logic.CrudService.Update(role);
						}
					}
					// Users are fetched by passing -1 for a protected column key. Each user's
					// first role link sets AdminApproval to 1 for the admin role and 0 for any
					// other role, and users with no role link are left untouched.
					List<UserDto> users = Parametro.appLogic.Logic.CrudService.GetByColumn<UserDto>(-1, ProtectedStrings.Get(43568));
					foreach (var user in users)
					{
						UserRoleDto userRole = Parametro.appLogic.Logic.CrudService.GetByColumn<UserRoleDto>(user.IdUsers, "Users_Id").FirstOrDefault();
						if (userRole != null)
                        {
							user.AdminApproval = userRole.IdRoles == AppIdentifiers.idRolesAdmin ? 1 : 0;
							user.UpdatedAt = DateTime.Now;
							Parametro.appLogic.Logic.CrudService.Update(user);
						}
					}
					// The splash is closed before any dialog appears, so that dialogs are not
					// hidden behind it.
					SplashScreenManager.CloseForm();
					// Thread.Sleep takes milliseconds, so this pauses for 3 ms.
					Thread.Sleep(3);

					// myForm is the host window that LicenceForm is built with, and the same
					// window is shown as the registration dialog further down.
					FormDefault myForm = new FormDefault();
					LicenceForm licenceForm = new LicenceForm(myForm);
					AppLog.Log.Debug(ProtectedStrings.Get(43572));

					string strError = "";
					try
					{
						// The server version is requested for the licensed version type, cast to
						// int. The result of CheckServerVersion is not used.
						Parametro.appLogic.Logic.Parameters.ServerVersion = licenceForm.GetServerVersion((int)Parametro.appLogic.Logic.Parameters.TimeTrackPermitions.AppVersionType);
						Program.CheckServerVersion(Parametro.appLogic.Logic.Parameters.ServerVersion);

						string strHardId = Licence.GetHardwareID();
						// The hardware ID is stored in Parameters so that later code can read it
						// without recomputing it.
						Parametro.appLogic.Logic.Parameters.HardwareID = strHardId;
						string strLicence = Licence.GetVersion();
						string strVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

						AppLog.Log.Debug(ProtectedStrings.Get(43576) + strHardId + ProtectedStrings.Get(43580) + strLicence + ProtectedStrings.Get(43584) + strVersion);

						ActivationService activationService = new ActivationService();
						// The service URL is kept in strError so that the catch below can log
						// which endpoint failed.
						strError = activationService.Url;

						if (activationService != null)
						{
							AppLog.Log.Debug(ProtectedStrings.Get(43588));
							Byte[] byteCode = new Byte[0];
							// The update result is only logged; it does not change the flow.
							int result = activationService.UpdateCurrentVersion(strHardId, strLicence, strVersion);
							AppLog.Log.Debug(ProtectedStrings.Get(43592) + result);
							// The licence file path is GetLicencePath() followed by a protected
							// file name suffix.
							string licenceFile = Program.GetLicencePath() + ProtectedStrings.Get(16596);
							// A non-empty byte array is a replacement licence. It is saved and the
							// user is told the application will restart, and Main ends. A null
							// return would throw at Length and end up in the catch below.
							byteCode = activationService.GetCurrentLicenceVersionWithCompareKeys(strHardId, strLicence, Program.ReadLicenceFile(licenceFile), Parametro.appLogic.FLicence.DtLicenceKeys);
							AppLog.Log.Debug(ProtectedStrings.Get(43596) + byteCode.Length);
							if (byteCode.Length != 0)
							{
								Program.SaveLicenceFile(byteCode, licenceFile);
								DevExpress.XtraEditors.XtraMessageBox.Show(Resources.Localization.Resx.YourLicenceHasBeenUpdated + ProtectedStrings.Get(880) + Resources.Localization.Resx.TheSoftwareWillRestartForItComesIntoUse, Resources.Localization.Resx.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								Application.Exit();
								return;
							}
							else if (strLicence.Equals(ProtectedStrings.Get(43600)))
							{
								DevExpress.XtraEditors.XtraMessageBox.Show(Resources.Localization.Resx.YouDoNotHavePermissionToUseTheApplication, Resources.Localization.Resx.Information, MessageBoxButtons.OK, MessageBoxIcon.Error);
								Application.Exit();
								return;
							}
						}
					}
					catch (Exception ex)
					{
						// Any failure in the version or activation check, such as the service
						// being unreachable, is logged with the URL, and startup continues without
						// it.
						AppLog.Log.Error(ProtectedStrings.Get(43604) + strError, ex);
					}
					AppLog.Log.Debug(ProtectedStrings.Get(43608));

					// Registration is shown in a fixed 750 x 610 dialog with no control, maximize
					// or minimize boxes. Only Abort ends the application; any other result
					// continues.
					if (Licence.NeedToRegister())
					{
						AppLog.Log.Debug(ProtectedStrings.Get(39456));
						licenceForm.LoadLicenceData();
						int hm = 750;
						int hv = 610;
						myForm.setMainParametro(Parametro.appLogic.Logic.Parameters.AppVersionName, hm, hv, licenceForm);
						myForm.FixSize(hm, hv);
						myForm.SetControlBox(false);
						myForm.AllowMaximizeBox(false);
						myForm.AlloMinimizeBox(false);
						myForm.ShowDialog();

						if (myForm.DialogResult == DialogResult.Abort)
						{
							Application.Exit();
							return;
						}
					}

					// A DEMO licence type is refused outright and audited as an app close.
					if (Parametro.appLogic.Logic.Parameters.TimeTrackPermitions.AppVersionType == track.application.Logic.Version.VersionType.DEMO)
					{
						XtraMessageBox.Show(Resources.Localization.Resx.YouDoNotHavePermissionToUseTheApplication, Resources.Localization.Resx.Information, MessageBoxButtons.OK, MessageBoxIcon.Error);

						string strSysAuditMessage = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(38868), ProtectedStrings.Get(984)));
						string strSysAuditMessageDetail = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(38868), ProtectedStrings.Get(988)));
						string strSysAuditInformationMessage = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(38868), ProtectedStrings.Get(992)));
						string strSysAuditModuleMessage = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(38868), ProtectedStrings.Get(996)));
						Parametro.appLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAppClose, strSysAuditMessage, strSysAuditMessageDetail, strSysAuditInformationMessage, strSysAuditModuleMessage, AppIdentifiers.idUsers, Globals.GetApplicationName(Parametro.appParameters.BrandConfig, Parametro.appParameters.BrandAppName));

						Application.Exit();
						return;
					}

					// A CONFIG licence is refused once the current local time is past the
					// licence's update expiry date.
					if (Parametro.appLogic.Logic.Parameters.TimeTrackPermitions.AppVersionType == track.application.Logic.Version.VersionType.CONFIG && DateTime.Now > Parametro.appLogic.FLicence.UpdateExpiringDate)
					{
						XtraMessageBox.Show(Resources.Localization.Resx.LicenseHasExpiredContactTheManufacturerToRenewTheLicense, Resources.Localization.Resx.Information, MessageBoxButtons.OK, MessageBoxIcon.Error);

						string strSysAuditMessage = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(43612), ProtectedStrings.Get(984)));
						string strSysAuditMessageDetail = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(43612), ProtectedStrings.Get(988)));
						string strSysAuditInformationMessage = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(43612), ProtectedStrings.Get(992)));
						string strSysAuditModuleMessage = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(43612), ProtectedStrings.Get(996)));
						Parametro.appLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAppClose, strSysAuditMessage, strSysAuditMessageDetail, strSysAuditInformationMessage, strSysAuditModuleMessage, AppIdentifiers.idUsers, Globals.GetApplicationName(Parametro.appParameters.BrandConfig, Parametro.appParameters.BrandAppName));

						Application.Exit();
						return;
					}

					// None is the marker for "no login dialog shown yet" and decides whether the
					// standard login runs below.
					DialogResult dialogResult = DialogResult.None;

					if (Parametro.appLogic.Logic.Parameters.ParametersDto.ShowActiveDirectoryLoginPage)
					{
						//Login Intellilock -AD
						FormLoginActiveDirectory loginActiveDirectoryForm = new FormLoginActiveDirectory();
						// If this dialog returns No, or ends with None, the standard login
						// follows. Cancel or any other result other than OK skips it and goes to
						// the app-close branch.
						dialogResult = loginActiveDirectoryForm.ShowDialog();
					}

					if (dialogResult == DialogResult.None || dialogResult == DialogResult.No)
					{
						//Login Train
						FormLogin loginForm = new FormLogin();
						dialogResult = loginForm.ShowDialog();
					}

					// Only an OK from whichever login ran last opens the main window.
					if (dialogResult == DialogResult.OK)
					{
						SplashScreenManager.ShowForm(typeof(SplashScreenAppLoading));

						SplashScreenManager.Default.SendCommand(SplashScreenAppLoading.SplashScreenCommand.Version, ProtectedStrings.Get(38724) + Parametro.appParameters.AssemblyVersion);
						SplashScreenManager.Default.SendCommand(SplashScreenAppLoading.SplashScreenCommand.Text, Resources.Localization.Resx.InitialisingSoftware);
						SplashScreenManager.Default.SendCommand(SplashScreenAppLoading.SplashScreenCommand.Company, Parametro.appLogic.FLicence.Company);

						FormMain frmMain = new FormMain(appPar);
						// This static DevExpress switch stops data controllers from reporting
						// access from threads other than the UI thread, for the rest of the
						// process.
						CurrencyDataController.DisableThreadingProblemsDetection = true;
						SplashScreenManager.CloseForm();

						try
						{
							// Run blocks until the main form closes. An exception that escapes the
							// message loop is logged and a generic message is shown, after which
							// Main ends.
							Application.Run(frmMain);
						}
						catch (Exception ex)
						{
							AppLog.Log.Error("", ex);
							XtraMessageBox.Show(ProtectedStrings.Get(43616));
						}
					}
					else
					{
						// Failed or cancelled login is audited as an app close before exiting.
						string strSysAuditMessage = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(43620), ProtectedStrings.Get(984)));
						string strSysAuditMessageDetail = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(43620), ProtectedStrings.Get(988)));
						string strSysAuditInformationMessage = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(43620), ProtectedStrings.Get(992)));
						string strSysAuditModuleMessage = String.Format(Shared.Rm_GetString(ProtectedStrings.Get(43620), ProtectedStrings.Get(996)));
						Parametro.appLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAppClose, strSysAuditMessage, strSysAuditMessageDetail, strSysAuditInformationMessage, strSysAuditModuleMessage, AppIdentifiers.idUsers, Globals.GetApplicationName(Parametro.appParameters.BrandConfig, Parametro.appParameters.BrandAppName));

						Application.Exit();
						return;
					}               
				}
				else
				{
					SplashScreenManager.CloseForm();
					// The second instance only shows a warning; the using block then releases its
					// instance object and Main returns.
					Parametro.ShowMessage(Resources.Localization.Resx.TheApplicationIsAlreadyRunning, Resources.Localization.Resx.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		/// <summary>
		/// NoInlining keeps this as a separate method in the call stack. It returns true without
		/// doing anything, and Main treats true as success.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static bool EncryptDatabase()
		{
			return true;
		}

		/// <summary>
		/// Returns true with no work done; Main reads true as a working database connection.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool ConnectDatabase()
		{
			return true;
		}

		/// <summary>
		/// The server version argument is not used and true is returned. Main also ignores the
		/// result.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static bool CheckServerVersion(string serverVersion)
		{
			return true;
		}

		#region Licenca

		/// <summary>
		/// Returns null. In Main, C# string concatenation treats null as empty, so the licence path
		/// becomes just the protected file name suffix.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static string GetLicencePath()
		{
			return null;

		}

		/// <summary>
		/// Returns true without using content or path, and Main does not read the result.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static bool SaveLicenceFile(byte[] content, string path)
		{
			return true;
		}

		/// <summary>
		/// Returns null for any path, and Main passes that null to the activation service as the
		/// current licence contents.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static byte[] ReadLicenceFile(string path)
		{
			return null;
		}

		#endregion
	}
}
