/*
 * Carries a list of contractor payroll items with an optional business public id.
 */
using System;
using System.Collections.Generic;

namespace PRIVETEC.Shared.Payroll.Payroll;

public record UpdateContractorItemsRequest(List<PayrollContractorItemDto> ContractorItems, Guid? BusinessPId = null);
