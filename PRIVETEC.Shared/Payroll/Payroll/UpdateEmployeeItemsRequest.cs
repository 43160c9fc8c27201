/*
 * Carries a list of employee payroll items with an optional business public id.
 */
using System;
using System.Collections.Generic;

namespace PRIVETEC.Shared.Payroll.Payroll;

public record UpdateEmployeeItemsRequest(List<PayrollEmployeeItemDto> EmployeeItems, Guid? BusinessPId = null);
