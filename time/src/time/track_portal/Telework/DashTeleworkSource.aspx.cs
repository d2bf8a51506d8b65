/*
 * Builds the data for a telework movements dashboard: up to the last 40 telework movements, each
 * turned into a JSON-style object inside the string dataSourceMoviments for the page markup to
 * embed. Page_Load calls updateGraphs on every request, which runs buildDataSourceMoviments; that
 * method gets its rows from GetTable. For each row, the loop shortens the name, localizes the
 * movement type, and colours entries green and all other types red. It takes the employee photo
 * from EmployeeDetails.EmployeeList and the latest telework capture from the database. A capture
 * is written to TeleworkPath only if the file is missing and is served through a URL with a random
 * query token. Any exception during the build leaves dataSourceMoviments empty and is logged.
 */
using System;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using track.domain;
using track.infrastructure.export.Helpers;
using track.application.Dtos.Aggregates;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track_portal.Telework
{
    public class DashTeleworkSource : BasePageExtended
    {
        /// <summary>
        /// dataSourceMoviments holds comma-separated object literals with no enclosing brackets, so
        /// the markup that embeds it has to supply them.
        /// </summary>
        protected string _result;
        protected string dataSourceMoviments;
        /// <summary>
        /// Overwritten on each row, so after the loop it holds the class of the last row processed.
        /// </summary>
        protected string classDivMovimentType;

        /// <summary>
        /// Row limit passed to GetTable.
        /// </summary>
        private const int maxMovs = 40;

        /// <summary>
        /// Errors are only logged, so the page still renders with whatever data source text was
        /// built.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {   
            try{
                loadLanguageResources();
                updateGraphs();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("PageLoad error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Load language resources
        /// </summary>
        private void loadLanguageResources()
        {
        }

        /* GRAPHS */

        public void updateGraphs()
        {   // Moviments data
            try
            {
                buildDataSourceMoviments();
            }
            catch (Exception ex)
            {
                // Any partly built text is dropped, so the page never receives half a list.
                dataSourceMoviments = "";
                AppLog.Log.Error("buildDataSourceMoviments error: " + ex.Message, ex);
            }
            AppLog.Log.Debug("dataSourceMoviments: " + dataSourceMoviments);
        }

        #region MOVIMENTS

        public void buildDataSourceMoviments()
        {
            // Cleared first, so a table with no rows gives an empty string.
            dataSourceMoviments = string.Empty;
            var tabMovs = GetTable(maxMovs);

            // GetTable returns null when there is no TimeTrackLogic, which leaves the string
            // empty.
            if (tabMovs != null)
            {
                for(int i = 0; i < tabMovs.Rows.Count; i++)
                {
                    // A separator goes before every object except the first.
                    if(i != 0)
                    {
                        dataSourceMoviments += ", ";
                    }

                    string ID = tabMovs.Rows[i]["idMoviments"].ToString();
                    string Name = tabMovs.Rows[i]["name"].ToString().Trim().Replace("\n", "").Replace("\t", "").Replace("\r", "").Replace("\r\n", "");
                    // Names with more than two space-separated words keep only the first and the
                    // last, so "A B C" becomes "A C".
                    if (Name.Split(' ').Length > 2)
                    {
                        Name = Name.Split(' ')[0] + " " + Name.Split(' ')[Name.Split(' ').Length - 1];
                    }
                    string Schedule = tabMovs.Rows[i]["profile"].ToString().Trim().Replace("\n", "").Replace("\t", "").Replace("\r", "").Replace("\r\n", "");
                    // An unparsable movementType throws, and updateGraphs then empties the whole
                    // data source.
                    Guid _movimentType = Guid.Parse(tabMovs.Rows[i]["movimentType"].ToString());
                    // The database name is the fallback; the chain below swaps in a localized
                    // label for each recognized type.
                    string MovimentType = tabMovs.Rows[i]["mtName"].ToString();
                    if (_movimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                    {
                        MovimentType = Resx.EntryBreak;
                    }
                    else if (_movimentType == AppIdentifiers.idMovimentsTypeEntryAfterExteriorWork)
                    {
                        MovimentType = Resx.EntryAfterWorkingAbroad;
                    }
                    else if (_movimentType == AppIdentifiers.idMovimentsTypeExitToExteriorWork)
                    {
                        MovimentType = Resx.ExitExteriorWork;
                    }
                    else if (_movimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                    {
                        MovimentType = Resx.EntryExtraHours;
                    }
                    else if (_movimentType == AppIdentifiers.idMovimentsTypeExitExtraHours)
                    {
                        MovimentType = Resx.OutExtraHours;
                    }
                    else if (_movimentType == AppIdentifiers.idMovimentsTypeAccessAllowed)
                    {
                        MovimentType = Resx.AccessAllowed;
                    }
                    else if (_movimentType == AppIdentifiers.idMovimentsTypeNotClassified)
                    {
                        MovimentType = Resx.NotRated;
                    }
                    else if (_movimentType == AppIdentifiers.idMovimentsTypeExitWork)
                    {
                        MovimentType = Resx.ExitWork;
                    }
                    else if (_movimentType == AppIdentifiers.idMovimentsTypeExitForBreak)
                    {
                        MovimentType = Resx.ExitToPause;
                    }
                    else if (_movimentType == AppIdentifiers.idMovimentsTypeAccessDenied)
                    {
                        MovimentType = Resx.AccessDenied;
                    }
                    else if (_movimentType == AppIdentifiers.idMovimentsTypeEntryWork)
                    {
                        MovimentType = Resx.EntryWork;
                    }
                    DateTime tempDate = Convert.ToDateTime(tabMovs.Rows[i]["date"]);
                    string MovimentDate = tempDate.ToString("yyyy-MM-dd");
                    string MovimentHour = tempDate.ToString("HH:mm");
                    string Device = Resx.Telework;
                    // Decimal commas are turned into dots, so the coordinates read as numbers
                    // whatever the server culture.
                    string Coordinates = tabMovs.Rows[i]["latitude"].ToString().Replace(',', '.') + ", " + tabMovs.Rows[i]["longitude"].ToString().Replace(',', '.');
                    string CoordinatesImg = "../images/telework.png";
                    string EmployeePhoto = "../Content/Images/svg/Imagem_default.svg";
                    string idEmployee = tabMovs.Rows[i]["idEmployees"].ToString();
                    string totalImages = tabMovs.Rows[i]["totalImages"].ToString();
                    string ImageMovimentType;
                    string EmployeeClass;
                    // Only these three entry types are green; every other type, access and
                    // unclassified ones included, is red.
                    if(_movimentType == AppIdentifiers.idMovimentsTypeEntryWork || _movimentType == AppIdentifiers.idMovimentsTypeEntryAfterBreak || _movimentType == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                    {   // green
                        ImageMovimentType = "../images/image_moviment_type_green_telework.png";
                        classDivMovimentType = "divMovimentType";
                        EmployeeClass = "green";
                    }
                    else
                    {   // red
                        ImageMovimentType = "../images/image_moviment_type_red_telework.png";
                        classDivMovimentType = "divMovimentTypeRed";
                        EmployeeClass = "red";
                    }
                    // When the employee is not in the list, the default picture set above stays in
                    // place.
                    EmployeeAggregateDto empl = EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == Guid.Parse(idEmployee));
                    if(empl != null)
                    {
                        EmployeePhoto = empl.PhotoUrl;
                    }
                    string LastPhoto = "";
                    string LastPhotoURL = "";

                    // The last row of the returned table is used as the latest capture.
                    var imgData = TimeTrackLogic.DbMethods.GetTeleworkPicturesByMovement(ID, 0);
                    if(imgData != null && imgData.Rows.Count > 0)
                    {
                        DataRow r = imgData.Rows[imgData.Rows.Count-1];
                        // The file name is built from the capture date, number and image name, so
                        // the same capture always maps to the same file.
                        string photoFile = Convert.ToDateTime(r["date"]).ToString("yyyyMMddHHmmss") + "_" + r["number"].ToString() + "_" + r["imageName"].ToString() + ".jpg";
                        string photoPath = Path.Combine(TimeTrackLogic.TeleworkPath, photoFile);

                        // The bytes are decoded and written only when the file is missing, so
                        // later loads reuse the saved file.
                        if (!File.Exists(photoPath))
                        {
                            Bitmap result = ImageHelper.Bytes2Bitmap((byte[])r["imageBytes"]);
                            result.Save(photoPath);
                        }
                        // A random GUID in base64, with '=' and '+' removed, is appended as a
                        // query value, giving every page load a different URL for the same file.
                        Guid gid = Guid.NewGuid();
                        string token = Convert.ToBase64String(gid.ToByteArray());
                        token = token.Replace("=", "");
                        token = token.Replace("+", "");

                        string path = TimeTrackLogic.TeleworkUrl + photoFile + "?r=" + token;
                        LastPhoto = path;
                        // Relative path made absolute by dropping "../" and prefixing PortalUrl.
                        LastPhotoURL = TimeTrackLogic.PortalUrl + path.Replace("../", "");
                    }

                    // Database-derived text goes through JavaScriptStringEncode. The fixed image
                    // paths, CSS classes and formatted dates are inserted as they are, and
                    // TitleTotalImages is a fixed literal.
                    dataSourceMoviments += 
                    "{\"ID\": \"" + HttpUtility.JavaScriptStringEncode(ID) + "\"" + 
                    ",\"idEmployee\": \"" + HttpUtility.JavaScriptStringEncode(idEmployee) + "\"" + 
                    ",\"divMovimentType\": \"" + classDivMovimentType + "\"" + 
                    ",\"EmployeeClass\": \"" + EmployeeClass + "\"" + 
                    ", \"Name\": \"" + HttpUtility.JavaScriptStringEncode(Name) + "\"" + 
                    ", \"Schedule\": \"" + HttpUtility.JavaScriptStringEncode(Schedule) + "\"" + 
                    ", \"MovimentType\": \"" + HttpUtility.JavaScriptStringEncode(MovimentType) + "\"" + 
                    ", \"ImageMovimentType\": \"" + ImageMovimentType + "\"" + 
                    ", \"MovimentDate\": \"" + MovimentDate + "\"" + 
                    ", \"MovimentHour\": \"" + MovimentHour + "\"" + 
                    ", \"Device\": \"" + HttpUtility.JavaScriptStringEncode(Device) + "\"" + 
                    ", \"Coordinates\": \"" + HttpUtility.JavaScriptStringEncode(Coordinates) + "\"" + 
                    ", \"CoordinatesImg\": \"" + CoordinatesImg + "\"" + 
                    ", \"EmployeePhoto\": \"" + HttpUtility.JavaScriptStringEncode(EmployeePhoto) + "\"" +
                    ", \"LastPhoto\": \"" + HttpUtility.JavaScriptStringEncode(LastPhoto) + "\"" +
                    ", \"LastPhotoURL\": \"" + HttpUtility.JavaScriptStringEncode(LastPhotoURL) + "\"" +
                    ", \"TotalImages\": \"" + HttpUtility.JavaScriptStringEncode(totalImages) + "\"" +
                    ", \"TitleTotalImages\": \"Capturas:\"" +
                    " }";
                }
            }
        }

        private Bitmap Bytes2Bitmap(byte[] bytes)
        {
            return new Bitmap(new MemoryStream(bytes));
        }

        /// <summary>
        /// A role with OnlyIsDataBool set sees only its own employee's telework movements. Any
        /// other role gets the user's last movements over the past year up to now, limited to
        /// nrMovs.
        /// </summary>
        private DataTable GetTable(int nrMovs) {
            if(TimeTrackLogic != null)
            {
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
                {
                    return (TimeTrackLogic.DbMethods.GetLastEmployeeMovimentsTelework(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), nrMovs));
                }
                else
                {
                    return (TimeTrackLogic.DbMethods.GetLastMovimentsTelework(nrMovs, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), DateTime.Now.AddYears(-1), DateTime.Now));
                }
            }
            return null;
        }

        #endregion MOVIMENTS

    }
}
