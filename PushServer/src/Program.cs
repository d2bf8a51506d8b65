using System;
using System.Configuration;
using System.Reflection;
using System.Threading;
using track.composition;
using track.domain;

namespace PushServer
{
    /// <summary>
    /// The push server's start: the database named by the connection string "timetrack" of
    /// PushServer.exe.config, the listener on port 8084, and each punch a terminal posts stored
    /// as the service stores one read from a terminal.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Start(ConfigurationManager.ConnectionStrings["timetrack"].ConnectionString, PushServer.DefaultPort);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Creates the server over the database, hands its punches to StorePunch and starts listening.</summary>
        public static PushServer Start(string connectionString, int port)
        {
            string directory = AppDomain.CurrentDomain.BaseDirectory;
            Logic logic = new Logic("", "", connectionString, false, directory, "", Assembly.GetExecutingAssembly().GetName().Version.ToString(), true);
            // As the service loads them: the parameters, the user movements are recorded under, the
            // auxiliary tables (reasons, ...).
            logic.LoadParameters("");
            logic.LoadEmployeeDetails("PushServer", null, AppIdentifiers.idUsers);
            logic.LoadDetails();
            logic.Parameters.LoadAuxiliarParameters();
            Queries queries = new Queries(logic.ConnectionString);
            PushServer server = new PushServer(logic.ConnectionString);
            server.OnPushEvent += (sender, e) => StorePunch(logic, queries, e);
            server.Start(port);
            return server;
        }

        /// <summary>
        /// The punch is kept in MovimentsFromDevice, then goes through NewMoviment as the
        /// service's import takes it, and is marked imported when NewMoviment takes it.
        /// </summary>
        private static void StorePunch(Logic logic, Queries queries, PushEventArgs e)
        {
            try
            {
                queries.AddMovimentFromDevice(e.IdDevice, e.EnrollNumber, e.VerifyMode, e.InOutMode, e.WorkCode, e.Date);
                if (logic.Core.NewMoviment(e.IdDevice, e.VerifyMode, e.Date, Convert.ToInt32(e.EnrollNumber), e.InOutMode, true, e.WorkCode, false, -1))
                {
                    queries.SetMovimentFromDeviceImported(e.IdDevice, e.EnrollNumber, e.Date);
                }
            }
            catch (Exception ex)
            {
                AccessUtils.AccessUtils.LogPush.Error(e.SerialNumber + ": punch not stored: " + ex.Message, ex);
            }
        }
    }
}
