/*
 * Lists the current employee's mailbox messages and lets them mark a message as read. The list is
 * fetched once per load or filter change and kept in session. Postbacks rebind from that session
 * copy instead of querying again. Marking a message read updates the stored record and refetches.
 * The row event hides the read button on rows already read.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using track.domain.Entities;
using track.domain.Helpers;

public partial class MailBox : BasePageExtended
{

    public List<MailBoxDto> MailBoxList
    {

        // Session-backed, so the list survives postbacks. It is replaced on every LoadGrid call.
        get { return GetSessionValue<List<MailBoxDto>>("MailBoxList"); }
        set { SetSessionValue("MailBoxList", value); }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess())
        {
            return;
        }
        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("MailBox", "");
            LoadGrid();
        }
        else
        {
            // Postbacks rebind the cached session list so grid paging and commands work without a
            // new query.
            BindGridView();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText("", "");
        SetActiveMenuItems("", "");
        ConfigureGridResources(ASPxGridView1);
        PageHeaderLabel.Text = track.resources.Resources.Localization.Resx.MailBox;
        ASPxCheckBoxShowReaded.Text = track.resources.Resources.Localization.Resx.ShowMessagesRead;
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = MailBoxList; ;
        ASPxGridView1.DataBind();
    }

    private void LoadGrid()
    {
        // The show-read checkbox value is passed to the query, so toggling it changes which
        // messages are fetched.
        MailBoxList = TimeTrackLogic.Logic.ChatRepository.GetMailBoxListDtoByEmployee(this.EmployeeDetails.Employee.IdEmployees,  ASPxCheckBoxShowReaded.Checked);
        BindGridView();
    }

    protected void ButtonReaded_Command(object sender, CommandEventArgs e)
    {
        Guid id;
        if (Guid.TryParse(e.CommandArgument.ToString(), out id))
        {
            // The id is looked up only in the session list, so a message not currently shown to
            // this user is ignored.
            MailBoxDto mb = MailBoxList.FirstOrDefault(x => x.IdMailBox == id);
            if (mb != null)
            {
                // Readed is an integer flag, and 1 means read. Hidden rows and button visibility
                // rely on that same value.
                mb.Readed = 1;
                CrudService.Update(mb);
                LoadGrid(); 
            }

        }
    }
    protected void ASPxCheckBoxShowReaded_CheckedChanged(object sender, EventArgs e)
    {
        LoadGrid();
    }

    protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        // The button is looked up before the row-type check, so for non-data rows it may be null
        // but is never used.
        System.Web.UI.WebControls.ImageButton ButtonReaded = ASPxGridView1.FindRowCellTemplateControl(e.VisibleIndex, ASPxGridView1.Columns["Readed"] as DevExpress.Web.GridViewDataColumn, "ButtonReaded") as System.Web.UI.WebControls.ImageButton;
        if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
        {
            return;
        }
                
        e.Row.Height = System.Web.UI.WebControls.Unit.Pixel((int)34);
        // A missing or non-numeric Readed value falls back to 0, so the row keeps its read button.
        if (e.GetValue("Readed").GetInt(0) == 1)
        {
            ButtonReaded.Visible = false;
        }
        else
        {
            ButtonReaded.Visible = true;
        }                
    }
}
