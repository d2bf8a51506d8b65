/*
 * Pushes employee data changes recorded in the local database to SAP through the ZWS_HR_EMPLOYEE
 * web service, and starts movement export and employee import runs against a uMan API.
 * ProcessSapWS reads a table of single-field change rows and gathers the rows of one employee into
 * local variables. When it reaches that employee's last row it sends address, bank, fiscal,
 * personal, communication and document updates, each inside its own try/catch, and it deletes each
 * change row after its pass. UpdateDocument fills missing document fields from the employee's
 * stored columns and makes one document call. ProcessSapWSTeste sends fixed literal requests, and
 * the uMan methods check the URL and credentials in a service row before handing off to their
 * workers.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net;
using System.ServiceProcess;
using System.Data;
using System.Threading;
using track.infrastructure.integration;
using track.infrastructure.logging;
using timetrackService.TalrirelSAP;

namespace time.track
{
    internal partial class timetrackService
    {
        #region SAP WEB SERVICES & DATABASE
        /// <summary>
        /// Each change row carries one field name with its new and old value, plus the employee's
        /// current columns. Values from consecutive rows with the same idEmployees are gathered and
        /// sent to SAP only when the last of those rows is reached. SAP results are only logged. A
        /// row is deleted from the change table once its loop pass completes, whether or not its
        /// SAP calls succeeded.
        /// </summary>
        private void ProcessSapWS()
        {
            // An exception that no per-update try catches, such as a failed date or integer
            // conversion in the switch, lands in the outer catch and ends the whole loop. The row
            // being read and every later row stay in the change table.
            try
            {
                // A null or empty table means there is nothing to send, and the web service client
                // is never created.
                DataTable employeesDataChangedTable = DbMethods.getEmployeesDataChanged(true, false, "");

                if (employeesDataChangedTable != null && employeesDataChangedTable.Rows.Count > 0)
                {
                    // One client is built per run and shared by every update call, including the
                    // document calls made through UpdateDocument.
                    ZWS_HR_EMPLOYEE lv_ws_employee = new ZWS_HR_EMPLOYEE()
                    {
                        Credentials = new NetworkCredential("RFC_EMPLOYEE", "<SAP_WS_PASSWORD>"),
                        Timeout = 3600000
                    };

                    // These accumulators hold what was gathered for the current employee. An empty
                    // string means the field did not change in this batch, and each update group
                    // tests for that before it calls SAP. All of them are reset after the
                    // employee's updates are sent.
                    string identityTicketCity = "";
                    string identityTicketDate = "";
                    string emissionDate = ""; 
                    string identityTicket = "";
                    string passport = "";
                    string emails = "";
                    string maritalStatus = "";
                    string maritalStatusErp = "";
                    // -1 marks the number of children as unchanged, because 0 is a valid count.
                    int filhosDependentes = -1;
                    string dependenceNumber = "";

                    // The three bank parts are derived from the nib value in the switch and are
                    // sent only together with it.
                    string iban = "";
                    string BankNr = "";
                    string InterBankKey = "";
                    string BankAccountID = "";

                    // These are read again from every row. number is what each SAP call receives
                    // as PPernr.
                    string number = "";
                    string employeeName = "";
                    string name = "";
                    string value = "";
                    string oldValue = "";

                    string address = "";
                    string city = "";

                    string postalCode = "";

                    string housePhone = "";

                    string mobilePhone = "";

                    // The rows are walked by index so that the lookahead at Rows[i + 1] below can
                    // compare the next row's employee.
                    for (int i = 0; i < employeesDataChangedTable.Rows.Count; i++)
                    {
                        // ToString on a DBNull column gives an empty string, so a missing value
                        // reads the same as an unchanged one.
                        number = employeesDataChangedTable.Rows[i]["number"].ToString();
                        employeeName = employeesDataChangedTable.Rows[i]["employeeName"].ToString();
                        name = employeesDataChangedTable.Rows[i]["name"].ToString();
                        value = employeesDataChangedTable.Rows[i]["value"].ToString();
                        oldValue = employeesDataChangedTable.Rows[i]["oldValue"].ToString();
                        // One debug line is written per change row, prefixed with ClientId only
                        // when UseCloud is set.
                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " number: " + number + ", employeeName: " + employeeName + ", name: " + name + ", value: " + value + ", oldValue: " + oldValue);
                        // Each case stores the new value in its accumulator. If the same field
                        // appears twice for one employee, the later row overwrites the earlier
                        // one. A name with no case is only logged above, and its row is still
                        // deleted at the end of the pass.
                        switch (name)
                        {
                            case "address":
                                address = value;
                                break;
                            case "postalCode":
                                postalCode = value;
                                break;
                            case "city":
                                // The value holds a city Guid; a value that is not one gives no
                                // city. SAP gets the city name, or an empty string when no city is
                                // found.
                                Guid cityId;
                                var CityDto = Guid.TryParse(value, out cityId) ? this.Logic.CrudService.Get<global::track.domain.Entities.CityDto>(cityId) : null;
                                city = CityDto?.Name ?? "";
                                break;
                            case "personalHousePhone":
                                housePhone = value;
                                break;
                            case "personalMobilePhone":
                                mobilePhone = value;

                                break;
                            case "identityTicketCity":
                                // As in the city case, a non-Guid value or an unknown city gives
                                // an empty string. That counts as unchanged, so UpdateDocument
                                // later falls back to the stored identityTicketCity column.
                                var identityticketCity = Guid.TryParse(value, out Guid identityCityId) ? this.Logic.CrudService.Get<global::track.domain.Entities.CityDto>(identityCityId) : null;
                                identityTicketCity = identityticketCity?.Name ?? "";
                             
                                break;
                            case "identityTicketDate":
                                // Convert.ToDateTime parses with the current culture and throws on
                                // a value it cannot parse, which aborts the run through the outer
                                // catch. The same formatted date is also kept in emissionDate.
                                identityTicketDate = Convert.ToDateTime(value).ToString("yyyy-MM-dd");
                                emissionDate = identityTicketDate;
                                break;
                            case "identityTicket":
                                identityTicket = value;
                                break;
                            case "passportNumber":
                                passport = value;
                                break;
                            case "personalEmail":
                                emails = value;
                                break;
                            case "numberOfChilds":
                                // A non-numeric value throws here and aborts the run in the same
                                // way.
                                filhosDependentes = Convert.ToInt32(value);
                                break;
                            case "maritalStatus":
                                // Maps the incoming code to the value sent in PMaritalStatus and
                                // to the letter sent in PMstat. For example, "2" becomes "3" and
                                // "S", and "3" becomes "2" and "S". A value outside "0" to "5"
                                // leaves both untouched, so the groups that use them treat the
                                // field as unchanged.
                                switch (value)
                                {
                                    case "0":
                                        maritalStatus = "0";
                                        maritalStatusErp = "S";
                                        break;
                                    case "1":
                                        maritalStatus = "1";
                                        maritalStatusErp = "M";
                                        break;
                                    case "2":
                                        maritalStatus = "3";
                                        maritalStatusErp = "S";
                                        break;
                                    case "3":
                                        maritalStatus = "2";
                                        maritalStatusErp = "S";
                                        break;
                                    case "4":
                                        maritalStatus = "6";
                                        maritalStatusErp = "S";
                                        break;
                                    case "5":
                                        maritalStatus = "5";
                                        maritalStatusErp = "S";
                                        break;
                                }
                                break;
                            case "dependenceNumber":
                                dependenceNumber = value;
                                break;
                            case "nib":
                                iban = value;
                                // The last 21 characters are split into parts of 8, 11 and 2. For
                                // example, a 25-character IBAN such as "PT50" followed by 21
                                // digits loses its first 4 characters, which gives BankNr = chars
                                // 0-7, InterBankKey = chars 8-18 and BankAccountID = chars 19-20.
                                // If the value is shorter than 21, the bank parts stay empty, but
                                // the IBAN is still sent with the bank data below.
                                if (iban.Length >= 21)
                                {
                                    string nib = iban;
                                    while (nib.Length > 21)
                                    {
                                        nib = nib.Remove(0, 1);
                                    }
                                    // The three Substring calls cover positions 0-20 without
                                    // overlap, so a value trimmed to exactly 21 characters never
                                    // throws here.
                                    BankNr = nib.Substring(0, 8);
                                    InterBankKey = nib.Substring(8, 11);
                                    BankAccountID = nib.Substring(19, 2);
                                }
                                else
                                {
                                    // The nib value itself is kept in iban, so the bank group
                                    // below still runs with empty bank parts.
                                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " IBAN less than 21, not possible obtain bank data");
                                }
                                break;
                        }

                        // An employee's batch ends on the last table row or when the next row has
                        // a different idEmployees. The test against the last index comes first, so
                        // Rows[i + 1] is never read past the end. For rows with idEmployees A, A,
                        // B, updates run at i = 1 for A and at i = 2 for B. This only groups
                        // correctly when each employee's rows are adjacent in the table.
                        if (i == employeesDataChangedTable.Rows.Count - 1 || employeesDataChangedTable.Rows[i]["idEmployees"].ToString() != employeesDataChangedTable.Rows[i + 1]["idEmployees"].ToString())
                        {
                            // Update Address data
                            try
                            {
                                // The address group runs if any of its five fields changed. The
                                // unchanged fields are filled from the current columns of this
                                // last row, so SAP receives a complete address rather than a
                                // partial one.
                                if ((address != "" || city != "" || postalCode != "" || mobilePhone != "") || housePhone != "")
                                {
                                    if (address == "")
                                    {
                                        address = employeesDataChangedTable.Rows[i]["address"].ToString();
                                    }
                                    if (city == "")
                                    {
                                        // The stored city column must hold a Guid. Guid.Parse
                                        // throws otherwise, and the catch below then logs the
                                        // error and skips the address call for this employee.
                                        city = employeesDataChangedTable.Rows[i]["city"].ToString();
                                        var cityItem = this.Logic.CrudService.Get<global::track.domain.Entities.CityDto>(Guid.Parse(city));
                                        city = cityItem?.Name ?? "";
                                    }
                                    if (postalCode == "")
                                    {
                                        postalCode = employeesDataChangedTable.Rows[i]["postalCode"].ToString();
                                    }
                                    if (mobilePhone == "")
                                    {
                                        mobilePhone = employeesDataChangedTable.Rows[i]["personalMobilePhone"].ToString();
                                    }
                                    if (housePhone == "")
                                    {
                                        housePhone = employeesDataChangedTable.Rows[i]["personalHousePhone"].ToString();
                                    }
                                    // PTelnr and PNum02 both carry the mobile phone, and PNum01
                                    // carries the house phone. PBegda is today's date in
                                    // yyyy-MM-dd, and the country is fixed to "PT".
                                    ZhrFmUpdateAddressData lv_update_address_data = new ZhrFmUpdateAddressData()
                                    {
                                        PPernr = number,
                                        PBegda = DateTime.Now.ToString("yyyy-MM-dd"),
                                        PEndda = "",
                                        PName2 = "",
                                        PStras = address,
                                        PLocat = city,
                                        PPstlz = postalCode,
                                        PLand1 = "PT",
                                        PTelnr = mobilePhone,
                                        PCom01 = "TEL2",
                                        PNum01 = housePhone,
                                        PCom02 = "CELL",
                                        PNum02 = mobilePhone,
                                        PCom03 = "",
                                        PNum03 = ""
                                    };
                                    ZhrFmUpdateAddressDataResponse lv_update_address_data_resp = lv_ws_employee.ZhrFmUpdateAddressData(lv_update_address_data);
                                    // A call counts as successful when a response exists and its
                                    // ObjReturn is null or has an empty Id. The other groups apply
                                    // the same test through ID, because the address response type
                                    // names its members Id and Message while the others use ID and
                                    // MESSAGE.
                                    if (lv_update_address_data_resp != null && (lv_update_address_data_resp.ObjReturn == null || lv_update_address_data_resp.ObjReturn.Id == ""))
                                    {
                                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Change UPDATE ADDRESS DATA data success");
                                    }
                                    else
                                    {
                                        // The main message and MessageV1 to MessageV4 are each
                                        // logged on a separate line.
                                        AppLog.Log.Error(string.Format("Error UPDATE ADDRESS DATA: \n{0}\n{1}\n{2}\n{3}\n{4}\n ", lv_update_address_data_resp.ObjReturn.Message, lv_update_address_data_resp.ObjReturn.MessageV1, lv_update_address_data_resp.ObjReturn.MessageV2, lv_update_address_data_resp.ObjReturn.MessageV3, lv_update_address_data_resp.ObjReturn.MessageV4));
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error update address data: " + ex.Message, ex);
                            }
                            // Update Bank data
                            try
                            {
                                // The bank update runs whenever a nib value arrived, even if its
                                // bank parts could not be extracted from it above.
                                if (iban != "")
                                {
                                    // PBankl, PBankn and PBkont receive the parts cut from the
                                    // last 21 characters of the nib, and PIban receives the whole
                                    // value. The parts are empty when the value was shorter than
                                    // 21 characters.
                                    ZhrFmUpdateBankData lv_update_bank_data = new ZhrFmUpdateBankData()
                                    {
                                        PBankl = BankNr,
                                        PBankn = InterBankKey,
                                        PBanks = "PT",
                                        PBegda = DateTime.Now.ToString("yyyy-MM-dd"),
                                        PBkont = BankAccountID,
                                        PBnksa = "0",
                                        PEmftx = "",
                                        PEndda = "",
                                        PIban = iban,
                                        PPernr = number,
                                        PWaers = "EUR",
                                        PZlsch = "P",
                                        PZweck = "SALA"
                                    };
                                    ZhrFmUpdateBankDataResponse lv_update_bank_data_resp = lv_ws_employee.ZhrFmUpdateBankData(lv_update_bank_data);
                                    // The success test matches the address group, using the ID
                                    // member of this response type.
                                    if (lv_update_bank_data_resp != null && (lv_update_bank_data_resp.ObjReturn == null || lv_update_bank_data_resp.ObjReturn.ID == ""))
                                    {
                                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Change UPDATE BANK DATA success");
                                    }
                                    else
                                    {
                                        AppLog.Log.Error(string.Format("Error UPDATE BANK DATA: \n{0}\n{1}\n{2}\n{3}\n{4}\n ", lv_update_bank_data_resp.ObjReturn.MESSAGE, lv_update_bank_data_resp.ObjReturn.MESSAGE_V1, lv_update_bank_data_resp.ObjReturn.MESSAGE_V2, lv_update_bank_data_resp.ObjReturn.MESSAGE_V3, lv_update_bank_data_resp.ObjReturn.MESSAGE_V4));
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error update bank data: " + ex.Message, ex);
                            }
                            // Update Fiscal data
                            try
                            {
                                // The fiscal group runs if the letter marital status or the
                                // dependence number changed. The missing one is taken from the
                                // stored columns of this row.
                                if (maritalStatusErp != "" || dependenceNumber != "")
                                {
                                    if (maritalStatusErp == "")
                                    {
                                        // This fallback derives only "M" for a stored "1" and "S"
                                        // for anything else, the same as the maritalStatus mapping above.
                                        if (employeesDataChangedTable.Rows[i]["maritalStatus"].ToString() == "1")
                                        {
                                            maritalStatusErp = "M";
                                        }
                                        else
                                        {
                                            maritalStatusErp = "S";
                                        }
                                    }
                                    if (dependenceNumber == "")
                                    {
                                        // The dependence number falls back to the stored
                                        // dependenceNumber column whenever it did not change in
                                        // this batch.
                                        dependenceNumber = employeesDataChangedTable.Rows[i]["dependenceNumber"].ToString();
                                    }
                                    ZhrFmUpdateFiscalData lv_update_fiscal = new ZhrFmUpdateFiscalData()
                                    {
                                        PBegda = DateTime.Now.ToString("yyyy-MM-dd"),
                                        PCodrf = "",
                                        PEndda = "",
                                        PFname = "",
                                        PHspse = "",
                                        PIncat = "",
                                        PMstat = maritalStatusErp,
                                        PNdeph = "",
                                        PNrdep = dependenceNumber,
                                        PPernr = number,
                                        PResid = "",
                                        PWspse = ""
                                    };
                                    // The fiscal request sends only the marital status letter, the
                                    // dependence number and the personnel number. Every other
                                    // field is an empty string.
                                    ZhrFmUpdateFiscalDataResponse lv_update_fiscal_resp = lv_ws_employee.ZhrFmUpdateFiscalData(lv_update_fiscal);
                                    if (lv_update_fiscal_resp != null && (lv_update_fiscal_resp.ObjReturn == null || lv_update_fiscal_resp.ObjReturn.ID == ""))
                                    {
                                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Change UPDATE FISCAL DATA success");
                                    }
                                    else
                                    {
                                        AppLog.Log.Error(string.Format("Error UPDATE FISCAL DATA: \n{0}\n{1}\n{2}\n{3}\n{4}\n ", lv_update_fiscal_resp.ObjReturn.MESSAGE, lv_update_fiscal_resp.ObjReturn.MESSAGE_V1, lv_update_fiscal_resp.ObjReturn.MESSAGE_V2, lv_update_fiscal_resp.ObjReturn.MESSAGE_V3, lv_update_fiscal_resp.ObjReturn.MESSAGE_V4));
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error update fiscal data: " + ex.Message, ex);
                            }
                            // Update Personal data
                            try
                            {
                                // The personal group runs if the number of children or the marital
                                // status changed. For the children, the -1 sentinel is tested
                                // instead of an empty string.
                                if (filhosDependentes != -1 || maritalStatus != "")
                                {
                                    if (filhosDependentes == -1)
                                    {
                                        // The fallback reads the vigilantNumber column of this
                                        // row. Convert.ToInt32 throws on a DBNull or non-numeric
                                        // value, and the catch below then logs the error and skips
                                        // the personal call.
                                        filhosDependentes = Convert.ToInt32(employeesDataChangedTable.Rows[i]["vigilantNumber"]);
                                    }
                                    // This repeats the maritalStatus mapping above for the stored value. A
                                    // stored value outside 0-5 leaves PMaritalStatus empty.
                                    if (maritalStatus == "")
                                    {
                                        if (employeesDataChangedTable.Rows[i]["maritalStatus"].ToString() == "0")
                                        {
                                            maritalStatus = "0";
                                        }
                                        else if (employeesDataChangedTable.Rows[i]["maritalStatus"].ToString() == "1")
                                        {
                                            maritalStatus = "1";
                                        }
                                        else if (employeesDataChangedTable.Rows[i]["maritalStatus"].ToString() == "2")
                                        {
                                            maritalStatus = "3";
                                        }
                                        else if (employeesDataChangedTable.Rows[i]["maritalStatus"].ToString() == "3")
                                        {
                                            maritalStatus = "2";
                                        }
                                        else if (employeesDataChangedTable.Rows[i]["maritalStatus"].ToString() == "4")
                                        {
                                            maritalStatus = "6";
                                        }
                                        else if (employeesDataChangedTable.Rows[i]["maritalStatus"].ToString() == "5")
                                        {
                                            maritalStatus = "5";
                                        }
                                    }

                                    // Under the usual XmlSerializer Specified pattern, setting
                                    // PChildNrSpecified to true puts PChildNr in the request even
                                    // when it is 0.
                                    ZhrFmUpdatePersonalData lv_update_personal = new ZhrFmUpdatePersonalData()
                                    {
                                        PBegda = DateTime.Now.ToString("yyyy-MM-dd"),
                                        PChildNr = filhosDependentes,
                                        PChildNrSpecified = true,
                                        PEndda = "",
                                        PMaritalStatus = maritalStatus,
                                        PPernr = number
                                    };
                                    ZhrFmUpdatePersonalDataResponse lv_update_personal_resp = lv_ws_employee.ZhrFmUpdatePersonalData(lv_update_personal);
                                    // The success test is the same as in the other groups.
                                    if (lv_update_personal_resp != null && (lv_update_personal_resp.ObjReturn == null || lv_update_personal_resp.ObjReturn.ID == ""))
                                    {
                                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Change UPDATE PERSONAL DATA success");
                                    }
                                    else
                                    {
                                        AppLog.Log.Error(string.Format("Error UPDATE PERSONAL DATA: \n{0}\n{1}\n{2}\n{3}\n{4}\n ", lv_update_personal_resp.ObjReturn.MESSAGE, lv_update_personal_resp.ObjReturn.MESSAGE_V1, lv_update_personal_resp.ObjReturn.MESSAGE_V2, lv_update_personal_resp.ObjReturn.MESSAGE_V3, lv_update_personal_resp.ObjReturn.MESSAGE_V4));
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error update personal data: " + ex.Message, ex);
                            }
                            // Update Comm data
                            try
                            {
                                // The communication group depends only on the personal e-mail. It
                                // sends the address in PUsridLong with type "0010" and leaves
                                // PUsrid empty.
                                if (emails != "")
                                {
                                    ZhrFmUpdateCommData lv_update_comm = new ZhrFmUpdateCommData()
                                    {
                                        PBegda = DateTime.Now.ToString("yyyy-MM-dd"),
                                        PEndda = "",
                                        PPernr = number,
                                        PUsrid = "",
                                        PUsridLong = emails,
                                        PUsrty = "0010"
                                    };
                                    ZhrFmUpdateCommDataResponse lv_update_comm_resp = lv_ws_employee.ZhrFmUpdateCommData(lv_update_comm);
                                    if (lv_update_comm_resp != null && (lv_update_comm_resp.ObjReturn == null || lv_update_comm_resp.ObjReturn.ID == ""))
                                    {
                                        AppLog.Log.Debug((UseCloud ? ClientId : "") + " Change UPDATE COMM DATA success");
                                    }
                                    else
                                    {
                                        AppLog.Log.Error(string.Format("Error UPDATE COMM DATA: \n{0}\n{1}\n{2}\n{3}\n{4}\n ", lv_update_comm_resp.ObjReturn.MESSAGE, lv_update_comm_resp.ObjReturn.MESSAGE_V1, lv_update_comm_resp.ObjReturn.MESSAGE_V2, lv_update_comm_resp.ObjReturn.MESSAGE_V3, lv_update_comm_resp.ObjReturn.MESSAGE_V4));
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error update comm data: " + ex.Message, ex);
                            }
                            // Update Document
                            try
                            {
                                // The passport goes out with document code "02" and the identity
                                // ticket with "06". Both calls take the identity ticket city and
                                // date. The identity ticket call runs when any of its three fields
                                // changed, and UpdateDocument fills the rest from the stored
                                // columns. Both calls share one try, so a failure in the passport
                                // call skips the identity ticket call.
                                if (passport != "")
                                {
                                    UpdateDocument(lv_ws_employee, identityTicketCity, identityTicketDate, emissionDate, passport, "02", number, employeesDataChangedTable, i);
                                }
                                if (identityTicket != "" || identityTicketDate != "" || identityTicketCity != "")
                                {
                                    UpdateDocument(lv_ws_employee, identityTicketCity, identityTicketDate, emissionDate, identityTicket, "06", number, employeesDataChangedTable, i);
                                }
                            }
                            catch (Exception ex)
                            {
                                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error update document: " + ex.Message, ex);
                            }

                            // Resetting every accumulator here keeps one employee's values from
                            // leaking into the next employee's updates.
                            identityTicketCity = "";
                            identityTicketDate = "";
                            emissionDate = "";
                            identityTicket = "";
                            passport = "";
                            emails = "";
                            maritalStatus = "";
                            maritalStatusErp = "";
                            filhosDependentes = -1;
                            dependenceNumber = "";

                            iban = "";
                            BankNr = "";
                            InterBankKey = "";
                            BankAccountID = "";

                            address = "";
                            city = "";

                            postalCode = "";

                            housePhone = "";

                            mobilePhone = "";
                        }

                        // The change row is removed at the end of its pass whatever the SAP
                        // outcome. This includes rows in the middle of an employee's batch, whose
                        // values are only sent when the batch's last row is reached.
                        DbMethods.deleteEmployeesDataChanged(employeesDataChangedTable.Rows[i]["idEmployeesDataChanged"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Only failures outside the per-update tries reach this log.
                AppLog.Log.Error((UseCloud ? ClientId : "") + " ERROR: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Sends one document record for the personnel number, with code selecting the document
        /// type that ProcessSapWS passes. An empty city, date or document number is taken from the
        /// identityTicketCity, identityTicketDate or identityTicket column of row i, which is the
        /// employee's last change row. Any exception propagates to the caller's document catch.
        /// </summary>
        private void UpdateDocument(ZWS_HR_EMPLOYEE lv_ws_employee, string identityTicketCity, string identityTicketDate, string emissionDate, string numberDoc, string code, string number,
          DataTable dtEmployeesDataChanged, int i)
        {
            if (identityTicketCity == "")
            {
                // Guid.Parse throws when the stored column is empty or is not a Guid. A Guid with
                // no matching city gives an empty authority.
                var city = this.Logic.CrudService.Get<global::track.domain.Entities.CityDto>(Guid.Parse(dtEmployeesDataChanged.Rows[i]["identityTicketCity"].ToString()));
                identityTicketCity = city?.Name ?? "";
            }
            if (identityTicketDate == "")
            {
                // Convert.ToDateTime throws if the column is DBNull or cannot be read as a date.
                identityTicketDate = Convert.ToDateTime(dtEmployeesDataChanged.Rows[i]["identityTicketDate"]).ToString("yyyy-MM-dd");
            }
            if (numberDoc == "")
            {
                // For the passport call numberDoc is never empty, so this fallback only fills the
                // identity ticket number.
                numberDoc = dtEmployeesDataChanged.Rows[i]["identityTicket"].ToString();
            }

            // PAuth1 receives the city name, PExpid the ticket date and PIcnum the document
            // number. PIscot is fixed to "PT", and PBegda is today's date.
            ZhrFmUpdateDocument lv_update_document = new ZhrFmUpdateDocument()
            {
                PAuth1 = identityTicketCity,
                PBegda = DateTime.Now.ToString("yyyy-MM-dd"),
                PEndda = "",
                PExpid = identityTicketDate,
                PFpdat = "",
                PIcnum = numberDoc,
                PIctyp = code,
                PIscot = "PT",
                PPernr = number
            };
            ZhrFmUpdateDocumentResponse lv_update_document_resp = lv_ws_employee.ZhrFmUpdateDocument(lv_update_document);
            // A response with an empty ObjReturn ID is treated as success, matching the checks in
            // ProcessSapWS.
            if (lv_update_document_resp != null && (lv_update_document_resp.ObjReturn == null || lv_update_document_resp.ObjReturn.ID == ""))
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Change UPDATE Document success");
            }
            else
            {
                AppLog.Log.Error(string.Format("Error UPDATE Document: \n{0}\n{1}\n{2}\n{3}\n{4}\n ", lv_update_document_resp.ObjReturn.MESSAGE, lv_update_document_resp.ObjReturn.MESSAGE_V1, lv_update_document_resp.ObjReturn.MESSAGE_V2, lv_update_document_resp.ObjReturn.MESSAGE_V3, lv_update_document_resp.ObjReturn.MESSAGE_V4));
            }
        }

        /// <summary>
        /// Sends one fixed literal request to each of the six SAP update calls in turn and logs
        /// each outcome. It reads no database data. A single try covers all six calls, so an
        /// exception in one skips the ones after it.
        /// </summary>
        private void ProcessSapWSTeste()
        {
            try
            {
                // The client is set up the same way as in ProcessSapWS.
                ZWS_HR_EMPLOYEE lv_ws_employee = new ZWS_HR_EMPLOYEE()
                {
                    Credentials = new NetworkCredential("RFC_EMPLOYEE", "<SAP_WS_PASSWORD>"),
                    Timeout = 3600000
                };

                //=================TEST address==================
                ZhrFmUpdateAddressData lv_update_address_data = new ZhrFmUpdateAddressData() { PPernr = "10067", PBegda = "2018-01-01", PEndda = "", PName2 = "", PStras = " Rua Dalbevia", PLocat = "Avenida", PPstlz = "3090-401", PLand1 = "PT", PTelnr = "+351200000000", PCom01 = "TEL2", PNum01 = "+351900000000", PCom02 = "", PNum02 = "", PCom03 = "", PNum03 = "" };
                ZhrFmUpdateAddressDataResponse lv_update_address_data_resp = lv_ws_employee.ZhrFmUpdateAddressData(lv_update_address_data);
                if (lv_update_address_data_resp != null && (lv_update_address_data_resp.ObjReturn == null || lv_update_address_data_resp.ObjReturn.Id == ""))
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Change data success");
                }
                else
                {
                    AppLog.Log.Error(string.Format("Error change data in SAP: \n{0}\n{1}\n{2}\n{3}\n{4}\n ", lv_update_address_data_resp.ObjReturn.Message, lv_update_address_data_resp.ObjReturn.MessageV1, lv_update_address_data_resp.ObjReturn.MessageV2, lv_update_address_data_resp.ObjReturn.MessageV3, lv_update_address_data_resp.ObjReturn.MessageV4));
                }

                //=================TEST bank data data==================
                ZhrFmUpdateBankData lv_update_bank_data = new ZhrFmUpdateBankData() { PBankl = "00000000", PBankn = "00000000000", PBanks = "PT", PBegda = "", PBkont = "00", PBnksa = "0", PEmftx = "", PEndda = "", PIban = "PT50000000000000000000000", PPernr = "10067", PWaers = "EUR", PZlsch = "P", PZweck = "SALA" };
                ZhrFmUpdateBankDataResponse lv_update_bank_data_resp = lv_ws_employee.ZhrFmUpdateBankData(lv_update_bank_data);
                if (lv_update_bank_data_resp != null && (lv_update_bank_data_resp.ObjReturn == null || lv_update_bank_data_resp.ObjReturn.ID == ""))
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Change data success");
                }
                else
                {
                    AppLog.Log.Error(string.Format("Error change data in SAP: \n{0}\n{1}\n{2}\n{3}\n{4}\n ", lv_update_bank_data_resp.ObjReturn.MESSAGE, lv_update_bank_data_resp.ObjReturn.MESSAGE_V1, lv_update_bank_data_resp.ObjReturn.MESSAGE_V2, lv_update_bank_data_resp.ObjReturn.MESSAGE_V3, lv_update_bank_data_resp.ObjReturn.MESSAGE_V4));
                }

                //=================TEST update fiscal data==================
                ZhrFmUpdateFiscalData lv_update_fiscal = new ZhrFmUpdateFiscalData() { PBegda = "", PCodrf = "", PEndda = "", PFname = "", PHspse = "", PIncat = "", PMstat = "S", PNdeph = "", PNrdep = "7", PPernr = "10067", PResid = "", PWspse = "" };
                ZhrFmUpdateFiscalDataResponse lv_update_fiscal_resp = lv_ws_employee.ZhrFmUpdateFiscalData(lv_update_fiscal);
                if (lv_update_fiscal_resp != null && (lv_update_fiscal_resp.ObjReturn == null || lv_update_fiscal_resp.ObjReturn.ID == ""))
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Change data success");
                }
                else
                {
                    AppLog.Log.Error(string.Format("Error change data in SAP: \n{0}\n{1}\n{2}\n{3}\n{4}\n ", lv_update_fiscal_resp.ObjReturn.MESSAGE, lv_update_fiscal_resp.ObjReturn.MESSAGE_V1, lv_update_fiscal_resp.ObjReturn.MESSAGE_V2, lv_update_fiscal_resp.ObjReturn.MESSAGE_V3, lv_update_fiscal_resp.ObjReturn.MESSAGE_V4));
                }

                //=================TEST update personal data==================
                ZhrFmUpdatePersonalData lv_update_personal = new ZhrFmUpdatePersonalData() { PBegda = "2018-03-23", PChildNrSpecified = true, PChildNr = 3, PEndda = "", PMaritalStatus = "3", PPernr = "10298" };
                // The personal request and the document request use a different personnel number
                // from the other four.
                ZhrFmUpdatePersonalDataResponse lv_update_personal_resp = lv_ws_employee.ZhrFmUpdatePersonalData(lv_update_personal);
                if (lv_update_personal_resp != null && (lv_update_personal_resp.ObjReturn == null || lv_update_personal_resp.ObjReturn.ID == ""))
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Change data success");
                }
                else
                {
                    AppLog.Log.Error(string.Format("Error change data in SAP: \n{0}\n{1}\n{2}\n{3}\n{4}\n ", lv_update_personal_resp.ObjReturn.MESSAGE, lv_update_personal_resp.ObjReturn.MESSAGE_V1, lv_update_personal_resp.ObjReturn.MESSAGE_V2, lv_update_personal_resp.ObjReturn.MESSAGE_V3, lv_update_personal_resp.ObjReturn.MESSAGE_V4));
                }

                //=================TEST update email data==================
                ZhrFmUpdateCommData lv_update_comm = new ZhrFmUpdateCommData() { PBegda = "2018-01-01", PEndda = "9999-12-31", PPernr = "10067", PUsrid = "", PUsridLong = "teste@teste.example", PUsrty = "0010" };
                ZhrFmUpdateCommDataResponse lv_update_comm_resp = lv_ws_employee.ZhrFmUpdateCommData(lv_update_comm);
                if (lv_update_comm_resp != null && (lv_update_comm_resp.ObjReturn == null || lv_update_comm_resp.ObjReturn.ID == ""))
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Change data success");
                }
                else
                {
                    AppLog.Log.Error(string.Format("Error change data in SAP: \n{0}\n{1}\n{2}\n{3}\n{4}\n ", lv_update_comm_resp.ObjReturn.MESSAGE, lv_update_comm_resp.ObjReturn.MESSAGE_V1, lv_update_comm_resp.ObjReturn.MESSAGE_V2, lv_update_comm_resp.ObjReturn.MESSAGE_V3, lv_update_comm_resp.ObjReturn.MESSAGE_V4));
                }
                //=================TEST create document==================
                ZhrFmUpdateDocument lv_update_document = new ZhrFmUpdateDocument() { PAuth1 = "Felgueiras", PBegda = "2018-03-21", PEndda = "", PExpid = "2030-03-10", PFpdat = "", PIcnum = "12345678", PIctyp = "06", PIscot = "PT", PPernr = "10298" };
                ZhrFmUpdateDocumentResponse lv_update_document_resp = lv_ws_employee.ZhrFmUpdateDocument(lv_update_document);
                if (lv_update_document_resp != null && (lv_update_document_resp.ObjReturn == null || lv_update_document_resp.ObjReturn.ID == ""))
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Change data success");
                }
                else
                {
                    AppLog.Log.Error(string.Format("Error change data in SAP: \n{0}\n{1}\n{2}\n{3}\n{4}\n ", lv_update_document_resp.ObjReturn.MESSAGE, lv_update_document_resp.ObjReturn.MESSAGE_V1, lv_update_document_resp.ObjReturn.MESSAGE_V2, lv_update_document_resp.ObjReturn.MESSAGE_V3, lv_update_document_resp.ObjReturn.MESSAGE_V4));
                }
            }
            catch (Exception ex)
            {
                // Any exception from any of the six calls ends the sequence here.
                AppLog.Log.Error((UseCloud ? ClientId : "") + " ERROR: " + ex.Message, ex);
            }
        }
        #endregion

        #region uMan

        /// <summary>
        /// Export movements to uMan
        /// </summary>
        private void ExportMovementsuMan(DataRow serviceRow)
        {
            // The URL, login and password come from the service row, and the sqlLogin and sqlPass
            // columns serve as the uMan API credentials. Any empty value stops the export after a
            // debug message.
            try
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start export movements uMan " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                string apiUrl = serviceRow["apiUrl"].ToString();
                string sqlLogin = serviceRow["sqlLogin"].ToString();
                string sqlPass = serviceRow["sqlPass"].ToString();

                if (apiUrl == "" || sqlLogin == "" || sqlPass == "")
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Employees uMan: url, login or password invalid ");
                    return;
                }

                // GetEmployees decides which employees' movements are exported. Its rows must have
                // an idEmployees column for the list built in the worker.
                DataTable dtEmployees = GetEmployees(serviceRow);

                // uManExportMovements is async void and is not awaited, so this call returns at
                // the first await that does not complete at once. The finish message in finally is
                // therefore usually logged before the export is done. Exceptions raised inside the
                // worker are caught there, not here.
                uManExportMovements(apiUrl, sqlLogin, sqlPass, dtEmployees);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error " + ex.Message, ex);
            }
            finally
            {
                // The finally block also runs after the early return for missing settings, so
                // every start message has a matching finish message.
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish export movements uMan " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        /// <summary>
        /// Tests the connection, loads the movements not yet exported for the given employees, and
        /// sends them one at a time. Each movement is marked as exported only after uMan reports
        /// success, so a failed movement stays unmarked. All errors are logged here because a
        /// caller cannot observe an async void method.
        /// </summary>
        private async void uManExportMovements(string apiUrl, string login, string pass, DataTable dtEmployees)
        {
            try
            {
            uManWS uManApi = new uManWS(apiUrl, login, pass);

            // When the connection test fails, only a debug message is written and no movements are
            // queried.
            bool testConnection = await uManApi.TestConnection();
            if (testConnection)
            {
                string listIdEmployees = "";

                // Builds a comma-separated list of quoted ids for the query. For example, ids 5
                // and 9 give "'5', '9'", and an empty table gives an empty string.
                foreach (DataRow dr in dtEmployees.Rows)
                    listIdEmployees += (string.IsNullOrEmpty(listIdEmployees) ? string.Format("'{0}'", dr["idEmployees"]) : string.Format(", '{0}'", dr["idEmployees"]));

                DataTable dtSource = DbMethods.GetMovementsNotExported(listIdEmployees);

                // A null or empty result ends the run after a debug message.
                if (dtSource == null || dtSource.Rows.Count == 0)
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Does not exist movements to export");
                    return;
                }
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " moviments to export: " + dtSource.Rows.Count.ToString());

                foreach (DataRow row in dtSource.Rows) {
                    // Each request holds exactly one movement. EmployeeId comes from
                    // rhEmployeeNumber and TerminalId from code. EmployeeCompany falls back to
                    // ClientId when CompanyNumber is empty.
                    List<uManWS.MovementUMan> movements = new List<uManWS.MovementUMan>()
                    {
                        new uManWS.MovementUMan() {
                            EmployeeId = row["rhEmployeeNumber"].ToString(),
                            Timestamp = Convert.ToDateTime(row["date"]),
                            TerminalId = row["code"].ToString(),
                            EmployeeCompany = (string.IsNullOrEmpty(row["CompanyNumber"].ToString()) ? ClientId : row["CompanyNumber"].ToString())
                        }
                    };

                    // Each send is awaited before the next starts, so movements go out one request
                    // at a time in the table's order.
                    Boolean processedSuccessfully = await uManApi.SendMovementsAsync(movements);
                    if (processedSuccessfully)
                    {
                        // Only this movement's id is marked, quoted the same way as the employee
                        // list.
                        DbMethods.UpdateMovimentsExported(string.Format("'{0}'", row["idMoviments"]));
                    }
                }
            }
            else
            {
                // A failed connection is logged at Debug level, not as an error.
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Error connect to uMan API");
            }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error " + ex.Message, ex);
            }
        }


        /// <summary>
        /// Import employees from uMan
        /// </summary>
        private void ImportEmployeesuMan(DataRow serviceRow)
        {
            try
            {
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Start import employees uMan" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                string apiUrl = serviceRow["apiUrl"].ToString();
                string sqlLogin = serviceRow["sqlLogin"].ToString();
                string sqlPass = serviceRow["sqlPass"].ToString();

                // The checks and settings match ExportMovementsuMan, and any empty value stops the
                // import.
                if (apiUrl == "" || sqlLogin == "" || sqlPass == "")
                {
                    AppLog.Log.Debug((UseCloud ? ClientId : "") + " Employees uMan: url, login or password invalid ");
                    return;
                }

                // The same three service-row values are passed on to the import worker.
                uManImportEmployees(apiUrl, sqlLogin, sqlPass);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error((UseCloud ? ClientId : "") + " Error " + ex.Message, ex);
            }
            finally
            {
                // Logged on every path, including the early return.
                AppLog.Log.Debug((UseCloud ? ClientId : "") + " Finish import employees uMan " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }
        #endregion
    }
}
