using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Data;

namespace PushServer
{
    /// <summary>
    /// The push server's database access, one instance per database, over the tables DataLayer
    /// uses for the same rows (Devices, CommandsDevices, CommandsGRPS, Employees, FingerPrint,
    /// UsersInDevice, TimeZones, MovimentsFromDevice). Values travel as SQL parameters.
    /// </summary>
    public class Queries : MainObject
    {
        private readonly Employees employees;
        private readonly AuxTables auxTables;

        public Queries(string connectionString)
        {
            SetConnection(connectionString);
            employees = new Employees(connectionString);
            auxTables = new AuxTables(connectionString);
        }

        #region Devices

        /// <summary>The device row of a serial number (empty when no device has it).</summary>
        public DataTable GetDevicesBySerialNumber(string serialNumber)
        {
            return GetTable("SELECT * FROM Devices WHERE deletedAt IS NULL AND serialNumber = @serialNumber", Param("@serialNumber", serialNumber));
        }

        /// <summary>Stamps the device's updatedAt, the day of its last attendance-log pull.</summary>
        public int UpdateDevicesUpdateAt(string serialNumber)
        {
            return ExecuteNonQuery("UPDATE Devices SET updatedAt = @now WHERE deletedAt IS NULL AND serialNumber = @serialNumber",
                Param("@now", DateTime.Now), Param("@serialNumber", serialNumber));
        }

        /// <summary>The other enabled push terminals, those that receive what one terminal enrols.</summary>
        public DataTable GetOtherPushDevices(string serialNumber)
        {
            return GetTable("SELECT * FROM Devices WHERE deletedAt IS NULL AND enable = 1 AND IsAdms = 1 AND serialNumber <> @serialNumber",
                Param("@serialNumber", serialNumber));
        }

        /// <summary>The floors configured for an EC16 controller, by floor number.</summary>
        public DataTable GetEc16FloorConfigurations(string idDevices)
        {
            return GetTable("SELECT * FROM DevicesEc16FloorConfigurations WHERE deletedAt IS NULL AND idDevices = @id ORDER BY floorNumber", Param("@id", idDevices));
        }

        public DataTable GetTimeZones(string idTimeZones)
        {
            return GetTable("SELECT * FROM TimeZones WHERE deletedAt IS NULL AND idTimeZones = @id", Param("@id", idTimeZones));
        }

        #endregion

        #region Commands

        /// <summary>
        /// The commands queued for the device with this serial number in CommandsDevices, at most
        /// top rows, oldest first. Zero dates, empty ids and an empty type leave their filter out;
        /// done picks pending (0) or completed (1) rows. A command handed out is stamped
        /// (updatedAt) and is handed out again only after secondsToResend, if the terminal has not
        /// answered it by then.
        /// </summary>
        public DataTable GetCommands(int top, DateTime startDate, DateTime endDate, string idDevices, string idUsers, bool byUpdatedAt, string serialNumber,
            string order, string idCommandsDevicesType, int secondsToResend, int done)
        {
            List<SqlParameter> parameters = new List<SqlParameter>
            {
                Param("@top", top), Param("@done", done), Param("@serialNumber", serialNumber), Param("@resend", DateTime.Now.AddSeconds(-secondsToResend))
            };
            string filters = "";
            if (startDate != default(DateTime) || endDate != default(DateTime))
            {
                filters += byUpdatedAt ? " AND cd.updatedAt BETWEEN @start AND @end" : " AND cd.createdAt BETWEEN @start AND @end";
                parameters.Add(Param("@start", startDate));
                parameters.Add(Param("@end", endDate));
            }
            if (idDevices != "")
            {
                filters += " AND cd.idDevices = @idDevices";
                parameters.Add(Param("@idDevices", idDevices));
            }
            if (idUsers != "")
            {
                filters += " AND cd.idUsers = @idUsers";
                parameters.Add(Param("@idUsers", idUsers));
            }
            if (idCommandsDevicesType != "")
            {
                filters += " AND cd.idCommandsDevicesType = @type";
                parameters.Add(Param("@type", idCommandsDevicesType));
            }
            string direction = string.Equals(order, "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            DataTable commands = GetTable(@"SELECT TOP (@top) cd.*, d.serialNumber, d.number AS deviceNumber, d.ipAddress FROM CommandsDevices cd
                INNER JOIN Devices d ON d.idDevices = cd.idDevices
                WHERE cd.deletedAt IS NULL AND d.deletedAt IS NULL AND cd.done = @done AND d.serialNumber = @serialNumber
                AND (cd.updatedAt IS NULL OR cd.updatedAt < @resend)" + filters + " ORDER BY cd.createdAt " + direction, parameters.ToArray());
            if (commands != null)
            {
                foreach (DataRow row in commands.Rows)
                {
                    ExecuteNonQuery("UPDATE CommandsDevices SET updatedAt = @now WHERE idCommandsDevices = @id",
                        Param("@now", DateTime.Now), Param("@id", row["idCommandsDevices"]));
                }
            }
            return commands;
        }

        /// <summary>The legacy queue: the raw commands in CommandsGRPS not yet answered by the terminal.</summary>
        public DataTable getCommandsToExecute(string serialNumber)
        {
            return GetTable("SELECT COMMAND AS Command, idCommandsGRPS FROM CommandsGRPS WHERE serialNumber = @serialNumber AND STATE = 0 ORDER BY createdAt",
                Param("@serialNumber", serialNumber));
        }

        /// <summary>
        /// Records a terminal's answer to a command, in whichever queue holds the id: a
        /// CommandsDevices row is marked done with the answer as its last message, a CommandsGRPS
        /// row gets STATE 1.
        /// </summary>
        public int SetCommandDone(string idCommand, string answer)
        {
            return ExecuteNonQuery(@"UPDATE CommandsDevices SET done = 1, lastMessage = @answer, updatedAt = @now WHERE idCommandsDevices = @id;
                UPDATE CommandsGRPS SET STATE = 1 WHERE idCommandsGRPS = @id", Param("@answer", answer), Param("@now", DateTime.Now), Param("@id", idCommand));
        }

        /// <summary>Queues a command for a device through 001's AuxTables.CreateCommand.</summary>
        public int CreateCommand(string idDevices, string idCommandsDevicesType, string command, string idUsers, string description)
        {
            return auxTables.CreateCommand(idDevices, idCommandsDevicesType, command, idUsers, description);
        }

        #endregion

        #region Employees

        /// <summary>The enabled employee whose number on the devices is pin.</summary>
        public DataTable GetEmployeeFromDeviceNumber(string pin, bool decrypt)
        {
            return employees.GetEmployeeFromDeviceNumber(Convert.ToInt32(pin), decrypt);
        }

        public DataTable GetEmployeeFromNumber(string pin, bool decrypt)
        {
            return employees.GetEmployeeFromNumber(Convert.ToInt32(pin), decrypt, false);
        }

        /// <summary>An employee created from a terminal: its number on the devices is its number.</summary>
        public int AddEmployee(string pin, string name, int privilege)
        {
            return ExecuteNonQuery(@"INSERT INTO Employees (idEmployees, number, deviceNumber, name, devicePrivilege, enable, typeOfApproval, createdAt)
                VALUES (NEWID(), @number, @pin, @name, @privilege, 1, 0, @now)",
                Param("@number", Convert.ToInt32(pin)), Param("@pin", pin), Param("@name", name), Param("@privilege", Math.Max(privilege, 0)), Param("@now", DateTime.Now));
        }

        /// <summary>Updates the name and, unless it is negative, the device privilege.</summary>
        public int UpdateEmployee(string idEmployees, string name, int privilege)
        {
            return ExecuteNonQuery("UPDATE Employees SET name = @name, devicePrivilege = CASE WHEN @privilege < 0 THEN devicePrivilege ELSE @privilege END, updatedAt = @now WHERE idEmployees = @id",
                Param("@name", name), Param("@privilege", privilege), Param("@now", DateTime.Now), Param("@id", idEmployees));
        }

        public DataTable GetEmployeeRfidCards(string idEmployees)
        {
            return employees.GetEmployeeRfidCards(idEmployees, true)?.Tables[0];
        }

        /// <summary>The employee's time-zone schedules on a device.</summary>
        public DataTable GetEmployeeTimeZonesSchedules(string idEmployees, string idDevices)
        {
            return GetTable("SELECT * FROM TimeZonesEmployeesSchedules WHERE deletedAt IS NULL AND idEmployees = @idEmployees AND idDevices = @idDevices",
                Param("@idEmployees", idEmployees), Param("@idDevices", idDevices));
        }

        /// <summary>The visitor whose number is pin, with the card it holds (cardNumber, empty when none or returned).</summary>
        public DataTable GetVisitorFromNumber(string pin)
        {
            return GetTable(@"SELECT v.idVisitors, v.name, ISNULL(c.cardNumber, '') AS cardNumber FROM Visitors v
                LEFT JOIN VisitorCardRequisition c ON c.idVisitor = v.idVisitors AND c.deletedAt IS NULL AND c.returnDate IS NULL
                WHERE v.deletedAt IS NULL AND v.number = @number", Param("@number", Convert.ToInt32(pin)));
        }

        #endregion

        #region Fingerprints

        /// <summary>
        /// The employee's fingerprint on finger index (every finger when index is negative);
        /// onlyNotDeleted leaves out deleted ones.
        /// </summary>
        public DataTable GetEmployeeFingerPrint(string idEmployees, int index, bool onlyNotDeleted)
        {
            return GetTable(@"SELECT f.*, ef.idEmployees FROM FingerPrint f INNER JOIN EmployeesFingerPrint ef ON ef.idFingerPrint = f.idFingerPrint
                WHERE ef.idEmployees = @id AND (@index < 0 OR f.[index] = @index)" + (onlyNotDeleted ? " AND f.deletedAt IS NULL AND ef.deletedAt IS NULL" : "") + " ORDER BY f.[index]",
                Param("@id", idEmployees), Param("@index", index));
        }

        /// <summary>
        /// Adds a fingerprint and its link to the employee. idUsers names who records it; these
        /// tables keep no author, so it is not stored.
        /// </summary>
        public int AddFingerPrint(string idEmployees, int index, string template, bool active, int password, string idUsers, byte[] templateBytes)
        {
            string idFingerPrint = Guid.NewGuid().ToString();
            return ExecuteNonQuery(@"INSERT INTO FingerPrint (idFingerPrint, active, [index], password, template, templateBytes, updatedAt) VALUES (@idFingerPrint, @active, @index, @password, @template, @bytes, @now);
                INSERT INTO EmployeesFingerPrint (idEmployeesFingerPrint, idEmployees, idFingerPrint, updatedAt) VALUES (NEWID(), @idEmployees, @idFingerPrint, @now)",
                Param("@idFingerPrint", idFingerPrint), Param("@active", active), Param("@index", index), Param("@password", password.ToString()), Param("@template", template),
                Param("@bytes", templateBytes), Param("@now", DateTime.Now), Param("@idEmployees", idEmployees));
        }

        public int UpdateFingerPrint(string idFingerPrint, int index, string template)
        {
            return ExecuteNonQuery("UPDATE FingerPrint SET [index] = @index, template = @template, updatedAt = @now WHERE idFingerPrint = @id",
                Param("@index", index), Param("@template", template), Param("@now", DateTime.Now), Param("@id", idFingerPrint));
        }

        /// <summary>
        /// Records what the employee has on the device (UsersInDevice). A flag of -1 leaves the
        /// stored value; inDevice 0 marks the row deleted.
        /// </summary>
        public int UpsertUsersInDevice(string idDevices, string idEmployees, int hasPassword, int hasCard, int hasFingerPrint, int hasFace, int hasFaceVisibleLight,
            int hasPalm, int hasBiophoto, int doorsInBio, int inDevice)
        {
            SqlParameter[] parameters =
            {
                Param("@idDevices", idDevices), Param("@idEmployees", idEmployees), Param("@password", hasPassword), Param("@card", hasCard),
                Param("@finger", hasFingerPrint), Param("@face", hasFace), Param("@visible", hasFaceVisibleLight), Param("@palm", hasPalm),
                Param("@biophoto", hasBiophoto), Param("@doors", doorsInBio), Param("@deletedAt", inDevice == 0 ? (object)DateTime.Now : DBNull.Value)
            };
            DataTable existing = GetTable("SELECT idUsersInDevice FROM UsersInDevice WHERE Id_Device = @idDevices AND Id_Employees = @idEmployees", parameters);
            if (existing == null)
                return -1;
            if (existing.Rows.Count == 0)
            {
                return ExecuteNonQuery(@"INSERT INTO UsersInDevice (idUsersInDevice, Id_Device, Id_Employees, HasPassword, HasCard, HasFingerPrint, HasFace, HasFaceVisibleLight, HasPalm, HasBiophoto, doorsInBio, deletedAt)
                    VALUES (NEWID(), @idDevices, @idEmployees, CASE WHEN @password < 0 THEN 0 ELSE @password END, CASE WHEN @card < 0 THEN 0 ELSE @card END,
                    CASE WHEN @finger < 0 THEN 0 ELSE @finger END, CASE WHEN @face < 0 THEN 0 ELSE @face END, CASE WHEN @visible < 0 THEN 0 ELSE @visible END,
                    CASE WHEN @palm < 0 THEN 0 ELSE @palm END, CASE WHEN @biophoto < 0 THEN 0 ELSE @biophoto END, CASE WHEN @doors < 0 THEN 0 ELSE @doors END, @deletedAt)", Copy(parameters));
            }
            return ExecuteNonQuery(@"UPDATE UsersInDevice SET HasPassword = CASE WHEN @password < 0 THEN HasPassword ELSE @password END,
                HasCard = CASE WHEN @card < 0 THEN HasCard ELSE @card END, HasFingerPrint = CASE WHEN @finger < 0 THEN HasFingerPrint ELSE @finger END,
                HasFace = CASE WHEN @face < 0 THEN HasFace ELSE @face END, HasFaceVisibleLight = CASE WHEN @visible < 0 THEN HasFaceVisibleLight ELSE @visible END,
                HasPalm = CASE WHEN @palm < 0 THEN HasPalm ELSE @palm END, HasBiophoto = CASE WHEN @biophoto < 0 THEN HasBiophoto ELSE @biophoto END,
                doorsInBio = CASE WHEN @doors < 0 THEN doorsInBio ELSE @doors END, deletedAt = @deletedAt
                WHERE Id_Device = @idDevices AND Id_Employees = @idEmployees", Copy(parameters));
        }

        /// <summary>A parameter belongs to one command at a time.</summary>
        private static SqlParameter[] Copy(SqlParameter[] parameters)
        {
            return Array.ConvertAll(parameters, p => Param(p.ParameterName, p.Value));
        }

        #endregion

        #region Punches

        /// <summary>
        /// Keeps a punch as read from a terminal, as the service's import does: once (a punch
        /// already kept for the device is not added again), not yet imported (imported 0).
        /// Returns the rows added.
        /// </summary>
        public int AddMovimentFromDevice(string idDevices, string enrollNumber, int verifyMode, int inOutMode, string workCode, DateTime date)
        {
            return ExecuteNonQuery(@"IF NOT EXISTS (SELECT * FROM MovimentsFromDevice WHERE idDevices = @idDevices AND dwEnrollNumber = @enroll AND dwDate = @date)
                INSERT INTO MovimentsFromDevice (idMovimentsFromDevice, idDevices, dwEnrollNumber, dwVerifyMode, dwInOUTMode, dwWorkCode, dwDate, doorID, tnaEvent, eventType, imported, createdAt)
                VALUES (NEWID(), @idDevices, @enroll, @verify, @inOut, @workCode, @date, '0', '-1', '0', '0', @now)",
                Param("@idDevices", idDevices), Param("@enroll", enrollNumber), Param("@verify", verifyMode.ToString()), Param("@inOut", inOutMode.ToString()),
                Param("@workCode", workCode), Param("@date", date), Param("@now", DateTime.Now));
        }

        public int SetMovimentFromDeviceImported(string idDevices, string enrollNumber, DateTime date)
        {
            return ExecuteNonQuery("UPDATE MovimentsFromDevice SET imported = '1', description = @description, updatedAt = @now WHERE idDevices = @idDevices AND dwEnrollNumber = @enroll AND dwDate = @date",
                Param("@description", "Movimento importado com sucesso"), Param("@now", DateTime.Now), Param("@idDevices", idDevices), Param("@enroll", enrollNumber), Param("@date", date));
        }

        #endregion
    }
}
