namespace time.track_portal.ImportExport {
    
    
    /// <summary>
    /// Classe IntegrationTOConlineImport.
    /// </summary>
    public partial class IntegrationTOConlineImport {
        
        /// <summary>
        /// Controlo UpdatePanel1.
        /// </summary>
        /// <remarks>
        /// O campo autogenerado.
        /// Para modificar, mova a declaração do campo do ficheiro designer para o ficheiro código subjacente.
        /// </remarks>
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        
        /// <summary>
        /// Controlo PageHeaderImage.
        /// </summary>
        /// <remarks>
        /// O campo autogenerado.
        /// Para modificar, mova a declaração do campo do ficheiro designer para o ficheiro código subjacente.
        /// </remarks>
        protected global::DevExpress.Web.ASPxImage PageHeaderImage;
        
        /// <summary>
        /// Controlo PageHeaderLabel.
        /// </summary>
        /// <remarks>
        /// O campo autogenerado.
        /// Para modificar, mova a declaração do campo do ficheiro designer para o ficheiro código subjacente.
        /// </remarks>
        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
        
        /// <summary>
        /// Controlo ASPxButtonConsult.
        /// </summary>
        /// <remarks>
        /// O campo autogenerado.
        /// Para modificar, mova a declaração do campo do ficheiro designer para o ficheiro código subjacente.
        /// </remarks>
        protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;
        
        /// <summary>
        /// Controlo ASPxButtonExportTemplate.
        /// </summary>
        /// <remarks>
        /// O campo autogenerado.
        /// Para modificar, mova a declaração do campo do ficheiro designer para o ficheiro código subjacente.
        /// </remarks>
        protected global::DevExpress.Web.ASPxButton ASPxButtonExportTemplate;
        
        /// <summary>
        /// Controlo ASPxButtonExportCurrentExcel.
        /// </summary>
        /// <remarks>
        /// O campo autogenerado.
        /// Para modificar, mova a declaração do campo do ficheiro designer para o ficheiro código subjacente.
        /// </remarks>
        protected global::DevExpress.Web.ASPxButton ASPxButtonExportCurrentExcel;
        
        /// <summary>
        /// Controlo ButtonImport.
        /// </summary>
        /// <remarks>
        /// O campo autogenerado.
        /// Para modificar, mova a declaração do campo do ficheiro designer para o ficheiro código subjacente.
        /// </remarks>
        protected global::DevExpress.Web.ASPxButton ButtonImport;
        
        /// <summary>
        /// Controlo UploadControl.
        /// </summary>
        /// <remarks>
        /// O campo autogenerado.
        /// Para modificar, mova a declaração do campo do ficheiro designer para o ficheiro código subjacente.
        /// </remarks>
        protected global::DevExpress.Web.ASPxUploadControl UploadControl;
        
        /// <summary>
        /// Controlo ASPxCheckBoxAddEmployee.
        /// </summary>
        /// <remarks>
        /// O campo autogenerado.
        /// Para modificar, mova a declaração do campo do ficheiro designer para o ficheiro código subjacente.
        /// </remarks>
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxAddEmployee;
        
        /// <summary>
        /// Controlo ASPxCheckBoxUpdateEmployees.
        /// </summary>
        /// <remarks>
        /// O campo autogenerado.
        /// Para modificar, mova a declaração do campo do ficheiro designer para o ficheiro código subjacente.
        /// </remarks>
        protected global::DevExpress.Web.ASPxCheckBox ASPxCheckBoxUpdateEmployees;
        
        /// <summary>
        /// Controlo ASPxGridView1.
        /// </summary>
        /// <remarks>
        /// O campo autogenerado.
        /// Para modificar, mova a declaração do campo do ficheiro designer para o ficheiro código subjacente.
        /// </remarks>
        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
    }
}
