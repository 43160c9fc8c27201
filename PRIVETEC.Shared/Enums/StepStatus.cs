/*
 * Status of a single step, with labels; NotAvailable is 0, so an unset StepStatus reads
 * NotAvailable, not NotStarted.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums;

public enum StepStatus
{
    [Description("Not Available")]
    NotAvailable,
    
    [Description("Not Started")]
    NotStarted,

    [Description("Incomplete")]
    Incomplete,

    [Description("In Progress")]
    InProgress,

    [Description("Completed")]
    Completed,

    [Description("Failed")]
    Failed
}
