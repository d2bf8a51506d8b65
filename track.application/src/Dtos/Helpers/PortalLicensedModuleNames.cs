/*
 * Each constant is a compile-time string, so a mistyped module name used through a constant fails
 * the build instead of silently matching nothing. Each value is "Module" followed by the member
 * name. Because C# inlines const values into the code that uses them, changing a value here takes
 * effect elsewhere only after that code is recompiled.
 */
namespace track.application.Dtos.Helpers;

/// <summary>
/// Nomes das propriedades do snapshot de módulos licenciados no portal (espelho em C#; sem dependência de reflexão nos motores).
/// </summary>
public static class PortalLicensedModuleNames
{
    /// <summary>
    /// Values keep the snapshot's own casing, so Sms maps to ModuleSMS, and DashboardBi and
    /// DashboardAi end in BI and AI.
    /// </summary>
    public const string Sms = "ModuleSMS";
    public const string Visitors = "ModuleVisitors";
    public const string Sport = "ModuleSport";
    public const string Temperature = "ModuleTemperature";
    public const string Service = "ModuleService";
    public const string TaskManagement = "ModuleTaskManagement";
    public const string PackageHours = "ModulePackageHours";
    public const string AutomaticScales = "ModuleAutomaticScales";
    public const string Telework = "ModuleTelework";
    public const string DashboardBi = "ModuleDashboardBI";
    public const string Ticket = "ModuleTicket";
    public const string ParkingLot = "ModuleParkingLot";
    public const string SpaceManagement = "ModuleSpaceManagement";
    public const string Canteen = "ModuleCanteen";
    public const string CountPeople = "ModuleCountPeople";
    public const string ApiIntegration = "ModuleApiIntegration";
    public const string PerformanceSurvey = "ModulePerformanceSurvey";
    public const string TruckStation = "ModuleTruckStation";
    public const string Recruitment = "ModuleRecruitment";
    public const string Onboarding = "ModuleOnboarding";
    public const string Training = "ModuleTraining";
    public const string ReportCustomize = "ModuleReportCustomize";
    public const string ReportCustomizeAdvanced = "ModuleReportCustomizeAdvanced";
    public const string DashboardAi = "ModuleDashboardAI";
    public const string Mobile = "ModuleMobile";
}
