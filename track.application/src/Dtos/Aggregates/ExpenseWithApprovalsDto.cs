/*
 * Joins one expense request with employee, department and expense-type names, its requested and
 * approved amounts, approval level, status, payment state and display fields for colour and
 * picture.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace track.application.Dtos.Aggregates;

public class ExpenseWithApprovalsDto
{
    /// <summary>
    /// Marks IdExpenses as the row key, as ReserveListGridRow does with its id.
    /// </summary>
    [Key]
    public Guid IdExpenses { get; set; }
    public Guid IdEmployees { get; set; }
    public Guid IdExpenseTypes { get; set; }
    public string EmployeeName { get; set; } = string.Empty;
    public string DepartmentName { get; set; } = string.Empty;
    public int EmployeeNumber { get; set; }
    public decimal RequestedValue { get; set; }
    public decimal ApprovedValue { get; set; }
    public int ApprovalLevel { get; set; }
    public string ExpenseType { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    public int Status { get; set; }
    public string Approvals { get; set; } = string.Empty;
    public bool Paid { get; set; }
    public DateTime? ExpectedPaymentDate { get; set; }
    public DateTime RequestDate { get; set; }
    public DateTime? CreatedAt { get; set; }
    /// <summary>
    /// isSelected is a plain public field, unlike the properties around it, and starts false.
    /// </summary>
    public bool isSelected;
    public string BgColour { get; set; }
    public string ImgSrc { get; set; }
    public Uri PhotoUri { get; set; }
}
