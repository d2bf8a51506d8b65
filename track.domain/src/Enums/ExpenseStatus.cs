namespace track.domain.Enums
{
    /// <summary>
    /// Expenses.status: the approval flow sets 1 when approved and 2 when refused.
    /// </summary>
    public enum ExpenseStatus
    {
        Pending = 0,
        Approved = 1,
        Paid = 3
    }
}
