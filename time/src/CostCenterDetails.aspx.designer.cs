public partial class AuxiliaryTables_CostCenterDetails
{
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxName;
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxDescription;
    protected global::DevExpress.Web.ASPxTextBox ASPxTextBoxCode;
    protected global::SelectionTree SelectionTree;
    protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelName;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelDescription;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelCode;
    protected global::DevExpress.Web.ASPxButton ButtonSave;
    protected global::DevExpress.Web.ASPxLabel ASPxLabelCostCenter;
    protected global::DevExpress.Web.ASPxButton ButtonBack;
}
