using System.ComponentModel;
using System.Windows.Forms;
using track.domain.Entities;

namespace time.track
{
    /// <summary>The opener of the overtime-type table and what it calls on the main window (the PHC overtime and Access import screens open in their hosts, Integration_PHC and ImportExport).</summary>
    public partial class FormMain
    {
        private TypeExtraHourBLL typeExtraHours;
        private ParametersBLL parameters;

        /// <summary>The overtime-type table screen: its rows, their staged changes, the parameters that use them.</summary>
        public BindingSource bindingSourceTypeExtraHour { get; } = new BindingSource();
        public TypeExtraHourBLL typeExtraHourBLL => typeExtraHours ?? (typeExtraHours = new TypeExtraHourBLL(logic));
        public ParametersBLL parametersBLL => parameters ?? (parameters = new ParametersBLL(logic));

        /// <summary>Adds the menu entries of these screens (called by AddIntegrationScreensMenu).</summary>
        private void AddTypeExtraHourMenu()
        {
            AddMenu("TypeExtraHour", () => OpenTypeExtraHour());
        }

        public AuxiliarTableTypeExtraHour OpenTypeExtraHour()
        {
            var screen = new AuxiliarTableTypeExtraHour();
            screen.setFormMainReference(this);
            screen.InitializeLanguageResource();
            screen.bindingTypeExtraHour = new BindingList<TypeExtraHourDto>(typeExtraHourBLL.GetAll());
            OpenForm(screen, Resources.ResourceManager.GetString("TypeExtraHour"), false);
            bindingSourceTypeExtraHour.DataSource = screen.bindingTypeExtraHour;
            screen.ShowRows(bindingSourceTypeExtraHour);
            return screen;
        }
    }
}
