using System;

namespace track.application.Demo;

/// <summary>
/// Identities for the synthetic portal-demonstration dataset.
///
/// All demo records share one uuid prefix per entity type — "d100" + 4-hex type tag — followed by
/// a sequence number, e.g. d1000001-0000-4000-8000-000000000001. The prefix makes demo rows
/// recognisable and lets each entity type keep its own deterministic ordering.
/// </summary>
public static class PortalDemoIds
{
    public const string WindowDateParameterName = "PortalDemoWindowDate";

    /// <summary>
    /// Each value is written as a 4-digit hex tag into every id of its type, so changing one
    /// changes all of that type's ids. Employee (2) gives the prefix "d1000002-".
    /// </summary>
    public const int Department = 1;
    public const int Employee = 2;
    public const int City = 3;
    public const int Benefit = 4;
    public const int CostCenter = 5;
    public const int Skill = 6;
    public const int Contract = 7;
    public const int DocumentType = 8;
    public const int LeaveType = 9;
    public const int MaterialOption = 10;
    public const int Nationality = 11;
    public const int BreakType = 12;
    public const int ExtraHourType = 13;
    public const int Reason = 14;
    public const int Holiday = 15;
    public const int Zone = 16;
    public const int AccessZone = 17;
    public const int Device = 18;
    public const int Schedule = 19;
    public const int Profile = 20;
    public const int MonthSchedule = 21;
    public const int EmployeeProfile = 22;
    public const int User = 23;
    public const int Alarm = 24;
    public const int Alert = 25;
    public const int EmailTemplate = 26;
    public const int Movement = 27;
    public const int Absence = 28;
    public const int Vacation = 29;
    public const int ExpenseType = 30;
    public const int Expense = 31;
    public const int Warning = 32;
    public const int News = 33;
    public const int HourPackage = 34;
    public const int Truck = 35;
    public const int Audit = 36;
    public const int Temperature = 37;
    public const int Sms = 38;
    public const int Task = 39;
    public const int Visitor = 40;
    public const int Group = 41;
    public const int Canteen = 42;
    public const int Training = 43;
    public const int Survey = 44;
    public const int Vacancy = 45;
    public const int Candidate = 46;
    public const int Park = 47;
    public const int Space = 48;
    public const int ScheduleChange = 49;
    public const int AccessMovement = 50;
    public const int EmployeeLink = 51;
    public const int CloudService = 52;
    public const int CountPeople = 53;
    public const int ProofOfLife = 54;
    public const int DataChanged = 55;
    public const int AiSchedule = 56;
    public const int SmsResponse = 57;
    public const int MaterialRequest = 58;
    public const int WindowMarker = 59;

    public const int EmployeeCount = 30;

    /// <summary>
    /// The index fills the second group as at least four hex digits, so only 0 to 65535 give a
    /// valid id; larger or negative values make the Guid constructor throw. The last group is
    /// always the same, so Id(Employee, 1) = d1000002-0001-4000-8000-000000000001.
    /// </summary>
    public static Guid Id(int slot, int index) =>
        new Guid($"d100{slot:x4}-{index:x4}-4000-8000-000000000001");

    /// <summary>Common uuid prefix ("d100" + 4-hex tag) for every demo row of a type.</summary>
    public static string Prefix(int slot) => $"d100{slot:x4}-";
}
