namespace time.track_portal.Employees
{
    public partial class PanelMakeMovement
    {
        /// <summary>
        /// UpdatePanel1 control.
        /// </summary>
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        /// <summary>
        /// Hidden1 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;

        /// <summary>
        /// Hidden2 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden2;

        /// <summary>
        /// Hidden3 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden3;

        /// <summary>
        /// Hidden4 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden Hidden4;

        /// <summary>
        /// ASPxCheckBoxSendPosition control.
        /// </summary>
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxSendPosition;

        /// <summary>
        /// ASPxLabelWorkCode control.
        /// </summary>
        protected global::DevExpress.Web.ASPxLabel ASPxLabelWorkCode;

        /// <summary>
        /// ASPxComboBoxWorkCode control.
        /// </summary>
        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxWorkCode;

        /// <summary>
        /// ASPxCheckBoxIsTelework control.
        /// </summary>
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxIsTelework;

        /// <summary>
        /// ASPxLabelJustification control.
        /// </summary>
        protected global::DevExpress.Web.ASPxLabel ASPxLabelJustification;

        /// <summary>
        /// ASPxComboBoxMovimentsReasons control.
        /// </summary>
        protected global::DevExpress.Web.ASPxComboBox ASPxComboBoxMovimentsReasons;

        /// <summary>
        /// ASPxLabelObservations control.
        /// </summary>
        protected global::DevExpress.Web.ASPxLabel ASPxLabelObservations;

        /// <summary>
        /// ASPxMemoJustification control.
        /// </summary>
        protected global::DevExpress.Web.ASPxMemo ASPxMemoJustification;
    }
}
