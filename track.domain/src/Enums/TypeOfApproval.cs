namespace track.domain.Enums
{
    public enum TypeOfApproval
    {
        NotApprove,
        ApproveBySuperior
    }
}
