/*
 * Holds one contractor's pay inputs for a payroll, derives gross and net pay from them, and maps
 * them onto a CheckContractorPayment. GrossPay is either rate times hours or a flat rate, and
 * NetPay adds any reimbursement. ValidationResult runs the attached validator again on every read.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Earning;
using FluentValidation;
using FluentValidation.Results;
using System;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Payroll.Payroll
{
    public class PayrollContractorItemDto
    {
        public Guid PublicId { get; set; }

        public Guid PayrollPId { get; set; }

        public PayrollContractor Contractor { get; set; } = null!;
         

        public PayrollWorkplace Workplace { get; set; } = null!;

        public CheckPaymentMethod PaymentMethod { get; set; }

        public decimal? PayRate { get; set; } = null;

        public decimal? Hours { get; set; } = null;
        public decimal? Reimbursement { get; set; } = null;

        [JsonIgnore]
        public CheckPayFrequency Frequency { get; set; }

        [JsonIgnore]
        public decimal NetPay => GrossPay + (Reimbursement ?? 0);

        [JsonIgnore]
        public decimal GrossPay => (Hours > 0 ? PayRate * Hours : PayRate) ?? 0;
               
        [JsonIgnore]
        public ValidationResult ValidationResult => Validator.Validate(this);

        [JsonIgnore]
        public PayrollContractorItemDtoValidator Validator { get; } = new PayrollContractorItemDtoValidator();

        

    }

    public static class PayrollContractorItemDtoExtensions
    {

        /// <summary>
        /// Converts a PayrollContractorItemDto to a CheckContractorPayment that can be serialized using an SDK serializer and deserialized to a server CheckContractorPayment.
        /// </summary>
        /// <param name="checkPayrollId">The payroll ID for the check.</param>
        /// <param name="checkContractorPayment">(Optional) existing contractor payment that we are updating.</param>
        public static CheckContractorPayment ToCheckContractorPayment(this PayrollContractorItemDto employeeItem, 
            string checkPayrollId,
            CheckContractorPayment? checkContractorPayment = null)
        {
            // The null-coalescing assignments keep the Payroll and ContractorId already on an
            // existing payment. When ContractorId is null, Contractor must be set.
            checkContractorPayment ??= new CheckContractorPayment();
            checkContractorPayment.Payroll ??= checkPayrollId;
            checkContractorPayment.ContractorId ??= employeeItem.Contractor.CheckContractorId;
            checkContractorPayment.PaymentMethod = employeeItem.PaymentMethod;
            // Amount takes GrossPay, not NetPay, because the reimbursement is sent in its own
            // field.
            checkContractorPayment.Amount = employeeItem.GrossPay;
            checkContractorPayment.Hours = employeeItem.Hours;
            checkContractorPayment.Reimbursement = employeeItem.Reimbursement;
            checkContractorPayment.PayRate = employeeItem.PayRate;

            return checkContractorPayment;
        }


    }
}
