/*
 * Looks up terminals and the employees, users and visitors linked to each one, and adds or removes
 * employee links for mobile and GPRS terminals. Every method sends one SQL statement through the
 * GetTable or ExecuteNonQuery helpers inherited from MainObject, so the connection string given to
 * the constructor must be set before any call. Removals are soft: they stamp deletedAt with the
 * local time, and the reads skip rows already stamped on both the link and the joined employee or
 * visitor. Inserts create their own key with NEWID().
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Data
{
    /// <summary>
    /// Terminals and who is enrolled in them: mobile and GPRS terminal assignments and the users
    /// and visitors each device holds. Values travel as SQL parameters.
    /// </summary>
    public class Devices : MainObject
    {
        public Devices(string conn)
        {
            // Every later query runs on this connection, so it is set before the object can be
            // used.
            SetConnection(conn);
        }

        /// <summary>
        /// Soft-deleted terminals are left out and the rest come back sorted by name.
        /// </summary>
        public DataTable GetAllDevices()
        {
            return GetTable("SELECT * FROM Devices WHERE deletedAt IS NULL ORDER BY name");
        }

        public DataTable GetDeviceById(string idDevices)
        {
            // Returns a table rather than a single row, so a caller must check for zero rows when
            // the id is unknown or the terminal has been soft-deleted.
            return GetTable("SELECT * FROM Devices WHERE deletedAt IS NULL AND idDevices = @id", Param("@id", idDevices));
        }

        /// <summary>
        /// The employees allowed to clock through the mobile terminal.
        /// </summary>
        public DataTable GetEmployeesInMobileDevice(string idDevices)
        {
            // The inner join also drops links whose employee has been soft-deleted, even when the
            // link itself is still active.
            return GetTable(@"SELECT em.*, e.number, e.name FROM EmployeesInMobileDevice em INNER JOIN Employees e ON e.idEmployees = em.idEmployees
                WHERE em.deletedAt IS NULL AND e.deletedAt IS NULL AND em.idDevices = @id ORDER BY e.number", Param("@id", idDevices));
        }

        /// <summary>
        /// Each call inserts a new link row with a fresh NEWID key and stamps createdAt with the
        /// local time. Note the argument order here is (device, employee), the reverse of
        /// AddEmployeesInGPRS.
        /// </summary>
        public int AddEmployeesInMobile(string idDevices, string idEmployees)
        {
            return ExecuteNonQuery("INSERT INTO EmployeesInMobileDevice (idEmployeesInMobileDevice, idDevices, idEmployees, createdAt) VALUES (NEWID(), @idDevices, @idEmployees, @now)",
                Param("@idDevices", idDevices), Param("@idEmployees", idEmployees), Param("@now", DateTime.Now));
        }

        /// <summary>
        /// Removes the employee from every mobile terminal.
        /// </summary>
        public int delEmployeesInMobile(string idEmployees)
        {
            // Only links that are still active get stamped, so links removed earlier keep their
            // original deletedAt.
            return ExecuteNonQuery("UPDATE EmployeesInMobileDevice SET deletedAt = @now WHERE deletedAt IS NULL AND idEmployees = @id", Param("@now", DateTime.Now), Param("@id", idEmployees));
        }

        /// <summary>
        /// Takes the employee first and the device second, the opposite order to
        /// AddEmployeesInMobile.
        /// </summary>
        public int AddEmployeesInGPRS(string idEmployees, string idDevices)
        {
            return ExecuteNonQuery("INSERT INTO EmployeesInGPRS (idEmployeesInGPRS, idEmployees, idDevices, createdAt) VALUES (NEWID(), @idEmployees, @idDevices, @now)",
                Param("@idEmployees", idEmployees), Param("@idDevices", idDevices), Param("@now", DateTime.Now));
        }

        public int DelEmployeesInGRPS(string idEmployees, string idDevices)
        {
            // Only the single employee–device pair is closed, and only while it is still active. A
            // second call changes zero rows.
            return ExecuteNonQuery("UPDATE EmployeesInGPRS SET deletedAt = @now WHERE deletedAt IS NULL AND idEmployees = @idEmployees AND idDevices = @idDevices",
                Param("@now", DateTime.Now), Param("@idEmployees", idEmployees), Param("@idDevices", idDevices));
        }

        public DataTable GetEmployeesInGPRS(string idDevices)
        {
            // Built the same way as GetEmployeesInMobileDevice, with the rows ordered by employee
            // number.
            return GetTable(@"SELECT eg.*, e.number, e.name FROM EmployeesInGPRS eg INNER JOIN Employees e ON e.idEmployees = eg.idEmployees
                WHERE eg.deletedAt IS NULL AND e.deletedAt IS NULL AND eg.idDevices = @id ORDER BY e.number", Param("@id", idDevices));
        }

        /// <summary>
        /// The fingerprint algorithm version of the device; 0 when unknown.
        /// </summary>
        public int GetVersionFingerPrint(string idDevices)
        {
            // ISNULL turns a stored NULL into 0, and the next line also returns 0 when no active
            // terminal matches, so a caller cannot tell these two cases apart.
            DataTable dt = GetTable("SELECT ISNULL(versionFingerPrint, 0) FROM Devices WHERE deletedAt IS NULL AND idDevices = @id", Param("@id", idDevices));
            return dt != null && dt.Rows.Count > 0 ? Convert.ToInt32(dt.Rows[0][0]) : 0;
        }

        public int UpdateLastEmailSend(string idDevices)
        {
            // Unlike the reads, this update does not check deletedAt, so it also stamps a
            // soft-deleted terminal.
            return ExecuteNonQuery("UPDATE Devices SET lastEmailSend = @now WHERE idDevices = @id", Param("@now", DateTime.Now), Param("@id", idDevices));
        }

        /// <summary>
        /// The employees enrolled in the device (for an InBio controller, on the given doors).
        /// </summary>
        public DataTable GetUsersInDevice(string idDevice, int doorsInbio)
        {
            // The doorsInBio value must match exactly, so enrolments stored under another door
            // value are left out. This table names its columns Id_Employees and Id_Device.
            return GetTable(@"SELECT uid.*, e.number, e.name FROM UsersInDevice uid INNER JOIN Employees e ON e.idEmployees = uid.Id_Employees
                WHERE uid.deletedAt IS NULL AND e.deletedAt IS NULL AND uid.Id_Device = @id AND uid.doorsInBio = @doors ORDER BY e.number",
                Param("@id", idDevice), Param("@doors", doorsInbio));
        }

        public DataTable GetVisitorsInDevice(string idDevice, int doorsInbio)
        {
            // Rows are sorted by the link table's own number column, because only the visitor's
            // name is read from Visitors.
            return GetTable(@"SELECT vid.*, v.name FROM VisitorsInDevice vid INNER JOIN Visitors v ON v.idVisitors = vid.idVisitors
                WHERE vid.deletedAt IS NULL AND v.deletedAt IS NULL AND vid.idDevices = @id AND vid.doorsInBio = @doors ORDER BY vid.number",
                Param("@id", idDevice), Param("@doors", doorsInbio));
        }
    }
}
