/*
 * Reads fixed-width ISO-8859-1 text files into DataTables of trimmed strings, then writes rows
 * from such tables into employees, employee-department links, employee profile periods and
 * departments. Each importFile* method only parses a file. The importDataTable* method of the same
 * kind takes that table, matches rows to stored records by RH number or code, and returns how many
 * rows it applied. Employee-department assignment looks departments up by Code, so departments
 * must be imported before employees are assigned to them. The employee import first builds a
 * lookup of employees visible to the current user, then updates or creates one employee per row.
 */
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
		/// Expects a table with the number, name, email, address, address2, postalCode,
		/// contactName, phone, num1..num3, endDate, beginDate, dateBirth, identity, nif,
		/// socialSecurity, iban..iban4, dependence, numberDependences, status and city columns. A
		/// missing column makes the DataTable indexer throw out of the method. The method returns
		/// the number of employees updated or added; rows that are skipped or that fail are not
		/// counted.
		/// </summary>
		public int importDataTableEmployees(DataTable dtResult, bool warning)
		{
			// Maps RH number to employee id string. The map holds only employees returned for the
			// current user, so a row whose number belongs to someone else is created as a new
			// employee.
			Hashtable idEmployeesByRhNumber = new Hashtable();
			List<track.application.Dtos.Aggregates.EmployeeAggregateDto> employeeListByUser = this._logic.UserService.GetEmployeeListDtoByUser(this._logic.EmployeeDetails.User.IdUsers, true, false, Guid.Empty);
			if (employeeListByUser != null)
			{
				foreach (track.application.Dtos.Aggregates.EmployeeAggregateDto employeeDto in employeeListByUser)
				{
					string idEmployee = employeeDto.Employee.IdEmployees.ToString();
					string rhEmployeeNumber = employeeDto.Employee.RhEmployeeNumber;
					// Blank RH numbers are left out, and for duplicates the first employee listed
					// wins.
					if (!string.IsNullOrEmpty(rhEmployeeNumber) && !idEmployeesByRhNumber.ContainsKey(rhEmployeeNumber))
					{
						idEmployeesByRhNumber.Add(rhEmployeeNumber, idEmployee);
					}
				}
			}
			int importedCount = 0;
			for (int i = 0; i < dtResult.Rows.Count; i++)
			{
				// A non-numeric number throws here, outside any catch, and stops the whole import.
				int number = Convert.ToInt32(dtResult.Rows[i]["number"]);
				// The lookup key is the raw string, so leading zeros matter: "00001234" only
				// matches a stored "00001234", while Number gets 1234.
				string rhNumber = dtResult.Rows[i]["number"].ToString();
				// Apostrophes are stripped from every free-text field before it is stored.
				string name = dtResult.Rows[i]["name"].ToString().Replace("'", "");
				string email = dtResult.Rows[i]["email"].ToString().Replace("'", "");
				// The two address parts are joined with no separator, so "Main St" and "12" become
				// "Main St12".
				string address = dtResult.Rows[i]["address"].ToString().Replace("'", "") + dtResult.Rows[i]["address2"].ToString().Replace("'", "");
				string postalCode = dtResult.Rows[i]["postalCode"].ToString().Replace("'", "");
				int dependenceNumber = 0;
				int numberDependences = 0;
				DateTime now = DateTime.Now;
				// These values are defaults for a new employee. On an update, fields still at
				// their default are later replaced by the stored values.
				DateTime dateBirth = now.Date.AddYears(-30);
				now = DateTime.Now;
				DateTime joinDate = now.Date;
				string photo = "Imagem_default.svg";
				int gender = 0;
				int deficiency = 0;
				// "-1" marks identity and fiscal number as not given. Both are overwritten from
				// the row further down, so only a literal "-1" or a blank from the file triggers
				// the stored fallback.
				string identity = "-1";
				now = DateTime.Now;
				DateTime identityDate = now.Date;
				string fiscalNumber = "-1";
				string socialSecurity = "";
				string emergencyName = dtResult.Rows[i]["contactName"].ToString().Replace("'", "");
				string housePhone = dtResult.Rows[i]["phone"].ToString().Replace("'", "");
				string mobilePhone = dtResult.Rows[i]["num1"].ToString().Replace("'", "");
				string companyPhone = dtResult.Rows[i]["num2"].ToString().Replace("'", "");
				string companyMobilePhone = dtResult.Rows[i]["num3"].ToString().Replace("'", "");
				// Phone fields are packed leftwards, so blanks are filled from later columns in
				// order. Example: phone "", num1 "", number "A", dependenceNumber "B" ends as phone "A", num1
				// "B", number "", dependenceNumber "".
				if (housePhone == "" && mobilePhone != "")
				{
					housePhone = mobilePhone;
					mobilePhone = "";
				}
				if (housePhone == "" && companyPhone != "")
				{
					housePhone = companyPhone;
					companyPhone = "";
				}
				if (housePhone == "" && companyMobilePhone != "")
				{
					housePhone = companyMobilePhone;
					companyMobilePhone = "";
				}
				if (mobilePhone == "" && companyPhone != "")
				{
					mobilePhone = companyPhone;
					companyPhone = "";
				}
				if (mobilePhone == "" && companyMobilePhone != "")
				{
					mobilePhone = companyMobilePhone;
					companyMobilePhone = "";
				}
				// "0" means no stored employee matched this RH number.
				string existingIdEmployee = "0";
				string deviceName = string.Empty;
				string iban4 = "";
				string iban = "";
				string iban2 = "";
				string iban3 = "";
				// -1 means no marital status was read, so an update keeps the stored one.
				int maritalStatus = -1;
				if (idEmployeesByRhNumber.ContainsKey(rhNumber))
				{
					existingIdEmployee = idEmployeesByRhNumber[rhNumber].ToString();
				}
				try
				{
					// The end-date check is skipped for number "00000000". A blank or unparsable
					// endDate throws into the empty catch, and the row is imported as active.
					if (rhNumber != "00000000")
					{
						DateTime date = DateTime.ParseExact(dtResult.Rows[i]["endDate"].ToString(), "yyyyMMdd", CultureInfo.InvariantCulture).Date;
						now = DateTime.Now;
						// An end date before today means the employee has left. A matched employee
						// is disabled, flagged old and deleted, and loses access. The row is then
						// skipped either way, so no new employee is created for someone who has
						// left.
						if (date < now.Date)
						{
							if (existingIdEmployee != "0")
							{
								EmployeeDto leftEmployee = this._logic.CrudService.Get<EmployeeDto>(Guid.Parse(existingIdEmployee));
								if (leftEmployee != null)
								{
									leftEmployee.Enable = false;
									leftEmployee.OldEmployee = true;
									leftEmployee.Deleted = true;
									leftEmployee.HasAccess = false;
									leftEmployee.UpdatedAt = DateTime.Now;
									this._logic.CrudService.Update<EmployeeDto>(leftEmployee);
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
					// "00000000" sets the join date to yesterday. A parse failure leaves it at
					// today with beginDateRead false, so an update keeps the stored join date
					// instead.
					if (dtResult.Rows[i]["beginDate"].ToString() == "00000000")
					{
						now = DateTime.Now;
						now = now.AddDays(-1.0);
						joinDate = now.Date;
					}
					else
					{
						joinDate = DateTime.ParseExact(dtResult.Rows[i]["beginDate"].ToString(), "yyyyMMdd", CultureInfo.InvariantCulture);
					}
					beginDateRead = true;
				}
				catch
				{
				}
				bool dateBirthRead = false;
				try
				{
					// A missing or unparsable birth date falls back to thirty years before today
					// for a new employee; an update keeps the stored one.
					dateBirth = DateTime.ParseExact(dtResult.Rows[i]["dateBirth"].ToString(), "yyyyMMdd", CultureInfo.InvariantCulture);
					dateBirthRead = true;
				}
				catch
				{
				}
				// These columns are copied as-is. Blank values stay blank here and fall back to
				// stored values only on the update path.
				identity = dtResult.Rows[i]["identity"].ToString();
				fiscalNumber = dtResult.Rows[i]["nif"].ToString();
				socialSecurity = dtResult.Rows[i]["socialSecurity"].ToString();
				iban = dtResult.Rows[i]["iban"].ToString();
				iban2 = dtResult.Rows[i]["iban2"].ToString();
				iban3 = dtResult.Rows[i]["iban3"].ToString();
				iban4 = dtResult.Rows[i]["iban4"].ToString();
				try
				{
					// A blank or non-numeric value leaves 0, which on update means "keep the
					// stored value". A real 0 in the file cannot clear a stored dependence number.
					if (dtResult.Rows[i]["dependence"].ToString() != "")
					{
						dependenceNumber = Convert.ToInt32(dtResult.Rows[i]["dependence"]);
					}
				}
				catch
				{
				}
				try
				{
					if (dtResult.Rows[i]["numberDependences"].ToString() != "")
					{
						numberDependences = Convert.ToInt32(dtResult.Rows[i]["numberDependences"]);
					}
				}
				catch
				{
				}
				try
				{
					if (dtResult.Rows[i]["status"].ToString() != "")
					{
						maritalStatus = Convert.ToInt32(dtResult.Rows[i]["status"]);
						// File status codes are remapped before storing: 2 becomes 3, 3 becomes 2,
						// and 6 becomes 4. Other numbers pass through unchanged, and a non-numeric
						// status leaves -1.
						switch (maritalStatus)
						{
						case 2:
							maritalStatus = 3;
							break;
						case 3:
							maritalStatus = 2;
							break;
						case 6:
							maritalStatus = 4;
							break;
						}
					}
				}
				catch
				{
				}
				// New employees take the global flags. Updated employees take their own stored
				// flags when these are set.
				bool ignoreHolidays = this._logic.Parameters.ParametersDto.IgnoreHolidays;
				bool ignoreExtraHours = this._logic.Parameters.ParametersDto.IgnoreExtraHours;
				// The city is matched by exact Name and the first match is taken. With no match,
				// idCity keeps the default identifier.
				string idCity = AppIdentifiers.idCity.ToString();
				string idCountry = AppIdentifiers.idCountry.ToString();
				CityDto cityDto = this._logic.CrudService.GetByColumn<CityDto>(dtResult.Rows[i]["city"].ToString(), "Name").FirstOrDefault();
				if (cityDto != null)
				{
					idCity = cityDto.IdCity.ToString();
				}
				// An update runs only if the mapped id parses and the record still exists. If Get
				// returns null, the row is neither updated nor created, and it is not counted.
				if (existingIdEmployee != "0" && Guid.TryParse(existingIdEmployee, out Guid existingId))
				{
					EmployeeDto employee = this._logic.CrudService.Get<EmployeeDto>(existingId);
					if (employee != null)
					{
						// Any exception while merging or updating is logged and the row is not
						// counted. The loop moves on to the next row.
						try
						{
							// Each blank or default value from the file is replaced by the stored
							// one, so the file can add or change these fields but never clear
							// them.
							if (address == "")
							{
								address = employee.AddressDecrypt;
							}
							if (postalCode == "")
							{
								postalCode = employee.PostalCodeDecrypt;
							}
							if (dependenceNumber == 0)
							{
								dependenceNumber = employee.DependenceNumberDecrypt;
							}
							if (numberDependences == 0)
							{
								numberDependences = employee.VigilantNumber;
							}
							if (!beginDateRead && employee.JoinDateDecrypt != default(DateTime))
							{
								joinDate = employee.JoinDateDecrypt;
							}
							if (!dateBirthRead && employee.DateBirthDecrypt != default(DateTime))
							{
								dateBirth = employee.DateBirthDecrypt;
							}
							// Gender, deficiency and deviceName are never read from the file, so
							// on update they always take the stored values.
							if (gender == 0)
							{
								gender = employee.Gender;
							}
							if (deficiency == 0)
							{
								deficiency = employee.Deficiency.GetValueOrDefault();
							}
							if (identity == "-1" || identity == "")
							{
								identity = employee.IdentityTicketDecrypt;
							}
							// The identity date is never in the file. It is the stored one when
							// set, otherwise today.
							if (employee.IdentityTicketDateDecrypt != default(DateTime))
							{
								identityDate = employee.IdentityTicketDateDecrypt;
							}
							if (fiscalNumber == "-1" || fiscalNumber == "")
							{
								fiscalNumber = employee.FiscalNumberDecrypt;
							}
							if (socialSecurity == "")
							{
								socialSecurity = employee.SocialSecurityDecrypt;
							}
							if (housePhone == "")
							{
								housePhone = employee.PersonalHousePhoneDecrypt;
							}
							if (mobilePhone == "")
							{
								mobilePhone = employee.PersonalMobilePhoneDecrypt;
							}
							if (companyMobilePhone == "")
							{
								companyMobilePhone = employee.CompanyMobilePhoneDecrypt;
							}
							if (companyPhone == "")
							{
								companyPhone = employee.CompanyPhoneDecrypt;
							}
							if (deviceName == "")
							{
								deviceName = employee.DeviceName;
							}
							if (iban == "")
							{
								iban = employee.NibDecrypt;
							}
							if (email == "")
							{
								email = employee.PersonalEmailDecrypt;
							}
							if (iban2 == "")
							{
								iban2 = employee.Nib2Decrypt;
							}
							if (iban3 == "")
							{
								iban3 = employee.Nib3Decrypt;
							}
							if (maritalStatus == -1)
							{
								maritalStatus = employee.MaritalStatus;
							}
							if (iban4 == "")
							{
								iban4 = employee.Nib4Decrypt;
							}
							try
							{
								if (employee.IgnoreHolidays.HasValue)
								{
									ignoreHolidays = employee.IgnoreHolidays.Value;
								}
							}
							catch
							{
								ignoreHolidays = this._logic.Parameters.ParametersDto.IgnoreHolidays;
							}
							try
							{
								if (employee.IgnoreExtraHours.HasValue)
								{
									ignoreExtraHours = employee.IgnoreExtraHours.Value;
								}
							}
							catch
							{
								ignoreExtraHours = this._logic.Parameters.ParametersDto.IgnoreExtraHours;
							}
							// idCity still equal to the default means the file city matched
							// nothing, so the stored city is kept. The same applies to country,
							// which is never read from the file.
							if (idCity == AppIdentifiers.idCity.ToString())
							{
								idCity = employee.City.ToString();
							}
							if (idCountry == AppIdentifiers.idCountry.ToString())
							{
								idCountry = employee.Country.ToString();
							}
							if (emergencyName == "")
							{
								emergencyName = employee.EmergencyName1Decrypt;
							}
							// A stored public function join date is kept, and 1900-01-01 stands in
							// when none is stored.
							DateTime publicFunctionJoinDate = new DateTime(1900, 1, 1);
							if (employee.PublicFunctionJoinDateDecrypt != default(DateTime))
							{
								publicFunctionJoinDate = employee.PublicFunctionJoinDateDecrypt;
							}
							// Name is always overwritten from the file, even when the file value
							// is blank.
							employee.Name = name;
							employee.Gender = gender;
							employee.Deficiency = deficiency;
							employee.DateBirthDecrypt = dateBirth;
							employee.FiscalNumberDecrypt = fiscalNumber;
							employee.IdentityTicketDecrypt = identity;
							employee.IdentityTicketDateDecrypt = identityDate;
							employee.JoinDateDecrypt = joinDate;
							employee.AddressDecrypt = address;
							employee.PostalCodeDecrypt = postalCode;
							employee.CompanyMobilePhoneDecrypt = companyMobilePhone;
							if (Guid.TryParse(idCity, out Guid city))
							{
								employee.City = city;
							}
							if (Guid.TryParse(idCountry, out Guid country))
							{
								employee.Country = country;
							}
							employee.PersonalHousePhoneDecrypt = housePhone;
							employee.PersonalMobilePhoneDecrypt = mobilePhone;
							employee.PersonalEmailDecrypt = email;
							employee.CompanyPhoneDecrypt = companyPhone;
							// The company email is set to the same address as the personal email.
							employee.CompanyEmailDecrypt = email;
							employee.EmergencyName1Decrypt = emergencyName;
							employee.SocialSecurityDecrypt = socialSecurity;
							employee.DeviceName = deviceName;
							employee.RhEmployeeNumber = rhNumber;
							employee.MaritalStatus = maritalStatus;
							employee.VigilantNumber = numberDependences;
							employee.NibDecrypt = iban;
							employee.DependenceNumberDecrypt = dependenceNumber;
							employee.Nib2Decrypt = iban2;
							employee.Nib3Decrypt = iban3;
							employee.Nib4Decrypt = iban4;
							employee.IgnoreHolidays = ignoreHolidays;
							employee.PublicFunctionJoinDateDecrypt = publicFunctionJoinDate;
							employee.IgnoreExtraHours = ignoreExtraHours;
							// The row is counted whenever Update returns without throwing; its
							// return value is not checked.
							this._logic.CrudService.Update<EmployeeDto>(employee);
							importedCount++;
						}
						catch (Exception ex)
						{
							AppLog.Log.Error("Employees, import button click ", ex);
						}
					}
				}
				else
				{
					// New employees get fixed defaults: the default city, country, nationality,
					// profile, degree and cost center, placeholder password and passport values, a
					// default photo, and full access.
					EmployeeDto newEmployee = new EmployeeDto();
					newEmployee.Number = number;
					newEmployee.Name = name;
					newEmployee.Gender = gender;
					newEmployee.Deficiency = deficiency;
					newEmployee.DateBirthDecrypt = dateBirth;
					newEmployee.FiscalNumberDecrypt = fiscalNumber;
					newEmployee.IdentityTicketDecrypt = identity;
					newEmployee.IdentityTicketDateDecrypt = identityDate;
					newEmployee.IdentityTicketCity = AppIdentifiers.idCity;
					newEmployee.PassportNumberDecrypt = "0";
					newEmployee.PassportCountry = AppIdentifiers.idCountry;
					newEmployee.JoinDateDecrypt = joinDate;
					newEmployee.Nationality = AppIdentifiers.idNationality;
					newEmployee.AddressDecrypt = address;
					newEmployee.PostalCodeDecrypt = postalCode;
					newEmployee.CompanyMobilePhoneDecrypt = companyMobilePhone;
					if (Guid.TryParse(idCity, out Guid city))
					{
						newEmployee.City = city;
					}
					if (Guid.TryParse(idCountry, out Guid country))
					{
						newEmployee.Country = country;
					}
					newEmployee.PersonalHousePhoneDecrypt = housePhone;
					newEmployee.PersonalMobilePhoneDecrypt = mobilePhone;
					newEmployee.PersonalEmailDecrypt = email;
					newEmployee.CompanyPhoneDecrypt = companyPhone;
					newEmployee.CompanyEmailDecrypt = email;
					newEmployee.Password = "0";
					newEmployee.Photo = photo;
					newEmployee.EmergencyName1Decrypt = emergencyName;
					newEmployee.Enable = true;
					newEmployee.OldEmployee = false;
					newEmployee.HasAccess = true;
					newEmployee.IdProfile = AppIdentifiers.idProfile;
					newEmployee.SocialSecurityDecrypt = socialSecurity;
					newEmployee.IdAcademicDegree = AppIdentifiers.idAcademicDegree;
					newEmployee.WorkType = "Full-Time";
					newEmployee.DeviceName = deviceName;
					newEmployee.DevicePrivilege = 1;
					newEmployee.RhEmployeeNumber = rhNumber;
					// The hour-package flag becomes 1 or 0.
					newEmployee.HoursPackage = Convert.ToInt32(this._logic.Parameters.ParametersDto.UseHourPackage);
					newEmployee.MaritalStatus = maritalStatus;
					newEmployee.VigilantNumber = numberDependences;
					newEmployee.NibDecrypt = iban;
					newEmployee.DependenceNumberDecrypt = dependenceNumber;
					newEmployee.Nib2Decrypt = iban2;
					newEmployee.Nib3Decrypt = iban3;
					newEmployee.Nib4Decrypt = iban4;
					newEmployee.WorkCity = AppIdentifiers.idCity;
					newEmployee.IgnoreHolidays = ignoreHolidays;
					newEmployee.PublicFunctionJoinDateDecrypt = new DateTime(1900, 1, 1);
					newEmployee.IgnoreExtraHours = ignoreExtraHours;
					newEmployee.IdCostCenter = AppIdentifiers.idCostCenter;
					// Insurance dates start at 1900-01-01 and the exit date at 2100-12-31, which
					// leaves the employment open-ended.
					newEmployee.InsuranceStartDateDecrypt = new DateTime(1900, 1, 1);
					newEmployee.InsuranceEndDateDecrypt = new DateTime(1900, 1, 1);
					newEmployee.ExitDateDecrypt = new DateTime(2100, 12, 31);
					newEmployee.A1 = new DateTime(2100, 12, 31);
					// The row is counted only when Add reports success.
					if (this._logic.CrudService.Add<EmployeeDto>(newEmployee))
					{
						importedCount++;
					}
				}
			}
			return importedCount;
		}

		/// <summary>
		/// Each non-empty line holds an 8-character RH number followed by an 8-character department
		/// code. A non-empty line shorter than 16 characters makes Substring throw out of the
		/// method.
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
			using (StreamReader streamReader = new StreamReader(path, Encoding.GetEncoding("iso-8859-1")))
			{
				string text;
				while ((text = streamReader.ReadLine()) != null)
				{
					if (text.Length > 0)
					{
						// Example: "00001234DEPT0001" gives number "00001234" and code "DEPT0001".
						// Padding spaces are trimmed.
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
		/// Assigns each matched employee to the department whose Code equals the row's code. Rows
		/// with an unknown RH number or code are skipped.
		/// </summary>
		public int importDataTableEmployeesDepartment(DataTable dtResult)
		{
			int num = 0;
			for (int i = 0; i < dtResult.Rows.Count; i++)
			{
				string text = dtResult.Rows[i]["number"].ToString();
				string text2 = dtResult.Rows[i]["code"].ToString();
				// The RH number is compared as an exact string, so leading zeros must match the
				// stored value.
				EmployeeDto employeeDto = this._logic.CrudService.GetByColumn<EmployeeDto>(text, "RhEmployeeNumber").FirstOrDefault();
				if (employeeDto != null)
				{
					Guid idEmployees = employeeDto.IdEmployees;
					DepartmentDto departmentDto = this._logic.CrudService.GetByColumn<DepartmentDto>(text2, "Code").FirstOrDefault();
					if (departmentDto != null)
					{
						// The employee is fetched again by id before it is updated.
						EmployeeDto employeeDto2 = this._logic.CrudService.Get<EmployeeDto>(idEmployees);
						if (employeeDto2 != null)
						{
							employeeDto2.IdDepartment = departmentDto.IdDepartment;
							this._logic.CrudService.Update<EmployeeDto>(employeeDto2);
						}
						// The count rises whenever the department was found, even if the re-fetch
						// returned null and nothing was updated.
						num++;
					}
				}
			}
			return num;
		}

		/// <summary>
		/// Each non-empty line holds four 8-character fields: RH number, begin date, end date and
		/// profile code. A line needs at least 32 characters or Substring throws.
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
		/// Adds an employee profile period for each row unless it would overlap an existing one.
		/// Unknown employees or profile codes are skipped, and the count reflects only added
		/// periods.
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
				// Dates are split by position as yyyyMMdd: four digits for the year, two for the
				// month and two for the day. A value shorter than 8 characters or an invalid date
				// throws here, outside any catch, and stops the import.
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
						// The period is added only if no stored period for this employee contains
						// the new begin date and none contains the new end date. Example: a stored
						// period from January to December blocks a new one from December to June,
						// because its begin date falls inside. Only the two endpoints are tested.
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
		/// Each non-empty line holds an 8-character department code, an 8-character parent code and
		/// a 20-character name. A line needs at least 36 characters.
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
		/// Creates or renames departments by code. Parents are resolved from the cached
		/// AuxiliarTables.Departments list, so a parent must already be stored or appear earlier in
		/// the same file. The count includes every row, changed or not.
		/// </summary>
		public int importDataTableDepartments(DataTable dtResult)
		{
			int num = 0;
			for (int i = 0; i < dtResult.Rows.Count; i++)
			{
				string code = dtResult.Rows[i]["code"].ToString();
				string father = dtResult.Rows[i]["father"].ToString();
				string text = dtResult.Rows[i]["name"].ToString();
				// A parent code of "00000000", or one not found in the cache, attaches the
				// department under the default root department.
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
						// Adding to both cached lists lets later rows in the same file use this
						// code as a parent. It also makes a repeated code count as existing.
						this._logic.EmployeeDetails.DepartmentList.Add(departmentDto2);
						this._logic.AuxiliarTables.Departments.Add(departmentDto2);
					}
				}
				else if (departmentDto2.Name != text)
				{
					// Only the name is updated for an existing code. A changed parent code in the
					// file is ignored.
					departmentDto2.Name = text;
					this._logic.CrudService.Update<DepartmentDto>(departmentDto2);
					// The copy in EmployeeDetails.DepartmentList is refreshed from the updated
					// department so both lists show the new name.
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
		/// Each non-empty line has eleven fixed-width fields with widths 4, 15, 8, 8, 10, 6, 6, 4,
		/// 6, 6 and 10, so it needs at least 83 characters. The values are kept as trimmed strings
		/// and no dates or times are parsed.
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
