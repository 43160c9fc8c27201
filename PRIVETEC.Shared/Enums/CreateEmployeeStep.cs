/*
 * Four employee setup steps with display labels, valued 0 to 3 in declared order; CreateEmployee
 * is the default.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums;

public enum CreateEmployeeStep
{
    [Description("Create Employee")]
    CreateEmployee,

    [Description("Onboard Employee")]
    OnboardEmployee,
    
    [Description("Assign Benefits")]
    AssignBenefits,
    
    [Description("Assign Deductions")]
    AssignDeductions
}
