/*
 * Holds one palm template entry, made up of an index, a template string and an employee id. These
 * are set only by the three-argument constructor and exposed through read-only properties.
 */
using System;
using System.Collections;
using System.Data;

namespace time.track
{
    public class Palms
    {
        private readonly int _index;
        private readonly string _templateStr;
        private readonly string _idEmployee;

        public string TemplateStr
        {
            get { return _templateStr; }
        }
        public string IdEmployee
        {
            get { return _idEmployee; }
        }
        public int Index
        {
            get { return _index; }
        }

        /// <summary>
        /// Leaves TemplateStr and IdEmployee null and Index 0.
        /// </summary>
        public Palms()
        {
        }

        /// <summary>
        /// The values are stored as given, with no validation, so null strings are kept as null.
        /// </summary>
        public Palms(int index, string templateStr, string idEmployee)
        {
            _index = index;
            _templateStr = templateStr;
            _idEmployee = idEmployee;
        }

        public string AddPalm(string idEmployee, int index, string template)
        {
            return "";
        }

        public ArrayList BuildPalmsList(string idEmployee, DataTable dtPalms)
        {
            return new ArrayList();
        }

        public string AddPalmToDB()
        {
            return "";
        }

        public int UpdateFaceToDB(string idPalm)
        {
            return 0;
        }

        public int DeleteAllEmployeePalm(string idEmployee)
        {
            return 0;
        }

        public static bool IsEmptyTemplate(byte[] template)
        {
            return true;
        }

        public static bool HasValidPalms(DataTable dtPalms)
        {
            return true;

        }
    }

}
