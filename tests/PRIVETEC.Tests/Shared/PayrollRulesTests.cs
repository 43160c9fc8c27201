/*
 * Checks payroll rules held in shared models, validators and PayrollUtils. These cover which
 * contractor payment rows a payroll shows by status and which payrolls can be copied. They also
 * cover the pay schedule and add-payroll validators, a deduction amount's JSON under a
 * comma-decimal culture, and copying a worker whose workplace list is null.
 */
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.DTOs.Check.Contractor;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Responses.Check;
using System.Globalization;
using System.Text.Json;
using Xunit;

namespace PRIVETEC.Tests.Shared;

public class PayrollRulesTests
{
    /// <summary>
    /// Two contractors, and only the first has a payment in the payrolls below.
    /// </summary>
    private static readonly List<CheckContractor> Contractors = [new() { Id = "ctr_1" }, new() { Id = "ctr_2" }];

    [Fact]
    public void A_draft_payroll_gains_a_blank_payment_for_each_contractor_without_one()
    {
        var payroll = new CheckPayroll { Id = "pay_1", Status = CheckPayrollStatus.Draft, ContractorPayments = [new("pay_1", "ctr_1") { Amount = 50 }] };

        // In a Draft payroll, ctr_2 has no payment, so a blank one is paired with it after ctr_1's
        // real payment.
        var pairs = PayrollUtils.ConstructContractorPayments(payroll, Contractors);

        Assert.Equal(["ctr_1", "ctr_2"], pairs.Select(x => x.Payment.ContractorId));
        // The blank row is dropped again when the payments are folded back into the payroll.
        Assert.Single(PayrollUtils.DeconstructContractorPayments(pairs));
    }

    [Fact]
    public void A_paid_payroll_shows_only_the_payments_it_holds()
    {
        var payroll = new CheckPayroll { Id = "pay_1", Status = CheckPayrollStatus.Paid, ContractorPayments = [new("pay_1", "ctr_1") { Amount = 50 }] };

        // In a Paid payroll no blank row is added, so only ctr_1's payment is shown.
        Assert.Single(PayrollUtils.ConstructContractorPayments(payroll, Contractors));
    }

    [Fact]
    public void A_void_payroll_cannot_be_copied()
    {
        // Both payrolls are Managed, so only the status differs: Void blocks copying and Paid
        // allows it.
        Assert.False(new CheckPayroll { Status = CheckPayrollStatus.Void, Managed = true }.CanCopyToNewPayroll);
        Assert.True(new CheckPayroll { Status = CheckPayrollStatus.Paid, Managed = true }.CanCopyToNewPayroll);
    }

    [Fact]
    public void A_semimonthly_pay_schedule_needs_a_second_payday()
    {
        // A Semimonthly schedule whose first payday is the 14th and which has no SecondPayday,
        // which the validator refuses.
        var schedule = new CheckPaySchedule
        {
            Company = "com_1", Name = "Staff", PayFrequency = CheckPayFrequency.Semimonthly,
            FirstPeriodEnd = new DateTime(2030, 1, 10), FirstPayday = new DateTime(2030, 1, 14),
        };

        var result = new CheckPayScheduleValidator().Validate(schedule);

        Assert.Contains(result.Errors, e => e.ErrorMessage == CheckPayScheduleValidator.SECOND_PAYDAY_REQUIRED);
    }

    // As the Second Payday picker says: only required if not paying on the 15th and last day of month.
    [Fact]
    public void A_semimonthly_pay_schedule_paid_on_the_15th_is_valid_with_or_without_a_second_payday()
    {
        // The first payday falls on the 15th, so the schedule is valid with SecondPayday unset and
        // still valid once it is set to the 31st.
        var schedule = new CheckPaySchedule
        {
            Company = "com_1", Name = "Staff", PayFrequency = CheckPayFrequency.Semimonthly,
            FirstPeriodEnd = new DateTime(2030, 1, 10), FirstPayday = new DateTime(2030, 1, 15),
        };

        Assert.Empty(new CheckPayScheduleValidator().Validate(schedule).Errors);
        schedule.SecondPayday = new DateTime(2030, 1, 31);
        Assert.Empty(new CheckPayScheduleValidator().Validate(schedule).Errors);
    }

    // The payroll provider sends a deduction's amount as dotted text, whatever the browser's culture.
    [Fact]
    public void A_payroll_item_deduction_keeps_its_amount_under_a_comma_decimal_culture()
    {
        // The current culture is saved here and restored in finally, so that the rest of the tests
        // on this thread keep their own culture.
        var culture = CultureInfo.CurrentCulture;
        // de-DE uses a comma as its decimal separator, so a parse that followed the current
        // culture would misread the dotted 12.50.
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
        try
        {
            // The amount arrives as a JSON string; the test checks that it reads as 12.50 and is
            // written back as the same dotted string.
            var deduction = JsonSerializer.Deserialize<CheckPayrollItemDeduction>("""{"amount":"12.50"}""")!;

            Assert.Equal(12.50m, deduction.Amount);
            Assert.Contains(""""amount":"12.50"""", JsonSerializer.Serialize(deduction));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void A_worker_without_a_workplace_list_is_copied_and_reported_as_such()
    {
        // A primary workplace id with a null workplace list. Copy has to cope with the null list,
        // and the copy's validation reports the primary workplace as invalid.
        var employee = new EmployeeDto { PrimaryWorkplacePId = Guid.NewGuid(), Workplaces = null };
        // null! forces a null past the non-nullable Workplaces property.
        var contractor = new ContractorDto { PrimaryWorkplacePId = Guid.NewGuid(), Workplaces = null! };

        Assert.Contains(EmployeeDtoValidator.PRIMARY_WORKPLACE_INVALID, employee.Copy().ValidationResult.Errors.Select(e => e.ErrorMessage));
        Assert.Contains(ContractorDtoValidator.PRIMARY_WORKPLACE_INVALID, contractor.Copy().ValidationResult.Errors.Select(e => e.ErrorMessage));
    }

    [Fact]
    public void A_new_payroll_needs_the_fields_the_add_payroll_form_marks_required()
    {
        // What the Add Payroll drawer opens with; its Start Payroll button follows ValidationResult.
        var request = new AddPayrollRequest { BusinessPId = Guid.NewGuid(), ProcessingPeriod = CheckProcessingPeriod.FourDay };

        // Only the business and the processing period are set, so the four other required fields
        // fail, in this order.
        Assert.Equal(
            [PayrollRequestValidator.TYPE_REQUIRED, PayrollRequestValidator.PERIOD_START_REQUIRED, PayrollRequestValidator.PERIOD_END_REQUIRED, PayrollRequestValidator.PAYDAY_REQUIRED],
            request.ValidationResult.Errors.Select(e => e.ErrorMessage));

        // With an off-cycle type and the dates filled in, the frequency is the one field still
        // required.
        request.Type = CheckPayrollType.OffCycle;
        request.PeriodStart = new DateOnly(2030, 1, 1);
        request.PeriodEnd = new DateOnly(2030, 1, 14);
        request.Payday = new DateOnly(2030, 1, 18);
        Assert.Equal([PayrollRequestValidator.FREQUENCY_REQUIRED], request.ValidationResult.Errors.Select(e => e.ErrorMessage));

        // Setting the frequency makes the request valid; clearing the business below then leaves
        // BUSINESS_REQUIRED as the only error.
        request.Frequency = CheckPayFrequency.Biweekly;
        Assert.True(request.ValidationResult.IsValid);
        request.BusinessPId = Guid.Empty;
        Assert.Equal([PayrollRequestValidator.BUSINESS_REQUIRED], request.ValidationResult.Errors.Select(e => e.ErrorMessage));
    }
}
