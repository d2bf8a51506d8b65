/*
 * Holds the ambient ClientAuditContext in an AsyncLocal, so a value set here flows to later
 * awaited continuations and tasks in the same logical flow. Clear resets it to null.
 */
using System.Threading;
using track.application.Models;

namespace track.application.Helpers
{
    public static class ClientAuditContextHolder
    {
        private static readonly AsyncLocal<ClientAuditContext> CurrentContext = new AsyncLocal<ClientAuditContext>();

        public static ClientAuditContext Current
        {
            get => CurrentContext.Value;
            set => CurrentContext.Value = value;
        }

        public static void Clear()
        {
            CurrentContext.Value = null;
        }
    }
}
