/*
 * Wraps a work resume and an optional hour package resume as editable, display-ready strings and
 * flags for one employee's day. Getters format the stored DateTime values as hours through
 * DateTimeHelper, and setters parse edited text back into them. Each movement slot goes through
 * ParseMovement, which anchors the time on the record's date. The employee display fields are
 * plain properties meant to be filled by MergeEmployeeDisplayInfo.
 */
using System;
using track.application.Helpers;
using track.application.Interfaces;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;

namespace track.application.ViewModels
{
	public class EmployeeTreatmentViewModel : IHasEmployeeDisplayInfo
	{
		/// <summary>
		/// Must be assigned before any forwarding property is read or written, because those
		/// properties dereference it without a null check.
		/// </summary>
		public WorkResumeDto WorkResume { get; set; }
		/// <summary>
		/// Nullable. Every accessor that uses it checks for null, so reads fall back to defaults
		/// and writes are ignored when it is absent.
		/// </summary>
		public HourPackageResumeDto HourPackageResume { get; set; }

		public Guid IdWorkResume { get => WorkResume.IdWorkResume; set => WorkResume.IdWorkResume = value; }
		public Guid IdEmployee { get => WorkResume.IdEmployee; set => WorkResume.IdEmployee = value; }
		public Guid? IdHoursPackageResume 
		{ 
			get => HourPackageResume?.IdHoursPackageResume; 
			set 
			{ 
				// With no package the assignment is dropped, and a null value is stored as
				// Guid.Empty.
				if (HourPackageResume != null) 
					HourPackageResume.IdHoursPackageResume = value ?? Guid.Empty; 
			} 
		}
		public DateTime Date { get => WorkResume.Date; set => WorkResume.Date = value; }
		/// <summary>
		/// The five entry/exit pairs map in order onto M1 to M10. A stored date in or before 2007
		/// shows as an empty string, and the setter re-parses the text through ParseMovement.
		/// </summary>
		public string MovEntry1 { 
			get => WorkResume.M1.Year > 2007 ? DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(WorkResume.M1) : string.Empty; 
			set => WorkResume.M1 = ParseMovement(value); 
		}
		public string MovExit1 { 
			get => WorkResume.M2.Year > 2007 ? DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(WorkResume.M2) : string.Empty; 
			set => WorkResume.M2 = ParseMovement(value); 
		}
		public string MovEntry2 { 
			get => WorkResume.M3.Year > 2007 ? DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(WorkResume.M3) : string.Empty; 
			set => WorkResume.M3 = ParseMovement(value); 
		}
		public string MovExit2 { 
			get => WorkResume.M4.Year > 2007 ? DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(WorkResume.M4) : string.Empty; 
			set => WorkResume.M4 = ParseMovement(value); 
		}
		public string MovEntry3 { 
			get => WorkResume.M5.Year > 2007 ? DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(WorkResume.M5) : string.Empty; 
			set => WorkResume.M5 = ParseMovement(value); 
		}
		public string MovExit3 { 
			get => WorkResume.M6.Year > 2007 ? DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(WorkResume.M6) : string.Empty; 
			set => WorkResume.M6 = ParseMovement(value); 
		}
		public string MovEntry4 { 
			get => WorkResume.M7.Year > 2007 ? DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(WorkResume.M7) : string.Empty; 
			set => WorkResume.M7 = ParseMovement(value); 
		}
		public string MovExit4 { 
			get => WorkResume.M8.Year > 2007 ? DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(WorkResume.M8) : string.Empty; 
			set => WorkResume.M8 = ParseMovement(value); 
		}
		public string MovEntry5 { 
			get => WorkResume.M9.Year > 2007 ? DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(WorkResume.M9) : string.Empty; 
			set => WorkResume.M9 = ParseMovement(value); 
		}
		public string MovExit5 { 
			get => WorkResume.M10.Year > 2007 ? DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(WorkResume.M10) : string.Empty; 
			set => WorkResume.M10 = ParseMovement(value); 
		}
		/// <summary>
		/// This is empty only when the record is new and its minimum work time span is zero. A new
		/// record that already has a span still shows it.
		/// </summary>
		public string ExpectedHours => WorkResume.IsNew && WorkResume.MinWorkHoursTimeSpan == TimeSpan.Zero ? string.Empty : DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(WorkResume.MinWorkHours);
		public string EfectiveWorkHours => !WorkResume.IsNew ? DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(WorkResume.EfectiveWorkHours) : string.Empty;
		public string FullEfectiveWorkHours => !WorkResume.IsNew ? DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(WorkResume.FullEfectiveWorkHours) : string.Empty;
		public bool EfectiveWorkHoursManual 
		{
			get => WorkResume.EfectiveWorkHoursManual;
			set => WorkResume.EfectiveWorkHoursManual = value;
		}
		public string EfectiveWorkHoursManualValue { 
			get => !WorkResume.IsNew ? DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(WorkResume.EfectiveWorkHoursManualValue) : string.Empty;
			set 
			{ 
				// Blank text or "00:00" resets the value to AppConstants.GetMinimunDate(). Any
				// other text is added to that date as a time span, so "07:30" gives that date plus
				// 7 h 30 min.
				var s = (value ?? string.Empty).Trim();
				if (string.IsNullOrEmpty(s) || s == "00:00") WorkResume.EfectiveWorkHoursManualValue = AppConstants.GetMinimunDate();
				else WorkResume.EfectiveWorkHoursManualValue = AppConstants.GetMinimunDate().Add(Conversions.GetTimeSpanFromString(s));
			} 
		}
		public string LateTime => !WorkResume.IsNew ? DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(WorkResume.LateTime) : string.Empty;
		public string ExtraHoursOriginalValue => !WorkResume.IsNew ? DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(WorkResume.ExtraHoursOriginalValue) : string.Empty;
		public string ExtraHoursManualValue { 
			get => !WorkResume.IsNew ? DateTimeHelper.DateTimeToStringOnlyHourAbbreviated(WorkResume.ExtraHoursManualValue) : string.Empty; 
			set { 
				var s = (value ?? string.Empty).Trim(); 
				// Unlike the effective hours setter, this one also sets the ExtraHoursManual flag:
				// false for blank or "00:00" and true for any other value.
				if (string.IsNullOrEmpty(s) || s == "00:00") { WorkResume.ExtraHoursManual = false; WorkResume.ExtraHoursManualValue = AppConstants.GetMinimunDate(); }
				else { WorkResume.ExtraHoursManual = true; WorkResume.ExtraHoursManualValue = AppConstants.GetMinimunDate().Add(Conversions.GetTimeSpanFromString(s)); }
			} 
		}
		/// <summary>
		/// Total is cast to int and formatted as minutes, so a missing package shows the format of
		/// 0 minutes.
		/// </summary>
		public string PackageHoursBalanceDayOriginal => Conversions.MinutesToHourFormat((int)(HourPackageResume?.Total ?? 0));
		public string PackageHoursBalanceDayManual { 
			get => Conversions.MinutesToHourFormat((int)(HourPackageResume?.TotalManual ?? 0)); 
			set { 
				if (HourPackageResume == null) return;
				var s = (value ?? string.Empty).Trim(); 
				// Blank text, "00:00" or "-00:00" clears the manual total and also unlocks the
				// package.
				if (string.IsNullOrEmpty(s) || s == "00:00" || s == "-00:00") { HourPackageResume.Manual = false; HourPackageResume.TotalManual = 0; HourPackageResume.Locked = false; }
				else { 
					var p=s.Split(':'); 
					// Hours and minutes are read after stripping minus signs, and the sign is
					// applied once at the end. For "-01:30", p is ["-01","30"], so m = 1*60+30 =
					// 90 and then becomes -90. Text without a colon or with non-numeric parts
					// throws before any field changes.
					var m=Convert.ToInt32(p[0].Replace("-",""))*60+Convert.ToInt32(p[1].Replace("-","")); 
					if(s.Contains("-")) m=-m;
					HourPackageResume.Manual=true; HourPackageResume.TotalManual=m; HourPackageResume.Locked=true; 
				} 
			} 
		}
		public string AbsenceInfo => WorkResume.AbsenceDescription ?? string.Empty;
		/// <summary>
		/// New records read as empty even if Observations holds text, and a null assignment is
		/// stored as an empty string.
		/// </summary>
		public string Observations { get => !WorkResume.IsNew ? WorkResume.Observations : string.Empty; set => WorkResume.Observations = value ?? string.Empty; }
		public string ExtraHoursToDisplay { get => WorkResume.ExtraHoursToDisplay; set => WorkResume.ExtraHoursToDisplay = value; }
		public bool SystemAbsencesDeleted { get => WorkResume.SystemAbsencesDeleted; set => WorkResume.SystemAbsencesDeleted = value; }
		public bool Closed { get => WorkResume.Closed; set => WorkResume.Closed = value; }
		public bool ClosedToEmployees { get => WorkResume.ClosedToEmployees; set => WorkResume.ClosedToEmployees = value; }
		public bool ExtraHoursAproved { get => WorkResume.ExtraHoursAproved; set => WorkResume.ExtraHoursAproved = value; }
		public bool HourPackageApproved { get => HourPackageResume?.Approved ?? false; set { if(HourPackageResume != null) HourPackageResume.Approved=value; } }
		public bool JustificationByEmployee { get => HourPackageResume?.JustificationByEmployee ?? false; set { if(HourPackageResume != null) HourPackageResume.JustificationByEmployee=value; } }
		/// <summary>
		/// Setting this to false always writes the package-hours identifier, so any other prior
		/// type is replaced, not restored.
		/// </summary>
		public bool HoursPackageEliminated { get => HourPackageResume != null && HourPackageResume.IdTypeHourPackageReal == AppIdentifiers.idTypeHoursPackageRealIgnore; set { if(HourPackageResume != null) HourPackageResume.IdTypeHourPackageReal = value ? AppIdentifiers.idTypeHoursPackageRealIgnore : AppIdentifiers.idTypeHoursPackageRealPackageHours; } }
		/// <summary>
		/// These display fields are not tied to WorkResume. They keep the values set here or by
		/// MergeEmployeeDisplayInfo.
		/// </summary>
		public int Number { get; set; }
		public string CharacterizedExtraHours { get; set; } = string.Empty;
		public string Name { get; set; } = string.Empty;
		public string PhotoUrl { get; set; } = string.Empty;
		public string DepartmentName { get; set; } = string.Empty;

		private DateTime ParseMovement(string value) 
		{
			value = (value ?? string.Empty).Trim();
			// Blank or unparseable text yields the minimum date. TimeSpan.TryParse reads a bare
			// number as days, so "9" becomes nine days, not nine hours.
			if (value.Length == 0 || !TimeSpan.TryParse(value, out var tp)) return AppConstants.GetMinimunDate();
			// New records use the calendar day of Date and AppConstants.GetEndDay as the window.
			// Saved records use their stored StartOfDay and EndOfDay.
			// DomainLogicHelper.CorrectDate receives the time placed on Date's day together with
			// that window.
			var base_ = WorkResume.IsNew ? WorkResume.Date.Date : WorkResume.StartOfDay;
			var end = WorkResume.IsNew ? AppConstants.GetEndDay(WorkResume.Date) : WorkResume.EndOfDay;
			return DomainLogicHelper.CorrectDate(WorkResume.Date.Date.Add(tp), base_, end);
		}
	}
}
