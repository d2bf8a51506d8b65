using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using track.application.Interfaces;
using track.application.Models;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;

namespace track.application.Logic.ImportExport
{
	/// <summary>
	/// SAP import and export methods.
	/// </summary>
	public partial class SAP
	{
		/// <summary>
		/// Updates employees whose payroll number is already known and inserts the others. Returns
		/// how many rows were updated or inserted.
		/// </summary>
		public int importDataTableEmployees(DataTable dtResult, bool warning)
		{
			// Maps payroll number to employee id for the employees the current user can see. On
			// duplicate numbers the first one listed wins. A number missing from this map leads to
			// an insert.
			Hashtable hashtable = new Hashtable();
			List<track.application.Dtos.Aggregates.EmployeeAggregateDto> employeeListByUser = this._logic.UserService.GetEmployeeListDtoByUser(this._logic.EmployeeDetails.User.IdUsers, true, false, Guid.Empty);
			if (employeeListByUser != null)
			{
				foreach (track.application.Dtos.Aggregates.EmployeeAggregateDto employeeDto in employeeListByUser)
				{
					string text = employeeDto.Employee.IdEmployees.ToString();
					string rhEmployeeNumber = employeeDto.Employee.RhEmployeeNumber;
					if (!string.IsNullOrEmpty(rhEmployeeNumber) && !hashtable.ContainsKey(rhEmployeeNumber))
					{
						hashtable.Add(rhEmployeeNumber, text);
					}
				}
			}
			int num = 0;
			for (int i = 0; i < dtResult.Rows.Count; i++)
			{
				// This conversion sits outside any try block, so a non-numeric number throws and
				// ends the whole import.
				int num2 = Convert.ToInt32(dtResult.Rows[i]["number"]);
				string text2 = dtResult.Rows[i]["number"].ToString();
				string text3 = dtResult.Rows[i]["name"].ToString().Replace("'", "");
				string text4 = dtResult.Rows[i]["email"].ToString().Replace("'", "");
				string text5 = dtResult.Rows[i]["address"].ToString().Replace("'", "") + dtResult.Rows[i]["address2"].ToString().Replace("'", "");
				string text6 = dtResult.Rows[i]["postalCode"].ToString().Replace("'", "");
				int num3 = 0;
				int num4 = 0;
				DateTime now = DateTime.Now;
				DateTime dateTime = now.Date.AddYears(-30);
				now = DateTime.Now;
				DateTime dateTime2 = now.Date;
				string text7 = "Imagem_default.svg";
				int num5 = 0;
				int num6 = 0;
				string text8 = "-1";
				now = DateTime.Now;
				DateTime dateTime3 = now.Date;
				string text9 = "-1";
				string empty = "";
				string obj = dtResult.Rows[i]["contactName"].ToString().Replace("'", "");
				string text10 = dtResult.Rows[i]["phone"].ToString().Replace("'", "");
				string text11 = dtResult.Rows[i]["num1"].ToString().Replace("'", "");
				string text12 = dtResult.Rows[i]["num2"].ToString().Replace("'", "");
				string text13 = dtResult.Rows[i]["num3"].ToString().Replace("'", "");
				// Phone fields are packed leftwards, so blanks are filled from later columns in
				// order. Example: phone "", num1 "", num2 "A", num3 "B" ends as phone "A", num1
				// "B", num2 "", num3 "".
				if (text10 == "" && text11 != "")
				{
					text10 = text11;
					text11 = "";
				}
				if (text10 == "" && text12 != "")
				{
					text10 = text12;
					text12 = "";
				}
				if (text10 == "" && text13 != "")
				{
					text10 = text13;
					text13 = "";
				}
				if (text11 == "" && text12 != "")
				{
					text11 = text12;
					text12 = "";
				}
				if (text11 == "" && text13 != "")
				{
					text11 = text13;
					text13 = "";
				}
				string text14 = "0";
				string text15 = string.Empty;
				string text16 = "";
				string text17 = "";
				string text18 = "";
				string text19 = "";
				int num7 = -1;
				if (hashtable.ContainsKey(text2))
				{
					text14 = hashtable[text2].ToString();
				}
				string value = dtResult.Rows[i]["number"].ToString();
				try
				{
					// A row whose end date is before today disables the stored employee, marks it
					// old and deleted, and moves on to the next row. Departures are therefore
					// never counted and never inserted. An end date of today or later, or one that
					// fails to parse, lets the row import as active. The all-zero number skips
					// this check.
					if (value != "00000000")
					{
						DateTime date = DateTime.ParseExact(dtResult.Rows[i]["endDate"].ToString(), "yyyyMMdd", CultureInfo.InvariantCulture).Date;
						now = DateTime.Now;
						if (date < now.Date)
						{
							if (text14 != "0")
							{
								EmployeeDto employeeDto2 = this._logic.CrudService.Get<EmployeeDto>(Guid.Parse(text14));
								if (employeeDto2 != null)
								{
									employeeDto2.Enable = false;
									employeeDto2.OldEmployee = true;
									employeeDto2.Deleted = true;
									employeeDto2.HasAccess = false;
									employeeDto2.UpdatedAt = DateTime.Now;
									this._logic.CrudService.Update<EmployeeDto>(employeeDto2);
								}
							}
							continue;
						}
					}
				}
				catch
				{
				}
				bool beginDateRead = false;
				try
				{
					// An all-zero begin date becomes yesterday; one that fails to parse keeps
					// today.
					if (dtResult.Rows[i]["beginDate"].ToString() == "00000000")
					{
						now = DateTime.Now;
						now = now.AddDays(-1.0);
						dateTime2 = now.Date;
					}
					else
					{
						dateTime2 = DateTime.ParseExact(dtResult.Rows[i]["beginDate"].ToString(), "yyyyMMdd", CultureInfo.InvariantCulture);
					}
					beginDateRead = true;
				}
				catch
				{
				}
				try
				{
					// A missing or unparsable birth date falls back to thirty years before today.
					dateTime = DateTime.ParseExact(dtResult.Rows[i]["dateBirth"].ToString(), "yyyyMMdd", CultureInfo.InvariantCulture);
				}
				catch
				{
				}
				text8 = dtResult.Rows[i]["identity"].ToString();
				text9 = dtResult.Rows[i]["nif"].ToString();
				empty = dtResult.Rows[i]["socialSecurity"].ToString();
				text17 = dtResult.Rows[i]["iban"].ToString();
				text18 = dtResult.Rows[i]["iban2"].ToString();
				text19 = dtResult.Rows[i]["iban3"].ToString();
				text16 = dtResult.Rows[i]["iban4"].ToString();
				try
				{
					if (dtResult.Rows[i]["dependence"].ToString() != "")
					{
						num3 = Convert.ToInt32(dtResult.Rows[i]["dependence"]);
					}
				}
				catch
				{
				}
				try
				{
					if (dtResult.Rows[i]["numberDependences"].ToString() != "")
					{
						num4 = Convert.ToInt32(dtResult.Rows[i]["numberDependences"]);
					}
				}
				catch
				{
				}
				try
				{
					if (dtResult.Rows[i]["status"].ToString() != "")
					{
						num7 = Convert.ToInt32(dtResult.Rows[i]["status"]);
						// Status codes 2 and 3 swap places and 6 becomes 4; every other value is
						// stored as read. An unparsable status leaves -1, which keeps the stored
						// marital status on update.
						switch (num7)
						{
						case 2:
							num7 = 3;
							break;
						case 3:
							num7 = 2;
							break;
						case 6:
							num7 = 4;
							break;
						}
					}
				}
				catch
				{
				}
				// Global parameters give the defaults; on update, the employee's own settings win
				// when set.
				bool value2 = this._logic.Parameters.ParametersDto.IgnoreHolidays;
				bool value3 = this._logic.Parameters.ParametersDto.IgnoreExtraHours;
				string text20 = AppIdentifiers.idCity.ToString();
				string text21 = AppIdentifiers.idCountry.ToString();
				CityDto cityDto = this._logic.CrudService.GetByColumn<CityDto>(dtResult.Rows[i]["city"].ToString(), "Name").FirstOrDefault();
				if (cityDto != null)
				{
					text20 = cityDto.IdCity.ToString();
				}
				if (text14 != "0" && Guid.TryParse(text14, out Guid result))
				{
					EmployeeDto employeeDto3 = this._logic.CrudService.Get<EmployeeDto>(result);
					if (employeeDto3 != null)
					{
						try
						{
							// On update, an empty field in the file keeps the stored value.
							// Gender, deficiency and device name are never read from the file, so
							// they always come from the stored record. The name is always
							// overwritten, even with an empty one.
							if (text5 == "")
							{
								text5 = employeeDto3.AddressDecrypt;
							}
							if (text6 == "")
							{
								text6 = employeeDto3.PostalCodeDecrypt;
							}
							if (num3 == 0)
							{
								num3 = employeeDto3.DependenceNumberDecrypt;
							}
							if (num4 == 0)
							{
								num4 = employeeDto3.VigilantNumber;
							}
							if (!beginDateRead && employeeDto3.JoinDateDecrypt != default(DateTime))
							{
								dateTime2 = employeeDto3.JoinDateDecrypt;
							}
							if (num5 == 0)
							{
								num5 = employeeDto3.Gender;
							}
							if (num6 == 0)
							{
								num6 = employeeDto3.Deficiency.GetValueOrDefault();
							}
							if (text8 == "-1" || text8 == "")
							{
								text8 = employeeDto3.IdentityTicketDecrypt;
							}
							// The identity document date is never read from the file. The stored
							// one is kept when set; otherwise today is written.
							if (employeeDto3.IdentityTicketDateDecrypt != default(DateTime))
							{
								dateTime3 = employeeDto3.IdentityTicketDateDecrypt;
							}
							if (text9 == "-1" || text9 == "")
							{
								text9 = employeeDto3.FiscalNumberDecrypt;
							}
							if (empty == "")
							{
								empty = employeeDto3.SocialSecurityDecrypt;
							}
							if (text10 == "")
							{
								text10 = employeeDto3.PersonalHousePhoneDecrypt;
							}
							if (text11 == "")
							{
								text11 = employeeDto3.PersonalMobilePhoneDecrypt;
							}
							if (text13 == "")
							{
								text13 = employeeDto3.CompanyMobilePhoneDecrypt;
							}
							if (text12 == "")
							{
								text12 = employeeDto3.CompanyPhoneDecrypt;
							}
							if (text15 == "")
							{
								text15 = employeeDto3.DeviceName;
							}
							if (text17 == "")
							{
								text17 = employeeDto3.NibDecrypt;
							}
							if (text4 == "")
							{
								text4 = employeeDto3.PersonalEmailDecrypt;
							}
							if (text18 == "")
							{
								text18 = employeeDto3.Nib2Decrypt;
							}
							if (text19 == "")
							{
								text19 = employeeDto3.Nib3Decrypt;
							}
							if (num7 == -1)
							{
								num7 = employeeDto3.MaritalStatus;
							}
							if (text16 == "")
							{
								text16 = employeeDto3.Nib4Decrypt;
							}
							try
							{
								if (employeeDto3.IgnoreHolidays.HasValue)
								{
									value2 = employeeDto3.IgnoreHolidays.Value;
								}
							}
							catch
							{
								value2 = this._logic.Parameters.ParametersDto.IgnoreHolidays;
							}
							try
							{
								if (employeeDto3.IgnoreExtraHours.HasValue)
								{
									value3 = employeeDto3.IgnoreExtraHours.Value;
								}
							}
							catch
							{
								value3 = this._logic.Parameters.ParametersDto.IgnoreExtraHours;
							}
							// A city name that matched no row leaves the default id, which here
							// means the stored city is kept.
							if (text20 == AppIdentifiers.idCity.ToString())
							{
								text20 = employeeDto3.City.ToString();
							}
							// The country is never read from the file, so an update always keeps
							// the stored country.
							if (text21 == AppIdentifiers.idCountry.ToString())
							{
								text21 = employeeDto3.Country.ToString();
							}
							if (obj == "")
							{
								obj = employeeDto3.EmergencyName1Decrypt;
							}
							// The fixed placeholder below is written when the stored record has no
							// public function join date, matching the insert branch.
							DateTime value4 = new DateTime(1900, 1, 1);
							if (employeeDto3.PublicFunctionJoinDateDecrypt != default(DateTime))
							{
								value4 = employeeDto3.PublicFunctionJoinDateDecrypt;
							}
							employeeDto3.Name = text3;
							employeeDto3.Gender = num5;
							employeeDto3.Deficiency = num6;
							employeeDto3.DateBirthDecrypt = dateTime;
							employeeDto3.FiscalNumberDecrypt = text9;
							employeeDto3.IdentityTicketDecrypt = text8;
							employeeDto3.IdentityTicketDateDecrypt = dateTime3;
							employeeDto3.JoinDateDecrypt = dateTime2;
							employeeDto3.AddressDecrypt = text5;
							employeeDto3.PostalCodeDecrypt = text6;
							employeeDto3.CompanyMobilePhoneDecrypt = text13;
							if (Guid.TryParse(text20, out Guid result2))
							{
								employeeDto3.City = result2;
							}
							if (Guid.TryParse(text21, out Guid result3))
							{
								employeeDto3.Country = result3;
							}
							employeeDto3.PersonalHousePhoneDecrypt = text10;
							employeeDto3.PersonalMobilePhoneDecrypt = text11;
							employeeDto3.PersonalEmailDecrypt = text4;
							employeeDto3.CompanyPhoneDecrypt = text12;
							// Company and personal email both take the single email column.
							employeeDto3.CompanyEmailDecrypt = text4;
							employeeDto3.EmergencyName1Decrypt = obj;
							employeeDto3.SocialSecurityDecrypt = empty;
							employeeDto3.DeviceName = text15;
							employeeDto3.RhEmployeeNumber = text2;
							employeeDto3.MaritalStatus = num7;
							employeeDto3.VigilantNumber = num4;
							employeeDto3.NibDecrypt = text17;
							employeeDto3.DependenceNumberDecrypt = num3;
							employeeDto3.Nib2Decrypt = text18;
							employeeDto3.Nib3Decrypt = text19;
							employeeDto3.Nib4Decrypt = text16;
							employeeDto3.IgnoreHolidays = value2;
							employeeDto3.PublicFunctionJoinDateDecrypt = value4;
							employeeDto3.IgnoreExtraHours = value3;
							this._logic.CrudService.Update<EmployeeDto>(employeeDto3);
							num++;
						}
						catch (Exception ex)
						{
							// A failed update is logged and the row is not counted.
							AppLog.Log.Error("Employees, import button click ", ex);
						}
					}
				}
				else
				{
					// New employees get fixed default ids, a placeholder password and passport
					// number, and far-past or far-future placeholder dates for the unset insurance
					// and exit values.
					EmployeeDto employeeDto4 = new EmployeeDto();
					employeeDto4.Number = Convert.ToInt32(num2);
					employeeDto4.Name = text3;
					employeeDto4.Gender = num5;
					employeeDto4.Deficiency = num6;
					employeeDto4.DateBirthDecrypt = dateTime;
					employeeDto4.FiscalNumberDecrypt = text9;
					employeeDto4.IdentityTicketDecrypt = text8;
					employeeDto4.IdentityTicketDateDecrypt = dateTime3;
					employeeDto4.IdentityTicketCity = AppIdentifiers.idCity;
					employeeDto4.PassportNumberDecrypt = "0";
					employeeDto4.PassportCountry = AppIdentifiers.idCountry;
					employeeDto4.JoinDateDecrypt = dateTime2;
					employeeDto4.Nationality = AppIdentifiers.idNationality;
					employeeDto4.AddressDecrypt = text5;
					employeeDto4.PostalCodeDecrypt = text6;
					employeeDto4.CompanyMobilePhoneDecrypt = text13;
					if (Guid.TryParse(text20, out Guid result4))
					{
						employeeDto4.City = result4;
					}
					if (Guid.TryParse(text21, out Guid result5))
					{
						employeeDto4.Country = result5;
					}
					employeeDto4.PersonalHousePhoneDecrypt = text10;
					employeeDto4.PersonalMobilePhoneDecrypt = text11;
					employeeDto4.PersonalEmailDecrypt = text4;
					employeeDto4.CompanyPhoneDecrypt = text12;
					employeeDto4.CompanyEmailDecrypt = text4;
					employeeDto4.Password = "0";
					employeeDto4.Photo = text7;
					employeeDto4.EmergencyName1Decrypt = obj;
					employeeDto4.Enable = true;
					employeeDto4.OldEmployee = false;
					employeeDto4.HasAccess = true;
					employeeDto4.IdProfile = AppIdentifiers.idProfile;
					employeeDto4.SocialSecurityDecrypt = empty;
					employeeDto4.IdAcademicDegree = AppIdentifiers.idAcademicDegree;
					employeeDto4.WorkType = "Full-Time";
					employeeDto4.DeviceName = text15;
					employeeDto4.DevicePrivilege = 1;
					employeeDto4.RhEmployeeNumber = text2;
					employeeDto4.HoursPackage = Convert.ToInt32(this._logic.Parameters.ParametersDto.UseHourPackage);
					employeeDto4.MaritalStatus = num7;
					employeeDto4.VigilantNumber = num4;
					employeeDto4.NibDecrypt = text17;
					employeeDto4.DependenceNumberDecrypt = num3;
					employeeDto4.Nib2Decrypt = text18;
					employeeDto4.Nib3Decrypt = text19;
					employeeDto4.Nib4Decrypt = text16;
					employeeDto4.WorkCity = AppIdentifiers.idCity;
					employeeDto4.IgnoreHolidays = value2;
					employeeDto4.PublicFunctionJoinDateDecrypt = new DateTime(1900, 1, 1);
					employeeDto4.IgnoreExtraHours = value3;
					employeeDto4.IdCostCenter = AppIdentifiers.idCostCenter;
					employeeDto4.InsuranceStartDateDecrypt = new DateTime(1900, 1, 1);
					employeeDto4.InsuranceEndDateDecrypt = new DateTime(1900, 1, 1);
					employeeDto4.ExitDateDecrypt = new DateTime(2100, 12, 31);
					employeeDto4.A1 = new DateTime(2100, 12, 31);
					EmployeeDto employeeDto5 = employeeDto4;
					// The row is counted only when the insert succeeds.
					if (this._logic.CrudService.Add<EmployeeDto>(employeeDto5))
					{
						num++;
					}
				}
			}
			return num;
		}

		/// <summary>
		/// Reads one row per non-empty line: payroll number in columns 0–7 and department code in
		/// 8–15, both trimmed. A non-empty line shorter than 16 characters throws and stops the
		/// read.
		/// </summary>
		public DataTable importFileEmployeesDepartment(string path)
		{
			DataTable dataTable = new DataTable();
			dataTable.Columns.Add(new DataColumn("number", typeof(string)));
			dataTable.Columns.Add(new DataColumn("code", typeof(string)));
			if (dataTable != null)
			{
				dataTable.Rows.Clear();
			}
			// ISO-8859-1 maps each byte to one character, so the fixed column offsets line up with
			// byte positions in the export.
			using (StreamReader streamReader = new StreamReader(path, Encoding.GetEncoding("iso-8859-1")))
			{
				string text;
				while ((text = streamReader.ReadLine()) != null)
				{
					if (text.Length > 0)
					{
						string text2 = text.Substring(0, 8);
						string text3 = text.Substring(8, 8);
						dataTable.Rows.Add();
						dataTable.Rows[dataTable.Rows.Count - 1]["number"] = text2.Trim();
						dataTable.Rows[dataTable.Rows.Count - 1]["code"] = text3.Trim();
					}
				}
				return dataTable;
			}
		}

		/// <summary>
		/// Sets each matched employee's department by code; rows with an unknown number or code are
		/// skipped. Counts rows whose employee and department were both found, even when the reload
		/// by id returns nothing.
		/// </summary>
		public int importDataTableEmployeesDepartment(DataTable dtResult)
		{
			int num = 0;
			for (int i = 0; i < dtResult.Rows.Count; i++)
			{
				string text = dtResult.Rows[i]["number"].ToString();
				string text2 = dtResult.Rows[i]["code"].ToString();
				EmployeeDto employeeDto = this._logic.CrudService.GetByColumn<EmployeeDto>(text, "RhEmployeeNumber").FirstOrDefault();
				if (employeeDto != null)
				{
					Guid idEmployees = employeeDto.IdEmployees;
					DepartmentDto departmentDto = this._logic.CrudService.GetByColumn<DepartmentDto>(text2, "Code").FirstOrDefault();
					if (departmentDto != null)
					{
						EmployeeDto employeeDto2 = this._logic.CrudService.Get<EmployeeDto>(idEmployees);
						if (employeeDto2 != null)
						{
							employeeDto2.IdDepartment = departmentDto.IdDepartment;
							this._logic.CrudService.Update<EmployeeDto>(employeeDto2);
						}
						num++;
					}
				}
			}
			return num;
		}

		/// <summary>
		/// Layout: number 0–7, begin date 8–15, end date 16–23, profile code 24–31. Lines need at
		/// least 32 characters.
		/// </summary>
		public DataTable importFileEmployeesScales(string path)
		{
			DataTable dataTable = new DataTable();
			dataTable.Columns.Add(new DataColumn("number", typeof(string)));
			dataTable.Columns.Add(new DataColumn("beginDate", typeof(string)));
			dataTable.Columns.Add(new DataColumn("endDate", typeof(string)));
			dataTable.Columns.Add(new DataColumn("code", typeof(string)));
			if (dataTable != null)
			{
				dataTable.Rows.Clear();
			}
			using (StreamReader streamReader = new StreamReader(path, Encoding.GetEncoding("iso-8859-1")))
			{
				string text;
				while ((text = streamReader.ReadLine()) != null)
				{
					if (text.Length > 0)
					{
						string text2 = text.Substring(0, 8);
						string text3 = text.Substring(8, 8);
						string text4 = text.Substring(16, 8);
						string text5 = text.Substring(24, 8);
						dataTable.Rows.Add();
						dataTable.Rows[dataTable.Rows.Count - 1]["number"] = text2.Trim();
						dataTable.Rows[dataTable.Rows.Count - 1]["beginDate"] = text3.Trim();
						dataTable.Rows[dataTable.Rows.Count - 1]["endDate"] = text4.Trim();
						dataTable.Rows[dataTable.Rows.Count - 1]["code"] = text5.Trim();
					}
				}
				return dataTable;
			}
		}

		/// <summary>
		/// Adds a dated profile assignment for each row whose employee and profile codes are known,
		/// counting only the additions.
		/// </summary>
		public int importDataTableEmployeesScales(DataTable dtResult)
		{
			int num = 0;
			for (int i = 0; i < dtResult.Rows.Count; i++)
			{
				string text = dtResult.Rows[i]["number"].ToString();
				string text2 = dtResult.Rows[i]["beginDate"].ToString();
				string text3 = dtResult.Rows[i]["endDate"].ToString();
				string text4 = dtResult.Rows[i]["code"].ToString();
				// Dates must be yyyyMMdd. This parsing is not guarded, so a malformed date throws
				// and ends the import.
				DateTime dataInit = new DateTime(Convert.ToInt32(text2.Substring(0, 4)), Convert.ToInt32(text2.Substring(4, 2)), Convert.ToInt32(text2.Substring(6, 2)), 0, 0, 0);
				DateTime dataEnd = new DateTime(Convert.ToInt32(text3.Substring(0, 4)), Convert.ToInt32(text3.Substring(4, 2)), Convert.ToInt32(text3.Substring(6, 2)), 0, 0, 0);
				EmployeeDto employeeDto = this._logic.CrudService.GetByColumn<EmployeeDto>(text, "RhEmployeeNumber").FirstOrDefault();
				if (employeeDto != null)
				{
					Guid idEmployees = employeeDto.IdEmployees;
					ProfileDto profileDto = this._logic.CrudService.GetByColumn<ProfileDto>(text4, "Code").FirstOrDefault();
					if (profileDto != null)
					{
						Guid idProfile = profileDto.IdProfile;
						// The row is added only when no stored assignment of this employee
						// contains its begin date and none contains its end date, both bounds
						// inclusive. Example: a stored assignment covering days 1 to 15 blocks a
						// new one from day 10 to 31, since day 10 falls inside it.
						if (this._logic.CrudService.GetByFilters<EmployeeProfileDto>(new CrudFilter[]
						{
							CrudFilter.Equal("IdEmployee", idEmployees),
							CrudFilter.LessThanOrEqual("DataInit", dataInit.Date),
							CrudFilter.GreaterThanOrEqual("DataEnd", dataInit.Date)
						}).FirstOrDefault() == null && this._logic.CrudService.GetByFilters<EmployeeProfileDto>(new CrudFilter[]
						{
							CrudFilter.Equal("IdEmployee", idEmployees),
							CrudFilter.LessThanOrEqual("DataInit", dataEnd.Date),
							CrudFilter.GreaterThanOrEqual("DataEnd", dataEnd.Date)
						}).FirstOrDefault() == null)
						{
							this._logic.CrudService.Add<EmployeeProfileDto>(new EmployeeProfileDto
							{
								IdEmployee = idEmployees,
								IdProfile = idProfile,
								DataInit = dataInit,
								DataEnd = dataEnd
							});
							num++;
						}
					}
				}
			}
			return num;
		}

		/// <summary>
		/// Layout: code 0–7, parent code 8–15, name 16–35. Lines need at least 36 characters.
		/// </summary>
		public DataTable importFileDepartments(string path)
		{
			DataTable dataTable = new DataTable();
			dataTable.Columns.Add(new DataColumn("code", typeof(string)));
			dataTable.Columns.Add(new DataColumn("father", typeof(string)));
			dataTable.Columns.Add(new DataColumn("name", typeof(string)));
			if (dataTable != null)
			{
				dataTable.Rows.Clear();
			}
			using (StreamReader streamReader = new StreamReader(path, Encoding.GetEncoding("iso-8859-1")))
			{
				string text;
				while ((text = streamReader.ReadLine()) != null)
				{
					if (text.Length > 0)
					{
						string text2 = text.Substring(0, 8);
						string text3 = text.Substring(8, 8);
						string text4 = text.Substring(16, 20);
						dataTable.Rows.Add();
						dataTable.Rows[dataTable.Rows.Count - 1]["code"] = text2.Trim();
						dataTable.Rows[dataTable.Rows.Count - 1]["father"] = text3.Trim();
						dataTable.Rows[dataTable.Rows.Count - 1]["name"] = text4.Trim();
					}
				}
				return dataTable;
			}
		}

		/// <summary>
		/// Creates missing departments and renames existing ones; an existing department's parent
		/// is never changed. Every row is counted, including rows left unchanged and rows whose
		/// insert failed.
		/// </summary>
		public int importDataTableDepartments(DataTable dtResult)
		{
			int num = 0;
			for (int i = 0; i < dtResult.Rows.Count; i++)
			{
				string code = dtResult.Rows[i]["code"].ToString();
				string father = dtResult.Rows[i]["father"].ToString();
				string text = dtResult.Rows[i]["name"].ToString();
				// An all-zero or unknown parent code attaches the department to the default root
				// id. Parents are looked up in the cached list that new departments are appended
				// to, so a parent must already exist or appear earlier in the file.
				Guid idFather = AppIdentifiers.idDepartment;
				if (father != "00000000")
				{
					DepartmentDto departmentDto = this._logic.AuxiliarTables.Departments.FirstOrDefault((DepartmentDto x) => x.Code == father);
					if (departmentDto != null)
					{
						idFather = departmentDto.IdDepartment;
					}
				}
				DepartmentDto departmentDto2 = this._logic.AuxiliarTables.Departments.FirstOrDefault((DepartmentDto x) => x.Code == code);
				if (departmentDto2 == null)
				{
					departmentDto2 = new DepartmentDto
					{
						IdFather = idFather,
						Name = text,
						Code = code
					};
					if (this._logic.CrudService.Add<DepartmentDto>(departmentDto2))
					{
						// Both cached lists get the new department, so later rows can find it as a
						// parent or as an existing code.
						this._logic.EmployeeDetails.DepartmentList.Add(departmentDto2);
						this._logic.AuxiliarTables.Departments.Add(departmentDto2);
					}
				}
				else if (departmentDto2.Name != text)
				{
					departmentDto2.Name = text;
					this._logic.CrudService.Update<DepartmentDto>(departmentDto2);
					// The matching entry in the employee-details list, if any, is given the new
					// values too.
					DepartmentDto departmentDto3 = this._logic.EmployeeDetails.DepartmentList.FirstOrDefault((DepartmentDto d) => d.IdDepartment == departmentDto2.IdDepartment);
					if (departmentDto3 != null)
					{
						departmentDto3.UpdateFrom(departmentDto2);
					}
				}
				num++;
			}
			return num;
		}

		/// <summary>
		/// Splits each non-empty line at fixed widths: code 4, name 15, begin and end dates 8 each,
		/// work hours 10, entry and exit 6 each, break code 4, break entry and exit 6 each, break
		/// duration 10. Lines need at least 83 characters, and values stay as trimmed strings.
		/// </summary>
		public DataTable importFileSchedules(string path)
		{
			DataTable dataTable = new DataTable();
			dataTable.Columns.Add(new DataColumn("code", typeof(string)));
			dataTable.Columns.Add(new DataColumn("name", typeof(string)));
			dataTable.Columns.Add(new DataColumn("beginDate", typeof(string)));
			dataTable.Columns.Add(new DataColumn("endDate", typeof(string)));
			dataTable.Columns.Add(new DataColumn("workHours", typeof(string)));
			dataTable.Columns.Add(new DataColumn("entryHour", typeof(string)));
			dataTable.Columns.Add(new DataColumn("exitHour", typeof(string)));
			dataTable.Columns.Add(new DataColumn("breakCode", typeof(string)));
			dataTable.Columns.Add(new DataColumn("breakEntry", typeof(string)));
			dataTable.Columns.Add(new DataColumn("breakExit", typeof(string)));
			dataTable.Columns.Add(new DataColumn("breakDuration", typeof(string)));
			if (dataTable != null)
			{
				dataTable.Rows.Clear();
			}
			using (StreamReader streamReader = new StreamReader(path, Encoding.GetEncoding("iso-8859-1")))
			{
				string text;
				while ((text = streamReader.ReadLine()) != null)
				{
					if (text.Length > 0)
					{
						string text2 = text.Substring(0, 4);
						string text3 = text.Substring(4, 15);
						string text4 = text.Substring(19, 8);
						string text5 = text.Substring(27, 8);
						string text6 = text.Substring(35, 10);
						string text7 = text.Substring(45, 6);
						string text8 = text.Substring(51, 6);
						string text9 = text.Substring(57, 4);
						string text10 = text.Substring(61, 6);
						string text11 = text.Substring(67, 6);
						string text12 = text.Substring(73, 10);
						dataTable.Rows.Add();
						dataTable.Rows[dataTable.Rows.Count - 1]["code"] = text2.Trim();
						dataTable.Rows[dataTable.Rows.Count - 1]["name"] = text3.Trim();
						dataTable.Rows[dataTable.Rows.Count - 1]["beginDate"] = text4.Trim();
						dataTable.Rows[dataTable.Rows.Count - 1]["endDate"] = text5.Trim();
						dataTable.Rows[dataTable.Rows.Count - 1]["workHours"] = text6.Trim();
						dataTable.Rows[dataTable.Rows.Count - 1]["entryHour"] = text7.Trim();
						dataTable.Rows[dataTable.Rows.Count - 1]["exitHour"] = text8.Trim();
						dataTable.Rows[dataTable.Rows.Count - 1]["breakCode"] = text9.Trim();
						dataTable.Rows[dataTable.Rows.Count - 1]["breakEntry"] = text10.Trim();
						dataTable.Rows[dataTable.Rows.Count - 1]["breakExit"] = text11.Trim();
						dataTable.Rows[dataTable.Rows.Count - 1]["breakDuration"] = text12.Trim();
					}
				}
				return dataTable;
			}
		}
	}
}
