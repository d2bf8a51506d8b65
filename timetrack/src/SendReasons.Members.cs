/*
 * Links the send-reasons screen to the terminals. Texts come from a resource by key. ReasonSender
 * connects to each terminal found through Parametro.GetDevice and writes the reasons to it as work
 * codes. Two dialogs run that send when they close with OK. Service classes build device, company
 * and connection records from the terminals and departments the program has already loaded. In
 * use, the caller fills a dialog's terminals and reasons, and OK leads to OnFormClosing, then
 * ReasonSender.Send, then a log line. Send and the lookups only find terminals that are already
 * loaded, and OpenSendReasons loads them before it opens the screen.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using track.domain.Dtos.Device;
using track.domain.Entities;

namespace time.track
{
    public partial class SendReasons
    {
        private DevExpress.XtraEditors.SimpleButton simpleButtonOk;
        private DevExpress.XtraEditors.SimpleButton simpleButtonClockPeople;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemSync;
    }

    /// <summary>The texts of the send-reasons screen and its dialogs (SendReasons.Texts.resx), by key.</summary>
    public static class SendReasonsTexts
    {
        /// <summary>
        /// The base name has to match the embedded resource's full name in this assembly; if no
        /// such resource is embedded, GetString throws rather than returning null.
        /// </summary>
        private static readonly ResourceManager resources = new ResourceManager("time.track.SendReasonsTexts", typeof(SendReasonsTexts).Assembly);

        /// <summary>
        /// A key with no entry gives back the key itself, so a missing text shows up on screen as
        /// its key instead of as an empty string or an exception.
        /// </summary>
        public static string Get(string key) => resources.GetString(key) ?? key;
    }

    public static partial class LanguageResource
    {
        /// <summary>
        /// Each property reads its text anew on every access, with the property's own name as the
        /// key, so nothing is cached and each read uses the thread's current UI culture.
        /// </summary>
        public static string SendReasons => SendReasonsTexts.Get("SendReasons");
        public static string AllReasons => SendReasonsTexts.Get("AllReasons");
        public static string ReasonsToSendToDevices => SendReasonsTexts.Get("ReasonsToSendToDevices");
        public static string YouMustSelectDevices => SendReasonsTexts.Get("YouMustSelectDevices");
        public static string YouMustSelectReasons => SendReasonsTexts.Get("YouMustSelectReasons");
        public static string YouAreAboutToSendReasons => SendReasonsTexts.Get("YouAreAboutToSendReasons");
        public static string YouMustSelectReasonsToReplicate => SendReasonsTexts.Get("YouMustSelectReasonsToReplicate");
        public static string StartShiftRequest => SendReasonsTexts.Get("StartShiftRequest");
        public static string EndShiftRequest => SendReasonsTexts.Get("EndShiftRequest");
        public static string CreateDateShiftRequest => SendReasonsTexts.Get("CreateDateShiftRequest");
        public static string UpdateDateShiftRequest => SendReasonsTexts.Get("UpdateDateShiftRequest");
        public static string ReplicateReasonsInFollowingDevices => SendReasonsTexts.Get("ReplicateReasonsInFollowingDevices");
        public static string Selected_Reasons => SendReasonsTexts.Get("Selected_Reasons");
        public static string Selected_Companies => SendReasonsTexts.Get("Selected_Companies");
        public static string YouWillReplicateReasonsToSelectedDevices => SendReasonsTexts.Get("YouWillReplicateReasonsToSelectedDevices");
        public static string Replicate_Reasons_To_Selected_Devices_ => SendReasonsTexts.Get("Replicate_Reasons_To_Selected_Devices_");
        public static string Select_Start_Date2 => SendReasonsTexts.Get("Select_Start_Date2");
        public static string Select_End_Date2 => SendReasonsTexts.Get("Select_End_Date2");
        public static string Save => SendReasonsTexts.Get("Save");
        public static string Cancel => SendReasonsTexts.Get("Cancel");
        public static string NoProgram => SendReasonsTexts.Get("NoProgram");
    }

    /// <summary>The kinds of installation (appSettings Local_Type); above DEMO the reasons can be replicated.</summary>
    public enum LocalTypes
    {
        /// <summary>
        /// As the zero member, DEMO is also the value of an unset LocalTypes field or a
        /// default(LocalTypes).
        /// </summary>
        DEMO = 0,
    }

    /// <summary>
    /// Sends reasons to terminals: each reason as a work code (its code and name) on each terminal the
    /// program loaded (Parametro.LoadDevices), through DeviceConnections. The one class that does the
    /// work of the send dialogs.
    /// </summary>
    public static class ReasonSender
    {
        /// <summary>One line a terminal: sent, or not (the terminal is unknown or does not answer).</summary>
        public static List<string> Send(IEnumerable<object> deviceIds, IEnumerable<ReasonDto> reasons, int pauseMilliseconds)
        {
            // Gets one entry per element of deviceIds, in the same order; an empty deviceIds gives
            // an empty list and no connection is made.
            var results = new List<string>();
            foreach (object id in deviceIds)
            {
                // Ids arrive as objects (Guids from FormPriority, anything from the other dialog),
                // so they are turned into text before the lookup by the terminal's id text.
                DeviceConnections.DeviceConnection device = Parametro.GetDevice(Convert.ToString(id));
                // An unknown id and a failed connection both end as not sent; ConnectEthernet is
                // only tried when the lookup found a terminal.
                bool sent = device != null && device.ConnectEthernet();
                if (sent)
                {
                    // The reasons are enumerated again for each connected terminal. With no
                    // reasons, a terminal that connects still counts as sent.
                    foreach (ReasonDto reason in reasons)
                    {
                        // The &= operator does not short-circuit, so after one reason fails the
                        // rest are still written to that terminal; the terminal counts as sent
                        // only if every reply was exactly "ok".
                        sent &= device.setWorkCode(reason.Code, reason.Name) == "ok";
                    }
                    // Disconnect is only reached after a successful connect, so it is never called
                    // on a terminal that did not connect.
                    device.Disconnect();
                }
                // The resource text carries "####" where the name goes. When the terminal is
                // unknown there is no name, so the id text is used instead.
                results.Add(SendReasonsTexts.Get(sent ? "SentToDevice" : "NotSentToDevice").Replace("####", device?.Name ?? Convert.ToString(id)));
                // The pause comes after every terminal, the last included, and blocks the calling
                // thread. For example, three terminals with 500 give about 1.5 s of sleep on top
                // of the sends. Zero or a negative value skips the pause.
                if (pauseMilliseconds > 0)
                {
                    System.Threading.Thread.Sleep(pauseMilliseconds);
                }
            }
            return results;
        }
    }

    /// <summary>
    /// The confirmation before reasons (or people) go to the chosen terminals: the message, OK and
    /// Cancel; OK sends, then the result of each terminal is shown.
    /// </summary>
    public class ClockPeopleInSelectedDevices : XtraForm
    {
        /// <summary>
        /// This is the caller's list itself, which the ref parameter hands over; it is read only
        /// when the dialog closes with OK.
        /// </summary>
        private readonly List<object> devices;
        private readonly List<ReasonDto> reasons;
        private readonly LabelControl labelMessage = new LabelControl { Name = "labelMessage", Dock = DockStyle.Fill };
        private readonly SimpleButton simpleButtonOk = new SimpleButton { Name = "simpleButtonOk", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
        private readonly SimpleButton simpleButtonCancel = new SimpleButton { Name = "simpleButtonCancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };

        public ClockPeopleInSelectedDevices(object employees, List<ReasonDto> reasons, object schedules, object contingents, object departments, object accessGroups, object options, object parent,
            bool sendReasons, string title, string message, ref List<object> devices, ref List<ReasonDto> selectedReasons)
        {
            this.devices = devices;
            // A non-null selectedReasons replaces the full reasons list, so only the chosen
            // reasons are sent.
            this.reasons = selectedReasons ?? reasons;
            // An empty or null title falls back to the send-reasons text.
            Text = string.IsNullOrEmpty(title) ? LanguageResource.SendReasons : title;
            labelMessage.Text = message;
            simpleButtonOk.Text = LanguageResource.OK;
            simpleButtonCancel.Text = LanguageResource.Cancel;
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 32 };
            buttons.Controls.Add(simpleButtonOk);
            buttons.Controls.Add(simpleButtonCancel);
            // The filling label is added before the bottom panel. Docking lays out later-added
            // controls first, so the panel takes the bottom strip and the label fills what is
            // left.
            Controls.Add(labelMessage);
            Controls.Add(buttons);
            // Enter presses OK and Esc presses Cancel. Both buttons carry a DialogResult, so a
            // click closes a modal dialog and sets that result.
            AcceptButton = simpleButtonOk;
            CancelButton = simpleButtonCancel;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(420, 180);
        }

        /// <summary>The pause between two terminals, in milliseconds.</summary>
        public int ProcessByMilisseconds { get; set; }

        /// <summary>
        /// Passes straight through to the OK button's image.
        /// </summary>
        public Image ImageOk
        {
            get => simpleButtonOk.Image;
            set => simpleButtonOk.Image = value;
        }

        /// <summary>What each terminal answered, once sent.</summary>
        public List<string> Results { get; private set; } = new List<string>();

        /// <summary>
        /// Calls base first so that FormClosing handlers can set e.Cancel; sending happens only for
        /// an OK close that no handler cancelled.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (DialogResult == DialogResult.OK && !e.Cancel)
            {
                // The send runs on the UI thread while the dialog is still showing, so the wait
                // cursor is the only sign of the work, pauses included.
                Cursor = Cursors.WaitCursor;
                Results = ReasonSender.Send(devices, reasons, ProcessByMilisseconds);
                Cursor = Cursors.Default;
                // All terminal lines go to the log as one space-joined message. Results keeps them
                // for the caller and stays an empty list after Cancel.
                FormMain.WriteMessageToLogFile(string.Join(" ", Results));
            }
        }
    }

    /// <summary>
    /// Replication of the chosen reasons to the chosen terminals for a period: the start and end dates,
    /// the reasons and terminals listed; Save replicates (sends them), Cancel closes.
    /// </summary>
    public class FormPriority : XtraForm
    {
        private readonly LabelControl labelMessage = new LabelControl { Name = "labelMessage", Dock = DockStyle.Top, Height = 40 };
        private readonly LabelControl labelFields1 = new LabelControl { Name = "labelFields1" };
        private readonly LabelControl labelFields2 = new LabelControl { Name = "labelFields2" };
        private readonly LabelControl labelFields3 = new LabelControl { Name = "labelFields3" };
        private readonly LabelControl labelFields4 = new LabelControl { Name = "labelFields4" };
        private readonly DateEdit dateEditStart = new DateEdit { Name = "dateEditStart" };
        private readonly DateEdit dateEditEnd = new DateEdit { Name = "dateEditEnd" };
        private readonly ListBox listBoxReasons = new ListBox { Name = "listBoxReasons", Height = 60 };
        private readonly ListBox listBoxDevices = new ListBox { Name = "listBoxDevices", Height = 60 };
        private readonly SimpleButton simpleButtonSave = new SimpleButton { Name = "simpleButtonSave", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
        private readonly SimpleButton simpleButtonCancel = new SimpleButton { Name = "simpleButtonCancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };

        public FormPriority(object employees, bool replicateReasons, object schedules, object contingents, object departments, object accessGroups, object options, object parent, object priorities,
            string message, string title, string extra, bool showDates)
        {
            // The title and the message are taken as given, with no fallback text like the other
            // dialog has.
            Text = title;
            labelMessage.Text = message;
            dateEditStart.EditValue = DateTime.Today;
            dateEditEnd.EditValue = DateTime.Today;
            // With two columns and the controls added in label/editor pairs, each label sits
            // beside its editor on four rows: start date, end date, reasons, terminals.
            var fields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            fields.Controls.AddRange(new Control[] { labelFields1, dateEditStart, labelFields2, dateEditEnd, labelFields3, listBoxReasons, labelFields4, listBoxDevices });
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 32 };
            buttons.Controls.Add(simpleButtonSave);
            buttons.Controls.Add(simpleButtonCancel);
            // The filling table is added first and the top label and bottom panel after it, so the
            // panel and label are docked first and the table takes the middle.
            Controls.Add(fields);
            Controls.Add(labelMessage);
            Controls.Add(buttons);
            // Both dates start at today; without showDates they can't be changed.
            dateEditStart.Enabled = dateEditEnd.Enabled = showDates;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(460, 320);
        }

        /// <summary>The form the automatic ins/outs popup calls (with its host form, which the dialog does not need): a legend as the title, the message, no dates.</summary>
        public FormPriority(object employees, bool replicateReasons, FormDefault formDefaultRef, object schedules, object contingents, object departments, object accessGroups, object options, object parent, object priorities,
            string legend, string message, string extra, string extra2) : this(employees, replicateReasons, schedules, contingents, departments, accessGroups, options, parent, priorities, message, legend, extra, false) { }

        /// <summary>
        /// Fields1 to Fields4 set the labels of the four rows, in the same order as the table rows.
        /// </summary>
        public string Fields1 { get => labelFields1.Text; set => labelFields1.Text = value; }
        public string Fields2 { get => labelFields2.Text; set => labelFields2.Text = value; }
        public string Fields3 { get => labelFields3.Text; set => labelFields3.Text = value; }
        public string Fields4 { get => labelFields4.Text; set => labelFields4.Text = value; }
        public string BtnSave { get => simpleButtonSave.Text; set => simpleButtonSave.Text = value; }
        public string BtnCancel { get => simpleButtonCancel.Text; set => simpleButtonCancel.Text = value; }
        public Image ImageOk { get => simpleButtonSave.Image; set => simpleButtonSave.Image = value; }
        public Image ImageCancel { get => simpleButtonCancel.Image; set => simpleButtonCancel.Image = value; }

        /// <summary>
        /// Both lists start empty, so Save with nothing assigned sends nothing and logs an empty
        /// message.
        /// </summary>
        private List<ReasonDto> reasons = new List<ReasonDto>();
        private List<Guid> deviceIds = new List<Guid>();

        public List<ReasonDto> listReasonSelected
        {
            get => reasons;
            set
            {
                // A null value becomes an empty list. The given list is kept, not copied, so later
                // changes to it change what Save sends but not the lines already shown.
                reasons = value ?? new List<ReasonDto>();
                listBoxReasons.Items.Clear();
                // Each reason is listed as its code, a space, then its name.
                listBoxReasons.Items.AddRange(reasons.Select(r => (object)(r.Code + " " + r.Name)).ToArray());
            }
        }

        public List<Guid> listCompanyIdSelected
        {
            get => deviceIds;
            set
            {
                deviceIds = value ?? new List<Guid>();
                listBoxDevices.Items.Clear();
                // Each id shows as the loaded terminal's name, or as its text when no loaded
                // terminal has that id.
                listBoxDevices.Items.AddRange(deviceIds.Select(id => (object)(Parametro.GetDevice(id.ToString())?.Name ?? id.ToString())).ToArray());
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (DialogResult == DialogResult.OK && !e.Cancel)
            {
                // Unlike ClockPeopleInSelectedDevices, there is no pause between terminals and no
                // wait cursor, and the result lines are only logged, not kept.
                FormMain.WriteMessageToLogFile(string.Join(" ", ReasonSender.Send(deviceIds.Cast<object>(), reasons, 0)));
            }
        }
    }

    public partial class FormMain
    {
        public static string BTN_NEW_CLOCK_SUPPORTED_DEVICES_TEXT => SendReasonsTexts.Get("NewClockSupportedDevices");
        public static string BTN_CLOCK_PEOPLE_TEXT => SendReasonsTexts.Get("ClockPeople");

        /// <summary>The small icons of the screens' buttons, as LoadImagesToImageCollection gives them.</summary>
        public void LoadSmallImagesToImageCollection(DevExpress.Utils.ImageCollection images)
        {
            LoadImagesToImageCollection(images);
        }

        /// <summary>Closes the screen open in the main panel.</summary>
        public void closeControlPanel()
        {
            closePaginaPrincipal();
        }

        /// <summary>The send-reasons screen, with the terminals loaded as the program loads them.</summary>
        public SendReasons OpenSendReasons()
        {
            // The terminals are loaded before the screen is built, so the screen and the send code
            // find the current set.
            appPar.LoadDevices(true, false);
            var screen = new SendReasons();
            OpenForm(screen, LanguageResource.SendReasons, false);
            // The screen gets its main-form reference only after OpenForm has shown it.
            screen.SetFormMainReference(this);
            return screen;
        }
    }
}

namespace track.domain.Dtos.Device
{
    /// <summary>A reason for a new terminal (nothing of it is read by the screens).</summary>
    public class ReasonNewClockDto
    {
    }

    /// <summary>The kinds of supported device; the reasons go to the terminals.</summary>
    public enum SupportedDeviceType
    {
        /// <summary>
        /// As the zero member, TERMINAL is also the default value of the enum.
        /// </summary>
        TERMINAL = 0,
    }
}

namespace track.DataAccessShared.Services
{
    /// <summary>The terminals of the company: those the program loaded (Parametro.LoadDevices).</summary>
    public static partial class CompaniesService
    {
        public static bool GetSupportedDevicesFromCompany(Guid companyKey, out List<SupportedDeviceDto> supportedDevices)
        {
            // A null device list counts as empty, and entries that are not DeviceConnection
            // objects are skipped. Guid.Parse throws FormatException if a terminal's id is not
            // GUID text.
            supportedDevices = (Logic.Parameters.AllDevices ?? new System.Collections.ArrayList()).OfType<DeviceConnections.DeviceConnection>()
                .Select(d => new SupportedDeviceDto { IdSupportedDevice = Guid.Parse(d.IdDevice), Name = d.Name, OracleDeviceUid = d.IdDevice, Type = (int)SupportedDeviceType.TERMINAL })
                .ToList();
            // Always succeeds; an empty list is the only sign of no terminals.
            return true;
        }
    }

    public static partial class CronJobServices
    {
        /// <summary>The reasons, as the reasons screen lists them.</summary>
        public static List<ReasonDto> GetListReasonEmployee()
        {
            return new global::time.track.Construction.ReasonFacade(CompaniesService.Logic).GetAll();
        }

        public static bool GetSupportedDevices(Guid idSupportedDevice, out SupportedDeviceDto supportedDevice)
        {
            // Each call rebuilds the whole list of loaded terminals and searches it from the
            // start.
            CompaniesService.GetSupportedDevicesFromCompany(Guid.Empty, out List<SupportedDeviceDto> devices);
            // With no match, the out value is null and the method returns false.
            supportedDevice = devices.FirstOrDefault(d => d.IdSupportedDevice == idSupportedDevice);
            return supportedDevice != null;
        }

        /// <summary>The company of the program's database (its root department), its id as its integration reference.</summary>
        public static bool GetCompaniesAsync(Guid idCompany, out CompanyDto company)
        {
            // The id is looked up as a department; only when a department exists is a company
            // built.
            var root = CompaniesService.Logic.CrudService.Get<DepartmentDto>(idCompany);
            // The reference is the id in the standard hyphenated GUID text.
            company = root == null ? null : new CompanyDto { IntegrationRefId = idCompany.ToString() };
            return company != null;
        }

        /// <summary>The pause between two terminals while sending (appSettings ClockVisualMilisseconds, else none).</summary>
        public static int GetClockVisualMilissecondsSupportedDevice()
        {
            // A missing or non-numeric setting gives 0, which Send treats as no pause; "250" gives
            // 250 ms between terminals.
            return int.TryParse(ConfigurationManager.AppSettings["ClockVisualMilisseconds"], out int pause) ? pause : 0;
        }
    }
}

namespace track.DataAccessLocal.Services
{
    /// <summary>Where a terminal is: its local id, address and company.</summary>
    public class DeviceConnectionInfo
    {
        public string localId { get; set; }
        public string ip { get; set; }
        public string companyId { get; set; }
    }

    public static class CronJobServices
    {
        /// <summary>The loaded terminal with that id, in the company of the program's database; null fields when none.</summary>
        public static DeviceConnectionInfo FindLocalIdAndIpByUUID(string uuid)
        {
            DeviceConnections.DeviceConnection device = global::time.track.Parametro.GetDevice(uuid);
            // An unknown id gives an object with all fields null rather than null, so callers can
            // read the fields directly but have to check localId to tell whether a terminal was
            // found.
            return device == null
                ? new DeviceConnectionInfo()
                : new DeviceConnectionInfo { localId = device.IdDevice, ip = device.Ip, companyId = global::track.domain.AppIdentifiers.idDepartment.ToString() };
        }
    }
}
