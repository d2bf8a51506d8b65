/*
 * Carries one requested change to an employee record, with the changed value and its previous
 * value as text, plus the full set of personal fields. Text fields start empty, ids start at
 * Guid.Empty and numbers at zero.
 */
namespace track.application.Models;

/// <summary>
/// Dados para pedido de alteração de ficha de funcionário (SAP), com campos completos.
/// </summary>
public sealed class EmployeeSapDataChangeModel
{
    public Guid IdEmployeesDataChanged { get; set; }
    public Guid IdEmployees { get; set; }
    public string ChangeName { get; set; } = string.Empty;
    public string Value { get; set; } = string.Empty;
    public string OldValue { get; set; } = string.Empty;
    public string EmployeeName { get; set; } = string.Empty;
    public string Address { get; set; } = string.Empty;
    public string PostalCode { get; set; } = string.Empty;
    /// <summary>
    /// The identity document date is kept as text, so its format is whatever the producer writes.
    /// </summary>
    public string IdentityTicketDate { get; set; } = string.Empty;
    public string IdentityTicket { get; set; } = string.Empty;
    public string PersonalEmail { get; set; } = string.Empty;
    public string DependenceNumber { get; set; } = string.Empty;
    public string Nib { get; set; } = string.Empty;
    public string PersonalHousePhone { get; set; } = string.Empty;
    public string PersonalMobilePhone { get; set; } = string.Empty;
    public int Number { get; set; }
    public int MaritalStatus { get; set; }
    public int VigilantNumber { get; set; }
    /// <summary>
    /// Both cities are stored as Guid ids, not as names.
    /// </summary>
    public Guid IdentityTicketCity { get; set; }
    public Guid City { get; set; }
}
