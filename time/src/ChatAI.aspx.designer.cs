public partial class ChatAI
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::DevExpress.Web.ASPxImage PageHeaderImage;
    protected global::DevExpress.Web.ASPxMemo ASPxMemoMessage;
    protected global::DevExpress.Web.ASPxButton ASPxButtonSend;
}
