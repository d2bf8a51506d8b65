/*
 * Numbers the grid kinds of employee file management explicitly from 1 to 25, so reordering
 * members keeps their values and the default value 0 matches no member.
 */
namespace track.application.Enums;

public enum EmployeeFileManagementGridType
{
    WorkCity = 1,
    Superior = 2,
    VacationResume = 3,
    EmployeeNotAllowVacation = 4,
    Profile = 5,
    ScaleService = 6,
    AiEmployeeParameter = 7,
    AllowedSchedule = 8,
    RfidCard = 9,
    Plate = 10,
    HourPackageManualAdjustment = 11,
    Contingent = 12,
    AutomaticInOut = 13,
    WorkRegime = 14,
    Zone = 15,
    Task = 16,
    Training = 17,
    Contract = 18,
    Skill = 19,
    Document = 20,
    DocumentType = 21,
    OperationalSkill = 22,
    Career = 23,
    Salary = 24,
    AptitudeExam = 25,
}
