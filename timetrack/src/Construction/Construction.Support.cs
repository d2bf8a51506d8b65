/*
 * Supplies the construction screens with their texts and a few shared helpers. Each text is looked
 * up by key in the program's resource manager and falls back to a built-in English string when the
 * lookup yields null. Alongside sit an error message box, an immutable service response with its
 * reason variant, and caption providers for two forms. The empty namespace declarations at the end
 * let using directives that name them compile.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using track.domain.Entities;

namespace time.track.Construction
{
    /// <summary>The message texts of the construction screens.</summary>
    public static class Messages
    {
        /// <summary>
        /// GetString reads the current UI culture each time the property is read, and returns null
        /// for a missing key, in which case the literal after ?? is shown.
        /// </summary>
        public static string TEXT_INFORMATION => global::time.track.Resources.ResourceManager.GetString("Information") ?? "Information";
        public static string ONE_DEFINITION_EDIT_OR_DELETE => global::time.track.Resources.ResourceManager.GetString("ONE_DEFINITION_EDIT_OR_DELETE") ?? "Select only one record to edit or delete.";
        public static string FIELD_REQUIRED => global::time.track.Resources.ResourceManager.GetString("FIELD_REQUIRED") ?? "This field is required.";
        /// <summary>
        /// The resource key differs from the property name, so renaming the key alone leaves this
        /// on the fallback text.
        /// </summary>
        public static string MAX_LESS_THAN_MIN => global::time.track.Resources.ResourceManager.GetString("ValueOfMaxLengthCannotBeLessMinimum") ?? "The maximum cannot be less than the minimum.";
        public static string CONFIRM_DELETE => global::time.track.Resources.ResourceManager.GetString("ConfirmDelete") ?? "Delete the selected records?";
    }
}

namespace UtilLibrary
{
    public static class UtilToolbox
    {
        public static void ShowErrorMessage(string message)
        {
            // The caption uses the same key-with-fallback lookup as the messages, and the box
            // offers only an OK button.
            XtraMessageBox.Show(message, global::time.track.Resources.ResourceManager.GetString("Error") ?? "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}

namespace track.domain.PO.Response
{
    /// <summary>What a service answers to a save: success, its message, the saved record.</summary>
    public class ServiceResponse<T>
    {
        /// <summary>
        /// Set once in the constructor and read only through the getters below; with no setters, a
        /// response cannot change after it is built.
        /// </summary>
        private readonly bool success;
        private readonly string message;
        private readonly T modelObject;

        public ServiceResponse(bool success, string message, T modelObject)
        {
            this.success = success;
            this.message = message;
            this.modelObject = modelObject;
        }

        public bool getSuccess() => success;
        public string getMessage() => message;
        public T getModelObject() => modelObject;
    }

    /// <summary>
    /// Fixes T to ReasonDto and adds nothing else; getModelObject returns whatever reason was
    /// passed in, null included.
    /// </summary>
    public class ReasonResponse : ServiceResponse<ReasonDto>
    {
        public ReasonResponse(bool success, string message, ReasonDto reason) : base(success, message, reason)
        {
        }
    }

    /// <summary>The fault detail a remote service returns.</summary>
    public class ServiceError
    {
        public string Message { get; set; }

        /// <summary>
        /// Returns Message as it is, so a response whose message was never set prints as null.
        /// </summary>
        public override string ToString() => Message;
    }
}

namespace track.resources.FormsResources
{
    /// <summary>The texts of the reasons list.</summary>
    public class FormReasonsSearch
    {
        /// <summary>
        /// For example, a missing "BackColor" key yields "Back colour". The helper is private, so
        /// FormReasonsDetails keeps its own copy.
        /// </summary>
        private static string Text(string key, string text) => global::time.track.Resources.ResourceManager.GetString(key) ?? text;

        public string getGroupControlSearchText() => Text("Reasons", "Reasons");
        /// <summary>
        /// The key "ID" falls back to "Id", since keys and fallbacks need not match in case.
        /// </summary>
        public string getGridColumnIdCaption() => Text("ID", "Id");
        public string getGridColumnNameCaption() => Text("Name", "Name");
        public string getGridColumnCodeCaption() => Text("Code", "Code");
        public string getGridColumnDescriptionCaption() => Text("Description", "Description");
        public string getGridColumnBackColorCaption() => Text("BackColor", "Back colour");
        public string getGridColumnTextColorCaption() => Text("TextColor", "Text colour");
    }

    /// <summary>The texts of the reason's details.</summary>
    public class FormReasonsDetails
    {
        private static string Text(string key, string text) => global::time.track.Resources.ResourceManager.GetString(key) ?? text;

        public string getGroupControl1Text() => Text("Reason", "Reason");
        public string getLayoutControlItemNameText() => Text("Name", "Name");
        public string getLayoutControlItem1Text() => Text("Contingents", "Contingents");
    }

    /// <summary>The texts of the school schedule's details.</summary>
    public class FormSchoolSchedulesDetails
    {
    }
}

// Namespaces the construction screens import and use nothing from.
namespace track.domain.Providers { }
namespace track.application.Providers { }
namespace track.application.filters { }
namespace track.domain.Filters { }
namespace time.track.Construction.LookUp { }
namespace time.track.Construction.FormsFeedBack { }
namespace time.track.Construction.Exporter { }
namespace track.domain.get_things_done.ReasonService.Response { }
namespace track.infrastructure.logging.Response { }
namespace track.infrastructure.logging.Module.Galvaro { }
namespace track.infrastructure.logging.Module.Permissions { }
namespace track.infrastructure.logging.Module.BusinessRules { }
namespace track.infrastructure.logging.Module.Administrators { }
namespace track.infrastructure.logging.Module.BusinessCentral { }
namespace DevExpress.XtraEditors.ViewInfo { }
namespace DevExpress.XtraExport { }
namespace DevExpress.XtraGrid.Export { }
