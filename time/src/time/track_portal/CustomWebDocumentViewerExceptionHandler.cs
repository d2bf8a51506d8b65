/*
 * Logs each report viewer exception with full details and hands the viewer a fixed Portuguese
 * message instead, so users see a generic error rather than the exception text.
 */
using track.infrastructure.logging;
using DevExpress.XtraReports.Web.WebDocumentViewer;
using System;

namespace time.track_portal
{
    /// <summary>
    /// CustomWebDocumentViewerExceptionHandler
    /// </summary>
    public class CustomWebDocumentViewerExceptionHandler : WebDocumentViewerExceptionHandler
    {
        public override string GetExceptionMessage(Exception ex)
        {
            AppLog.Log.Error("WebDocumentViewer exception occurred.", ex);
            return "Ocorreu um erro ao gerar o relatório. Entre em contacto com o suporte.";
        }

    }
}
