// Stand-in for DevExpress.Web (see GridView.cs): lets the list editors (ASPxComboBox, ASPxListBox,
// ASPxCheckBoxList, ASPxRadioButtonList) take their items, and the columns of the combo box and list
// box, from markup: <Items><dx:ListEditItem Text="..." Value="..." /></Items>. Their Items hides the
// list control's own Items, so the page parser cannot reach it as an inner property; the editors parse
// their children as objects instead, and this builder names the object types of the child tags.
using System;
using System.Collections;
using System.Web.UI;

namespace DevExpress.Web
{
    public class ListEditItemsBuilder : ControlBuilder
    {
        public override Type GetChildControlType(string tagName, IDictionary attribs)
        {
            string name = tagName.Substring(tagName.IndexOf(':') + 1);
            if (string.Equals(name, "ListEditItem", StringComparison.OrdinalIgnoreCase))
                return typeof(ListEditItem);
            if (string.Equals(name, "ListBoxColumn", StringComparison.OrdinalIgnoreCase))
                return typeof(ListBoxColumn);
            return null;
        }

        public override bool AllowWhitespaceLiterals()
        {
            return false;
        }

        /// <summary>Adds a parsed item or column to the editor; the Items/Columns wrapper tags and white space are dropped.</summary>
        internal static void Add(object parsed, ListEditItemCollection items, ListBoxColumnCollection columns)
        {
            if (parsed is ListEditItem item)
                items.Add(item);
            else if (parsed is ListBoxColumn column && columns != null)
                columns.Add(column);
        }
    }
}
