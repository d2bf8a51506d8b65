/*
 * Holds one face template entry for an employee, with all values fixed when the object is built.
 * The nine-argument constructor fills every field, and the parameterless one leaves them at their
 * defaults. Only Index, TemplateStr, Active and IdEmployee have public getters.
 */
using DeviceConnections;
using System;
using System.Collections;
using System.Data;

namespace time.track
{
    public class Faces
    {
        private readonly int _index;
        private readonly string _templateStr;
        private readonly bool _active;
        private readonly string _idEmployee;

        /// <summary>
        /// Private readonly fields with no public accessor, set only by the nine-argument
        /// constructor.
        /// </summary>
        private readonly int NumOfTemplate;
        private readonly int Flag;
        private readonly int ImageLen;
        private readonly byte[] TemplateBytes;
        private readonly byte[] ImageData;

        /// <summary>
        /// Public constants, so callers can read them without an instance. As C# const values, they
        /// are copied into referencing code when that code is compiled.
        /// </summary>
        public const int BS_FST_MAX_FACE_TYPE = 5;
        public const int BS_FST_MAX_FACE_TEMPLATE = 25;
        public const int BS_FST_FACETEMPLATE_SIZE = 2000;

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
        public bool Active
        {
            get { return _active; }
        }

        /// <summary>
        /// Leaves the strings and arrays null, the numbers 0 and Active false.
        /// </summary>
        public Faces()
        {
        }

        /// <summary>
        /// The two arrays are stored by reference, so later changes the caller makes to them show
        /// through this object.
        /// </summary>
        public Faces(int index, string templateStr, bool active, string idEmployee, byte[] templateBytes, int numOfTemplate, int flag, int imageLen, byte[] imageData)
        {
            _index = index;
            _templateStr = templateStr;
            _active = active;
            _idEmployee = idEmployee;
            TemplateBytes = templateBytes;

            NumOfTemplate = numOfTemplate;
            Flag = flag;
            ImageLen = imageLen;
            ImageData = imageData;
        }

        public int AddFace(string idEmployee, int index, string template, bool active, byte[] templateBytes, int numOfTemplate, int flag, int imageLen, byte[] imageData)
        {
            return 0;
        }

        public ArrayList BuildFacesList(string idUser, DataTable dtFaces, DeviceConnection.TimeTrackDevicesType timeTrackDevicesType)
        {
            return new ArrayList();
        }


        public int AddFaceToDB()
        {
            return 0;
        }

        public int UpdateFaceToDB(string idFingerPrints)
        {
            return 0;
        }

        public int DelAllEmployeeFace(string idEmployee)
        {
            return 0;
        }

        public static bool IsEmptyTemplate(byte[] template)
        {
            return true;
        }
        public static bool HasValidFaces(DataTable dtFaces)
        {
            return true;
        }
        public static byte[] GetSupremaArrayFaces(ArrayList faces)
        {
           return null;
        }
    }

}
