/*
 * Lets the user pick an operation from the operations table, fill in its text fields, and run that
 * operation against the web service held in sgmApi. When the reply contains sgmApi.responseOk, the
 * field values can be saved as JSON under lib/API and SessionCache's unit list is rebuilt. Each
 * text field is tied to an operation by its layout item Tag, which holds the operation id, and
 * every scan walks the groups nested in layoutControlGroupOperationControls. Field values reach
 * the request object by reflection: the Operation column names a property of sgmApi.data, and each
 * control's Name names a property of that child object. Choosing an operation replaces sgmApi and
 * runs the test; when no operation is chosen, the saved JSON is also loaded back into the fields.
 * Results and ECP error details go to memoLog, buttonTest and the title group's header button.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using track.application.Logic.FingerPrint;
using track.application.ViewModels.SapViewModel;
using track.application.Workflow;
using track.display;
using track.domain.Entities;
using track.exceptions;
using DevExpress.Utils.Extensions;
using track.application.Model;
using track.infrastructure.integration;
using track.resources;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using Serilog;
using System.Linq;
using DevExpress.XtraWaitForm;
using DevExpress.XtraBars.Docking;
using track.framework.Forms;
using System.Data;
using System.Text.RegularExpressions;
using TrackAutoReports;
using track.application.ViewModels;
using DevExpress.XtraExport.Helpers;
using System.IO;

namespace time.track {
    [ToolboxItem(false)]
    public partial class IntegrationSGMAPI : DevExpress.XtraEditors.XtraUserControl {
        private ImportExport form;
        /// <summary>
        /// Operations offered by the lookup, read through their OperationId and Operation columns.
        /// The Operation text must equal a property name on sgmApi.data, or the reflection steps
        /// that use it find no property.
        /// </summary>
        private DataTable operations;
        /// <summary>
        /// Id of the operation in use, where 0 means none has been chosen yet. It is also the Tag
        /// value that marks which text fields belong to the operation.
        /// </summary>
        private int selectedOperation;
        private ArrayList allControls;
        private readonly FormMain main;
        /// <summary>
        /// Request object for the current operation. It is replaced on every lookup change and
        /// again before saving, and OnControlTextValidated fills its data graph through reflection.
        /// </summary>
        public SgmApi sgmApi { get; set; }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControlMain;
        private DevExpress.XtraLayout.LayoutControl layoutControlMain;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.PanelControl panelControlMain;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditOperations;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemOperations;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupOperationTitle;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemOperationTitl;
        private DevExpress.XtraEditors.TextEdit textEditURL;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.SimpleButton simpleButtonTestDBConnection;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;

        public IntegrationSGMAPI(FormMain main) {
            InitializeComponent();
            this.main = main;
        }

        public void SetFormReference(ImportExport frm) {
            form = frm;
        }

        public override void Refresh() {
            base.Refresh();
        }

        /// <summary>
        /// The operation title uses the same &amp;nbsp; and &lt;b&gt; wrapping that
        /// lookUpEditOperations_EditValueChanged repeats when it appends the chosen operation's
        /// name.
        /// </summary>
        public void InitializeLanguageResource() {
            simpleButtonTestDBConnection.Text = Language.GetString("test");
            layoutControlGroup1.Text = Language.GetString("sgm_ws_connection_settings");
            layoutControlGroupOperationTitle.Text = "&nbsp;<b>" + Language.GetString("sgm_ws_choose_an_operation") + "</b>" ;
        }

        /// <summary>
        /// Passing true means a successful test also saves the fields to the operation's JSON file.
        /// Any exception inside is caught and reported by TestDBConnectionAsync itself, so none
        /// escapes this async void handler.
        /// </summary>
        private async void simpleButtonTestDBConnection_Click(object sender, EventArgs e) {
            await TestDBConnectionAsync(true);
        }

        /// <summary>
        /// Returns the control of the first layout item whose Tag equals operationId, searching
        /// only the groups one level below layoutControlGroupOperationControls, so items placed
        /// directly in the top group are never found. A Tag that is not a boxed int throws on the
        /// unboxing cast and is skipped by the empty catch. Null comes back when nothing matches.
        /// </summary>
        private Control FindControl(int operationId) {
            foreach (object o in layoutControlGroupOperationControls.Items) {
                if (o is LayoutControlGroup) {
                    foreach (object p in ((LayoutControlGroup)o).Items) {
                        if (p is LayoutControlItem) {
                            try {
                                if (((LayoutControlItem)p).Tag != null && ((int)((LayoutControlItem)p).Tag == (int)operationId))
                                    return (Control)((LayoutControlItem)p).Control;
                            }
                            catch (Exception ex) { }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Runs on every lookup change, including a change to null. A real choice is tested with
        /// saving on. A null value falls back to the first row and is tested without saving; on
        /// success the fields are then refilled from the saved JSON.
        /// </summary>
        private async void lookUpEditOperations_EditValueChanged(object sender, EventArgs e) {
            try
            {
                Log.Information("Iniciando alteração de valor do lookUpEditOperations.");
            // Focus moves to the login field before any other check, so this happens even when the
            // operation table is empty.
            textEditLogin.Focus();
            // With no operations the handler stops here, and the session statistics row is not
            // written.
            if (operations.Rows.Count == 0) {
                return;
            }

            // A fresh request object is created on each change, so values typed for a previous
            // operation do not carry over into sgmApi.data.
            sgmApi = new SgmApi();

            // A null EditValue selects the first row's id. This flag is inverted when it is passed
            // to the test call below.
            bool updateFile = ((LookUpEdit)sender).EditValue == null;
            if (updateFile)
                selectedOperation = (int)operations.Rows[0]["OperationId"];
            else
                selectedOperation = Convert.ToInt32(((LookUpEdit)sender).EditValue);

            // DataTable.Select takes filter text such as OperationId = 4. An id that is not in the
            // table yields an empty array, and the title, test and reload are all skipped.
            var i = operations.Select("OperationId = " + selectedOperation);

            if (i.Length > 0) {
                layoutControlGroupOperationTitle.Text = "&nbsp;<b>" + Language.GetString("sgm_ws_choose_an_operation") + ": " + i[0]["Operation"] + "</b>";

                // Passes !updateFile. A user's choice (updateFile false) is tested with saving on.
                // The null fallback is tested without saving, since its values are read back from
                // disk right after.
                bool operationClearedAndLoaded = await TestDBConnectionAsync(!updateFile);

                if (operationClearedAndLoaded) {
                    if (updateFile) {
                        // Reads lib/API/{id}.json under the application path, the same file
                        // TestDBConnectionAsync writes after a successful save, and replaces
                        // sgmApi with its contents. A missing file throws, and the outer catch
                        // logs it.
                        sgmApi = TrackApi.GetJson<SgmApi>(File.ReadAllText(Language.GetAppPath() + @"/lib/API/" + selectedOperation.ToString() + ".json"));

                        // Treats the Operation column's text as a property name on sgmApi.data to
                        // reach the object that holds this operation's field values.
                        object value = sgmApi.data.GetType().GetProperty(i[0]["Operation"].ToString()).GetValue(sgmApi.data);
                        Type type = value.GetType();

                        System.Collections.Generic.List<string> fields = TrackFrameworkUtils.GetFieldsAsList(type);

                        // The field at position idx goes to the first control whose Tag is idx +
                        // 1. For example, the third field (idx 2) fills the control tagged 3.
                        // Property values that are not strings become null through the as cast,
                        // and fields with no matching control are skipped.
                        for (int idx = 0; idx < fields.Count; idx++) {
                            Control v = FindControl((int)idx + 1);
                            if (v != null)
                                v.Text = type.GetProperty(fields[idx]).GetValue(value) as string;
                        }
                    }
                }
            }

            // insert into user session info
            new StatisticsUserSessions().Insert("Preenchimento do formulário de integração geral para a Pelbevo");
                Log.Information("Finalizando alteração de valor do lookUpEditOperations.");
            }
            catch (Exception ex)
            {
                // A failure anywhere in the handler ends here, so the statistics row and the
                // closing log line are skipped.
                Log.Error(ex, "Ocorreu um erro durante a alteração de valores do campo lookUpOperation de SGM API");
            }
        }

        /// <summary>
        /// Copies the text of each non-empty control tagged operationId into the request object.
        /// Empty controls keep the earlier value. A control that is not a TextEdit, or whose Name
        /// matches no property, throws and is passed over by the catch, so the remaining controls
        /// are still copied.
        /// </summary>
        private void OnControlTextValidated(int operationId, string operation) {
            // Goes through all of the controls on the operation group, checkes, what control passed through
            foreach (object o in layoutControlGroupOperationControls.Items) {
                if (o is LayoutControlGroup) {
                    foreach (object p in ((LayoutControlGroup)o).Items) {
                        if (p is LayoutControlItem) {
                            try {
                                if (((LayoutControlItem)p).Tag != null && ((int)((LayoutControlItem)p).Tag == operationId)) {
                                    TextEdit textEdit = (TextEdit)((LayoutControlItem)p).Control;
                                    if (textEdit.Text != "") {
                                        // The control passed through, sets the object field, through GetType()
                                        // First finds the property in the class
                                        var i = operations.Select($"OperationId = {operationId}");
                                        string tr = $"{i[0]["Operation"]}";
                                        var data = sgmApi.data;
                                        var s = data.GetType().GetProperty(tr);
                                        // Gets its child, for ex. in this case the SgmWebServiceApiTest has an object as a product of from the property... 
                                        var data1 = s.GetValue(data, null);
                                        // Sets the for it's child a property with a given name 
                                        var property = data1.GetType().GetProperty(textEdit.Name);
                                        // Values are always written as strings. If the target
                                        // property has another type, SetValue throws and that
                                        // control is skipped.
                                        property.SetValue(data1, textEdit.Text, null);
                                        // The data object holding data1 is given back to sgmApi
                                        sgmApi.GetType().GetProperty("data").SetValue(sgmApi, data, null);
                                    }
                                }
                            }
                            catch (Exception ex) { }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Blanks the text and whitens the background of every TextEdit tagged with the given
        /// operation id. Items of any other control type throw on the cast and are passed over.
        /// </summary>
        public void ClearControl(int type) {
            // Goes through each control in operations and resets any TextEdit
            foreach (object o in layoutControlGroupOperationControls.Items) {
                if (o is LayoutControlGroup) {
                    foreach (object p in ((LayoutControlGroup)o).Items) {
                        if (p is LayoutControlItem) {
                            try {
                                if (((LayoutControlItem)p).Tag != null && (int)((LayoutControlItem)p).Tag == type) {
                                    TextEdit textEdit = (TextEdit)((LayoutControlItem)p).Control;
                                    textEdit.Text = "";
                                    textEdit.BackColor = System.Drawing.Color.White;
                                }
                            }
                            catch (Exception ex) { }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only on the path where the reply contains sgmApi.responseOk, after the
        /// button is updated, the fields are optionally saved and SessionCache's unit list is
        /// reloaded. Every other outcome, including any exception caught at the end, returns false.
        /// updateFile affects only the JSON save.
        /// </summary>
        private async Task<bool> TestDBConnectionAsync(bool updateFile) {
            try
            {
                Log.Information("Iniciando teste de conexão do SAP SGM API");
            // When nothing is chosen and no id is remembered, the method stops before touching the
            // button or calling the service.
            if (lookUpEditOperations.EditValue == null && selectedOperation == 0)
                return false;

            // A lookup value with no remembered id falls back to the first row, so the operations
            // table needs at least one row here.
            if (selectedOperation == 0)
                selectedOperation = (int)operations.Rows[0]["OperationId"];

            // buttonTest is switched to a busy look here; each outcome branch below restores its
            // caption and re-enables it.
            if (buttonTest != null) {
                // Shows refreshing status
                buttonTest.ImageOptions.ImageIndex = 37;
                buttonTest.Caption = Language.GetString("progress") + "...";
                buttonTest.Properties.Enabled = false;
                buttonTest.Properties.Appearance.BackColor = System.Drawing.Color.White;
                buttonTest.Properties.Appearance.ForeColor = System.Drawing.Color.DarkGray;
            }

            // Tests the db connection
            string response = null;
            // Counts the collected values. When saving, it is also used to pick the last two
            // values as credentials.
            int idx = 0;
            // Five slots, each starting as "x", so a slot with no matching control still holds
            // text. A sixth matching control throws on the store, and the per-item catch skips it.
            string[] args = new string[] { "x", "x", "x", "x", "x" };
            System.Collections.Generic.List<string> responseList = null;

            // Collects field values in layout order from the controls tagged with
            // selectedOperation. A control with an edit mask is treated as a date and sent as
            // yyyyMMdd. C# evaluates the index before the right side, so a date that fails to
            // parse still advances idx and leaves "x" in its slot.
            foreach (object o in layoutControlGroupOperationControls.Items) {
                if (o is LayoutControlGroup) {
                    foreach (object p in ((LayoutControlGroup)o).Items) {
                        if (p is LayoutControlItem) {
                            try {
                                // Check all of the controls for an equal tag
                                if (((LayoutControlItem)p).Tag != null && (int)((LayoutControlItem)p).Tag == selectedOperation) {
                                    // If tag is equal find the control
                                    TextEdit textEdit = (TextEdit)((LayoutControlItem)p).Control;

                                    // If the control is a date field the text is generated
                                    if (!string.IsNullOrEmpty(textEdit.Mask.EditMask))
                                        args[idx++] = DateTime.Parse(textEdit.Text).ToString(@"yyyyMMdd");
                                    else
                                        args[idx++] = textEdit.Text;
                                }
                            }
                            catch (Exception ex) { }
                        }
                    }
                }
            }
            // Operations other than 2 and 3 authenticate with the first two collected values and
            // get one string back. responseList stays null for them, which routes the result into
            // the responseOk check.
            if (selectedOperation != 2 && selectedOperation != 3) {
                sgmApi.authenticateSAP(args[0], args[1]);

                response = await sgmApi.DoOperation(selectedOperation);
            }
            else {
                // Inputs for the list overload of DoOperation. Operation 2 fills iOperNumber,
                // operation 3 fills iDate and iClock, and iTypeID stays empty.
                var iTypeID = "";
                var iDate = "";
                var iOperNumber = new SelecionarNumerosDeOperadorInput();
                var iClock = new SelecionarRelogiosInput();

                if (selectedOperation == 2) {
                    // Returns false when either value is not an integer and either value is empty.
                    // For example, an eight-digit begin value with an empty end value fails to
                    // parse and is empty, so no request is made.
                    if ((!int.TryParse(args[0], out int r) || !int.TryParse(args[1], out int r1)) && (args[0].Length == 0 || args[1].Length == 0))
                        return false;

                    // Both values are read as yyyyMMdd: characters 0-3 give the year, 4-5 the
                    // month and 6-7 the day. Each date is then reformatted with
                    // Language.ApiSGM_date_format. A value shorter than eight characters throws
                    // and ends in the outer catch.
                    object x = new {
                        operationNumbersPeriod = new {
                            dateBegin = new DateTime(int.Parse(args[0].Substring(0, 4)), int.Parse(args[0].Substring(4, 2)), int.Parse(args[0].Substring(6, 2))).ToString(Language.ApiSGM_date_format),
                            dateEnd = new DateTime(int.Parse(args[1].Substring(0, 4)), int.Parse(args[1].Substring(4, 2)), int.Parse(args[1].Substring(6, 2))).ToString(Language.ApiSGM_date_format)
                        }
                    };

                    // The anonymous object is serialized to JSON and read back as
                    // SelecionarNumerosDeOperador. Its member names operationNumbersPeriod,
                    // dateBegin and dateEnd therefore carry the mapping.
                    iOperNumber = new SelecionarNumerosDeOperadorInput {
                        SelecionarNumerosDeOperador = TrackApi.GetJson<SelecionarNumerosDeOperador>(TrackApi.GetJsonAsAnonymousType(x, ""))
                    };
                }
                else {
                    // For operation 3 the date comes from the top-level item at index
                    // selectedOperation - 1, which is index 2. An EditValue that is not a string
                    // gives null.
                    var date = layoutControlGroupOperationControls.Items[selectedOperation - 1] as LayoutControlItem;
                    iDate = (date.Control as TextEdit)?.EditValue as string;

                    // Slots 1 to 4 are overwritten with the selected unit and department, so
                    // values collected into them from the form are not sent. The ?. guards cover
                    // only these four reads.
                    args[1] = Language.SelectedUNO?.Code;
                    args[2] = Language.SelectedUNO?.Name;
                    args[3] = Language.SelectedDEP?.Code;
                    args[4] = Language.SelectedDEP?.Name;

                    // Only the INTERNAL bit of the unit's design is masked, so a design that sets
                    // that bit together with others still sends the department code in the clock
                    // list. Any other design sends the unit code.
                    if ((Language.SelectedUNO.design & (int)EmployeeDto.Unit_design.INTERNAL) == (int)EmployeeDto.Unit_design.INTERNAL) {
                        var LISTAUNIDADESCODIGO = new string[] { args[3] };
                        iClock.LISTAUNIDADESCODIGO = LISTAUNIDADESCODIGO.ToList<string>();
                    }
                    else {
                        var LISTAUNIDADESCODIGO = new string[] { args[1] };
                        iClock.LISTAUNIDADESCODIGO = LISTAUNIDADESCODIGO.ToList<string>();
                    }
                }

                // The list overload. Its result feeds both the text shown in memoLog and the
                // branch taken below.
                responseList = await sgmApi.DoOperation(selectedOperation, iTypeID, iDate, iOperNumber, iClock);

                // Builds a preview with each entry on its own line after " > ". It is rebuilt from
                // the filtered list just below.
                response = " > " + string.Join('\n' + " > ", responseList);
                if (responseList == null)
                    responseList = new System.Collections.Generic.List<string>();

                // Remove ECP erros
                responseList = responseList.Where(o => !o.Contains((char)34)).ToList();
                // Entries containing a double quote (char 34) were just dropped, and the text is
                // rebuilt from what remains. For example, the entries ok and "E" leave the single
                // line " > ok". An empty filtered list leads to the responseOk check; any
                // remaining entry leads to the error display.
                response = "";
                foreach (string s in responseList)
                    response += " > " + s + Environment.NewLine;
            }

            // Reads the response
            if (responseList == null || responseList.Count == 0)
                if (response.Contains(sgmApi.responseOk)) {
                    // Success path: the reply contains sgmApi.responseOk. The logged-in flag and
                    // cached unit list are reset here, so the list rebuilt at the end of this
                    // branch is the only one kept.
                    if (buttonTest != null) {
                        // login was ok, clear previous cache and update status as success
                        SessionCache._loggedIn = false;
                        SessionCache._validUentities.Clear();

                        // Shows success on chosen button
                        buttonTest.ImageOptions.ImageIndex = 42;
                        buttonTest.Caption = Language.GetString("test_connection");
                        buttonTest.Properties.Enabled = true;
                        buttonTest.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
                    }

                    // Save the configuration only if the connection was the same as the config, not when testing
                    if (updateFile) {
                        // Saving starts from a new request object authenticated with the last two
                        // collected values. With four fields filled, idx is 4 and args[2] and
                        // args[3] are used. With fewer than two values the index goes negative,
                        // throws into the outer catch, and nothing is saved.
                        sgmApi = new SgmApi();

                        sgmApi.authenticateSAP(args[idx - 2], args[idx - 1]);
                        idx = 0;

                        // Each matching control triggers OnControlTextValidated, and each call
                        // copies all matching controls, so repeating the call per control ends in
                        // the same state.
                        foreach (object o in layoutControlGroupOperationControls.Items) {
                            if (o is LayoutControlGroup) {
                                foreach (object p in ((LayoutControlGroup)o).Items) {
                                    if (p is LayoutControlItem) {
                                        try {
                                            if (((LayoutControlItem)p).Tag != null && (int)((LayoutControlItem)p).Tag == selectedOperation) {
                                                TextEdit textEdit = (TextEdit)((LayoutControlItem)p).Control;

                                                OnControlTextValidated(selectedOperation, "");
                                            }
                                        }
                                        catch (Exception ex) { }
                                    }
                                }
                            }
                        }
                        // Written to the path that lookUpEditOperations_EditValueChanged reads
                        // back when no operation is chosen.
                        TrackApi.SaveJson(sgmApi.GetJson(), $"{Language.GetAppPath()}/lib/API/{selectedOperation}.json");
                    }

                    // Test for openning the connection by loggin in to ecp and create the uEntity list for future use
                    if (typeof(SessionCache)
                        .Assembly
                        .GetType("track.application.Model.SessionCache")
                        .GetField("_validUentities", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                        .GetValue(this) != null)

                        typeof(SessionCache)
                            .Assembly
                            .GetType("track.application.Model.SessionCache")
                            .GetMethod("Clear")
                            .Invoke(this, null);

                    // Just above, the static _validUentities field is read through reflection and,
                    // when not null, SessionCache's Clear method is invoked. Here the field is
                    // replaced with the Post_ListaAutorizacoesUnidadeOrganizacional property of
                    // sgmApi.data. For static members the this target is ignored, and SetValue
                    // throws if the value's type does not fit the field.
                    typeof(SessionCache)
                        .Assembly
                        .GetType("track.application.Model.SessionCache")
                        .GetField("_validUentities", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                        .SetValue(this,
                        sgmApi.data.GetType().GetProperty("Post_ListaAutorizacoesUnidadeOrganizacional").GetValue(sgmApi.data)
                        );

                    return true;
                }
                else {
                    // Failure path: the reply does not contain sgmApi.responseOk.
                    var showError = true;

                    // As on the success path, the flag and unit list are reset, but nothing in
                    // this branch reloads the list.
                    if (buttonTest != null) {
                        // login was not ok, clear cache and update status as failed
                        SessionCache._loggedIn = false;
                        SessionCache._validUentities.Clear();

                        // Show ws error on chosen button
                        buttonTest.ImageOptions.ImageIndex = 62;
                        buttonTest.Caption = Language.GetString("test_connection");
                        buttonTest.Properties.Enabled = true;
                        buttonTest.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
                    }

                    // A non-null but empty list means the list overload ran, so that call is
                    // repeated once with empty inputs. Operations other than 2 and 3 leave
                    // responseList null and are not retried.
                    if (responseList != null && responseList.Count == 0) {
                        if (selectedOperation != 2 && selectedOperation != 3) {
                            sgmApi.authenticateSAP(args[0], args[1]);
                            response = await sgmApi.DoOperation(selectedOperation);
                        }
                        else {
                            responseList = await sgmApi.DoOperation(selectedOperation, "", "", new SelecionarNumerosDeOperadorInput(), new SelecionarRelogiosInput());
                        }
                    }

                    // ECP errors are recognised by matching the reply text against
                    // ResourceText.PiggyBackRegex. The header button is then set to busy, and the
                    // parsed detailsOfError is shown in red, or nothing if parsing gives null.
                    if (responseList != null && responseList.Count == 0 && Regex.IsMatch(response, ResourceText.PiggyBackRegex)) {
                        var error = TrackApi.GetEcpErrors(response);

                        layoutControlGroupOperationTitle.CustomHeaderButtons[0].ImageOptions.ImageIndex = 37;
                        layoutControlGroupOperationTitle.CustomHeaderButtons[0].Caption = Language.GetString("progress") + "...";
                        layoutControlGroupOperationTitle.CustomHeaderButtons[0].Properties.Enabled = false;
                        layoutControlGroupOperationTitle.CustomHeaderButtons[0].Properties.Appearance.BackColor = System.Drawing.Color.White;
                        layoutControlGroupOperationTitle.CustomHeaderButtons[0].Properties.Appearance.ForeColor = System.Drawing.Color.DarkGray;

                        layoutControlItem4.Text = "";
                        memoLog.Text = error?.detailsOfError;
                        memoLog.ForeColor = System.Drawing.Color.Red;
                    }
                    else {
                        // Otherwise both branches apply the same busy header look, whether or not
                        // an entry reports webServiceCallStatus Failure, and the reply goes to
                        // memoLog in grey.
                        if (responseList != null)
                            if (responseList.FirstOrDefault(o => o.Contains(">webServiceCallStatus: Failure")) != null) {
                                layoutControlGroupOperationTitle.CustomHeaderButtons[0].ImageOptions.ImageIndex = 37;
                                layoutControlGroupOperationTitle.CustomHeaderButtons[0].Caption = Language.GetString("progress") + "...";
                                layoutControlGroupOperationTitle.CustomHeaderButtons[0].Properties.Enabled = false;
                                layoutControlGroupOperationTitle.CustomHeaderButtons[0].Properties.Appearance.BackColor = System.Drawing.Color.White;
                                layoutControlGroupOperationTitle.CustomHeaderButtons[0].Properties.Appearance.ForeColor = System.Drawing.Color.DarkGray;
                            }
                            else {
                                layoutControlGroupOperationTitle.CustomHeaderButtons[0].ImageOptions.ImageIndex = 37;
                                layoutControlGroupOperationTitle.CustomHeaderButtons[0].Caption = Language.GetString("progress") + "...";
                                layoutControlGroupOperationTitle.CustomHeaderButtons[0].Properties.Enabled = false;
                                layoutControlGroupOperationTitle.CustomHeaderButtons[0].Properties.Appearance.BackColor = System.Drawing.Color.White;
                                layoutControlGroupOperationTitle.CustomHeaderButtons[0].Properties.Appearance.ForeColor = System.Drawing.Color.DarkGray;
                            }

                        layoutControlItem4.Text = "";
                        memoLog.ForeColor = System.Drawing.Color.DarkGray;
                        // A null reply, or one that mentions System.IO.IOException, leaves the log
                        // empty instead of showing the raw text.
                        memoLog.Text = (response != null && !response?.Contains("System.IO.IOException:") == true) ? response : "";
                    }
                }
            else {

            // Reached when the filtered list still holds entries. The button gets its
            // test_connection caption back and is re-enabled.
            if (buttonTest != null)
                if (responseList.Count == 0) {
                    // Shows success on chosen button
                    buttonTest.ImageOptions.ImageIndex = 42;
                    buttonTest.Caption = Language.GetString("test_connection");
                    buttonTest.Properties.Enabled = true;
                    buttonTest.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
                }
                else {
                    // Show ws error on chosen button
                    buttonTest.ImageOptions.ImageIndex = 62;
                    buttonTest.Caption = Language.GetString("test_connection");
                    buttonTest.Properties.Enabled = true;
                    buttonTest.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
                }

            // Here the list holds at least one entry. The first entry is parsed by
            // TrackApi.GetEcpErrors, and its detailsOfError is shown in red.
            if (responseList.Count > 0) {
                layoutControlGroupOperationTitle.CustomHeaderButtons[0].ImageOptions.ImageIndex = 37;
                layoutControlGroupOperationTitle.CustomHeaderButtons[0].Caption = Language.GetString("progress") + "...";
                layoutControlGroupOperationTitle.CustomHeaderButtons[0].Properties.Enabled = false;
                layoutControlGroupOperationTitle.CustomHeaderButtons[0].Properties.Appearance.BackColor = System.Drawing.Color.White;
                layoutControlGroupOperationTitle.CustomHeaderButtons[0].Properties.Appearance.ForeColor = System.Drawing.Color.DarkGray;

                var error = TrackApi.GetEcpErrors(responseList.First());

                layoutControlItem4.Text = "";
                memoLog.Text = error?.detailsOfError;
                memoLog.ForeColor = System.Drawing.Color.Red;
            }
            else {
                if (responseList.FirstOrDefault(o => o.Contains(">webServiceCallStatus: Failure")) != null) {
                    layoutControlGroupOperationTitle.CustomHeaderButtons[0].ImageOptions.ImageIndex = 37;
                    layoutControlGroupOperationTitle.CustomHeaderButtons[0].Caption = Language.GetString("progress") + "...";
                    layoutControlGroupOperationTitle.CustomHeaderButtons[0].Properties.Enabled = false;
                    layoutControlGroupOperationTitle.CustomHeaderButtons[0].Properties.Appearance.BackColor = System.Drawing.Color.White;
                    layoutControlGroupOperationTitle.CustomHeaderButtons[0].Properties.Appearance.ForeColor = System.Drawing.Color.DarkGray;
                }
                else {
                    layoutControlGroupOperationTitle.CustomHeaderButtons[0].ImageOptions.ImageIndex = 37;
                    layoutControlGroupOperationTitle.CustomHeaderButtons[0].Caption = Language.GetString("progress") + "...";
                    layoutControlGroupOperationTitle.CustomHeaderButtons[0].Properties.Enabled = false;
                    layoutControlGroupOperationTitle.CustomHeaderButtons[0].Properties.Appearance.BackColor = System.Drawing.Color.White;
                    layoutControlGroupOperationTitle.CustomHeaderButtons[0].Properties.Appearance.ForeColor = System.Drawing.Color.DarkGray;
                }

                layoutControlItem4.Text = "";
                memoLog.ForeColor = System.Drawing.Color.DarkGray;
                memoLog.Text = response;
            }
            }

            // Every path except the responseOk one ends here with false, after the UI has been
            // updated.
            return false;
            }
            catch (Exception ex)
            {
                // Any exception, whether from date parsing, reflection, file access or the service
                // call, goes to TrackFrameworkUtils.RegistaErro, and the test counts as failed.
                TrackFrameworkUtils.RegistaErro(ex, true);
                return false;
            }
        }

        /// <summary>
        /// Designer components are released only on an explicit Dispose, before the base class
        /// releases the control.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
