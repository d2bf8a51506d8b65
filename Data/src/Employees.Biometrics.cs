/*
 * Reads and soft-deletes an employee's biometric records and RFID cards. Deleting never removes a
 * row: it stamps deletedAt with the current time, and every read here filters on deletedAt IS
 * NULL, so stamped rows drop out of all these queries. Fingerprints, faces, visible-light faces,
 * bio photos and cards reach the employee through link tables, and the bulk deletes for the first
 * four share DeleteEmployeeBiometricAll, which stamps records and links in one batch. Palms carry
 * idEmployees directly and are stamped in place.
 */
using System;
using System.Data;

namespace Data
{
    public partial class Employees : MainObject
    {
        /// <summary>
        /// Deletes the employee's links to a biometric table and the records they point to.
        /// </summary>
        private int DeleteEmployeeBiometricAll(string table, string linkTable, string idColumn, string idEmployee)
        {
            // Records are stamped first because their ids are found through links that are still
            // live; stamping the links first would leave the subquery empty and the records
            // untouched. Both statements share one @now, so a record and its link get the same
            // stamp. Table and column names are spliced in as text, and the wrappers below pass
            // fixed names.
            return ExecuteNonQuery($@"UPDATE {table} SET deletedAt = @now WHERE deletedAt IS NULL AND {idColumn} IN (SELECT {idColumn} FROM {linkTable} WHERE deletedAt IS NULL AND idEmployees = @id);
                UPDATE {linkTable} SET deletedAt = @now WHERE deletedAt IS NULL AND idEmployees = @id", Param("@now", DateTime.Now), Param("@id", idEmployee));
        }

        #region Biometrics and cards

        public DataSet GetAllFingerPrints()
        {
            // Each fingerprint comes with its owner's id, number and name, ordered by employee
            // number and then by finger index. A fingerprint whose link or employee is stamped
            // deleted is left out.
            return GetFromDB(@"SELECT f.*, ef.idEmployees, e.number, e.name FROM FingerPrint f
                INNER JOIN EmployeesFingerPrint ef ON ef.idFingerPrint = f.idFingerPrint INNER JOIN Employees e ON e.idEmployees = ef.idEmployees
                WHERE f.deletedAt IS NULL AND ef.deletedAt IS NULL AND e.deletedAt IS NULL ORDER BY e.number, f.[index]");
        }

        public DataSet GetEmployeeFaces(string idEmployee)
        {
            return GetFromDB(@"SELECT f.*, ef.idEmployees FROM Face f INNER JOIN EmployeesFace ef ON ef.idFace = f.idFace
                WHERE f.deletedAt IS NULL AND ef.deletedAt IS NULL AND ef.idEmployees = @id", Param("@id", idEmployee));
        }

        public DataSet GetEmployeeFingerPrint(string idEmployee)
        {
            return GetFromDB(@"SELECT f.*, ef.idEmployees FROM FingerPrint f INNER JOIN EmployeesFingerPrint ef ON ef.idFingerPrint = f.idFingerPrint
                WHERE f.deletedAt IS NULL AND ef.deletedAt IS NULL AND ef.idEmployees = @id ORDER BY f.[index]", Param("@id", idEmployee));
        }

        /// <summary>
        /// The employee's links to fingerprint records.
        /// </summary>
        public DataSet GetRelationShipEmployeesFingerprints(string idEmployee)
        {
            // Returns the link rows themselves, without the fingerprint data.
            return GetFromDB("SELECT * FROM EmployeesFingerPrint WHERE deletedAt IS NULL AND idEmployees = @id", Param("@id", idEmployee));
        }

        public int DelFingerPrint(string idFingerPrint)
        {
            // Stamps only the fingerprint record and leaves its EmployeesFingerPrint link live;
            // DelEmployeeFingerPrint stamps the link side.
            return ExecuteNonQuery("UPDATE FingerPrint SET deletedAt = @now WHERE deletedAt IS NULL AND idFingerPrint = @id", Param("@now", DateTime.Now), Param("@id", idFingerPrint));
        }

        public int UpdateFingerPrint(string idFingerPrint, int index, string template, bool active, int password, byte[] templateBytes)
        {
            // Overwrites every template field of the record and sets updatedAt.
            return ExecuteNonQuery(@"UPDATE FingerPrint SET [index] = @index, template = @template, active = @active, password = @password, templateBytes = @bytes, updatedAt = @now
                WHERE idFingerPrint = @id", Param("@index", index), Param("@template", template), Param("@active", active), Param("@password", password),
                Param("@bytes", templateBytes), Param("@now", DateTime.Now), Param("@id", idFingerPrint));
        }

        public int DelEmployeeFingerPrint(string idEmployee, string idFingerPrint)
        {
            return ExecuteNonQuery("UPDATE EmployeesFingerPrint SET deletedAt = @now WHERE deletedAt IS NULL AND idEmployees = @idEmployee AND idFingerPrint = @idFingerPrint",
                Param("@now", DateTime.Now), Param("@idEmployee", idEmployee), Param("@idFingerPrint", idFingerPrint));
        }

        public int DeleteEmployeeFingerPrintAll(string idEmployee)
        {
            // Each of these four wrappers passes DeleteEmployeeBiometricAll a record table, its
            // link table and the id column they share.
            return DeleteEmployeeBiometricAll("FingerPrint", "EmployeesFingerPrint", "idFingerPrint", idEmployee);
        }

        public int DeleteEmployeeFaceAll(string idEmployee)
        {
            return DeleteEmployeeBiometricAll("Face", "EmployeesFace", "idFace", idEmployee);
        }

        public int DeleteEmployeeFaceVisibleLightAll(string idEmployee)
        {
            return DeleteEmployeeBiometricAll("FaceVisibleLight", "EmployeesFaceVisibleLight", "idFaceVisibleLight", idEmployee);
        }

        public int DeleteEmployeeBioPhotoAll(string idEmployee)
        {
            return DeleteEmployeeBiometricAll("BioPhoto", "EmployeesBioPhoto", "idBioPhoto", idEmployee);
        }

        public int DeleteEmployeePalmAll(string idEmployee)
        {
            // Palm rows hold idEmployees themselves and have no link table, so one UPDATE stamps
            // them.
            return ExecuteNonQuery("UPDATE Palm SET deletedAt = @now WHERE deletedAt IS NULL AND idEmployees = @id", Param("@now", DateTime.Now), Param("@id", idEmployee));
        }

        public DataTable GetEmployeesPalm(string idEmployee)
        {
            return GetTable("SELECT * FROM Palm WHERE deletedAt IS NULL AND idEmployees = @id", Param("@id", idEmployee));
        }

        /// <summary>
        /// The employee's cards (with idEmployees); onlyActive leaves out inactive cards.
        /// </summary>
        public DataSet GetEmployeeRfidCards(string idEmployee, bool onlyActive)
        {
            // The active filter is spliced in before ORDER BY, so with onlyActive the query ends
            // in "AND r.active = 1 ORDER BY r.number".
            return GetFromDB(@"SELECT r.*, er.idEmployees FROM RfidCards r INNER JOIN EmployeesRfidCards er ON er.idRfidCards = r.idRfidCards
                WHERE r.deletedAt IS NULL AND er.deletedAt IS NULL AND er.idEmployees = @id" + (onlyActive ? " AND r.active = 1" : "") + " ORDER BY r.number",
                Param("@id", idEmployee));
        }

        #endregion
    }
}
