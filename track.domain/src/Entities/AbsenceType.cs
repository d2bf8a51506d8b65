namespace track.domain.Entities
{
    /// <summary>
    /// Which absences an export asks for by their reason: those whose reason is not a justified absence,
    /// both kinds, or only those whose reason is a justified absence (ReasonDto.JustifiedAbsences).
    /// </summary>
    public enum AbsenceType
    {
        Absence = 0,
        AbsenceOrJustification = 1,
        Justification = 2
    }
}
