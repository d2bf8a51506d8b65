/*
 * Supplies the terminal-log screen's texts, message boxes and installation settings. Each text
 * property looks up its own name through ResourceLoader.GetString on every read, so a string
 * follows the current UI culture. A key with no resource comes back as the key itself. The confi
 * methods show modal DevExpress boxes with a single OK button and a localized caption.
 * AppSettings.Settings is one shared instance that every reader sees.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace time.track
{
    /// <summary>The texts of the terminal-log screen (time.track.Resources by the same names).</summary>
    public static class ConfigurationMessage
    {
        /// <summary>
        /// nameof makes the key exactly the property name, so renaming a property changes the
        /// resource it reads. The lookup runs on every get; nothing is cached.
        /// </summary>
        public static string Authtype => ResourceLoader.GetString(nameof(Authtype));
        public static string BasisRecordFile => ResourceLoader.GetString(nameof(BasisRecordFile));
        public static string Cancel => ResourceLoader.GetString(nameof(Cancel));
        public static string Clear => ResourceLoader.GetString(nameof(Clear));
        public static string CreateTask => ResourceLoader.GetString(nameof(CreateTask));
        public static string Date => ResourceLoader.GetString(nameof(Date));
        public static string Details => ResourceLoader.GetString(nameof(Details));
        public static string DevicelogDate => ResourceLoader.GetString(nameof(DevicelogDate));
        public static string EmployeeName => ResourceLoader.GetString(nameof(EmployeeName));
        public static string EmployeeNumberLabel => ResourceLoader.GetString(nameof(EmployeeNumberLabel));
        public static string EmployeeSelectTitle => ResourceLoader.GetString(nameof(EmployeeSelectTitle));
        public static string FileSelect => ResourceLoader.GetString(nameof(FileSelect));
        public static string ForceImportToolTip => ResourceLoader.GetString(nameof(ForceImportToolTip));
        public static string GroupPanelText => ResourceLoader.GetString(nameof(GroupPanelText));
        public static string Import => ResourceLoader.GetString(nameof(Import));
        public static string ImportSynchronizeFilterToolTip => ResourceLoader.GetString(nameof(ImportSynchronizeFilterToolTip));
        public static string Machine => ResourceLoader.GetString(nameof(Machine));
        public static string MachinesLabel => ResourceLoader.GetString(nameof(MachinesLabel));
        public static string Movement => ResourceLoader.GetString(nameof(Movement));
        public static string MovementType => ResourceLoader.GetString(nameof(MovementType));
        public static string OnlyNotImportedToolTip => ResourceLoader.GetString(nameof(OnlyNotImportedToolTip));
        public static string Records => ResourceLoader.GetString(nameof(Records));
        public static string RecordsDoNotImportFile => ResourceLoader.GetString(nameof(RecordsDoNotImportFile));
        public static string RecordsLabel => ResourceLoader.GetString(nameof(RecordsLabel));
        public static string Status => ResourceLoader.GetString(nameof(Status));
        public static string Synchronize => ResourceLoader.GetString(nameof(Synchronize));
        public static string TemplateName => ResourceLoader.GetString(nameof(TemplateName));
        public static string Time => ResourceLoader.GetString(nameof(Time));
        public static string ValidationMethod => ResourceLoader.GetString(nameof(ValidationMethod));
        /// <summary>
        /// The key stays lowercase as written, and the resource lookup uses this exact name.
        /// </summary>
        public static string quantity => ResourceLoader.GetString(nameof(quantity));
        public static string table => ResourceLoader.GetString(nameof(table));
    }

    /// <summary>The terminal-log screen's messages: error, information and alert boxes, and the caption of the imported records.</summary>
    public static class confi
    {
        /// <summary>
        /// Reads the key "Imported" rather than the property's own name, so the resource entry must
        /// carry the capital letter.
        /// </summary>
        public static string imported => ResourceLoader.GetString("Imported");

        /// <summary>
        /// Blocks until the user presses OK. The caption comes from the "Error" key, or is that
        /// word itself when the key has no text.
        /// </summary>
        public static void Erro(string text) => XtraMessageBox.Show(text, ResourceLoader.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);

        public static void Inform(string text) => XtraMessageBox.Show(text, ResourceLoader.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);

        /// <summary>
        /// Follows the same modal pattern, with a warning icon and the "Attention" caption key.
        /// </summary>
        public static void Alert(string text) => XtraMessageBox.Show(text, ResourceLoader.GetString("Attention"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    /// <summary>The kind of installation: a multimedia one reads its terminal and period from its settings.</summary>
    public enum ModuleType
    {
        /// <summary>
        /// This is the first member, value 0, so it is also what default(ModuleType) gives.
        /// </summary>
        none,
        multimedia
    }

    /// <summary>The installation's settings the terminal-log screen reads.</summary>
    public class AppSettings
    {
        /// <summary>
        /// Created once with the type and never replaced, so every reader shares the same settings
        /// object and sees changes made to it.
        /// </summary>
        public static AppSettings Settings { get; } = new AppSettings();

        /// <summary>
        /// Stays none until something sets it to multimedia.
        /// </summary>
        public ModuleType ModuleType { get; set; } = ModuleType.none;

        /// <summary>The terminal a multimedia installation reads.</summary>
        public string DeviceDescription { get; set; }
    }
}
