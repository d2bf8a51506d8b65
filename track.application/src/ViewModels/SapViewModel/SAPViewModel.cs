namespace track.application.ViewModels.SapViewModel
{
    /// <summary>
    /// The SAP web service an export is sent to: its address and login. What is left empty is read
    /// from the parameters integration_sap.url, integration_sap.username and integration_sap.password.
    /// </summary>
    public class SAPViewModel
    {
        public string Url { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
