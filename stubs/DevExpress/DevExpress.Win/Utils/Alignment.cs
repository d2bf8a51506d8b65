// Stand-in for the DevExpress.Utils text alignment enums (DevExpress WinForms) that control
// appearances use.
namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
}
