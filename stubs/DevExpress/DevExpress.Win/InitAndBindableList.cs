using System.ComponentModel;

namespace DevExpress.XtraTreeList
{
    /// <summary>The tree's designer-time initialisation brackets (nothing to defer here).</summary>
    public partial class TreeList : ISupportInitialize
    {
        public void BeginInit() { }

        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>The view's designer-time initialisation brackets (nothing to defer here).</summary>
    public partial class BaseView : ISupportInitialize
    {
        public void BeginInit() { }

        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        /// <summary>A query (an IEnumerable of T that is no list) bound as the list of its rows, as the grid shows any enumerable source.</summary>
        private static object BindableList(object source)
        {
            if (source == null || source is System.Collections.IList || source is System.ComponentModel.IListSource || source is string)
                return source;
            var rows = System.Linq.Enumerable.FirstOrDefault(source.GetType().GetInterfaces(), i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>));
            return rows == null ? source : System.Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(rows.GetGenericArguments()[0]), source);
        }
    }
}
