/*
 * Validates a CheckQuestionnaireModel with FluentValidation. The constructor registers one NotNull
 * rule for each required answer, and each rule fails with a fixed message taken from the
 * constants. It adds minimum checks on the three head counts and one cross-field rule that ties
 * NextPayday to HasPayrollBeenRunThisYear.
 */
using FluentValidation;

namespace PRIVETEC.Shared.DTOs
{
    public class CheckQuestionnaireModelValidator : AbstractValidator<CheckQuestionnaireModel>
    {
        public const int EMPLOYEES_MINIMUM = 0;
        public const int CONTRACTORS_MINIMUM = 0;
        public const int WORKPLACES_MINIMUM = 1;

        /// <summary>
        /// These messages are static fields rather than const because each one interpolates an int
        /// constant. For example, WORKPLACES_MINIMUM_ERROR evaluates to "Minimum Workplaces Count
        /// is 1".
        /// </summary>
        public static string EMPLOYEES_MINIMUM_ERROR = $"Minimum Employees Count is {EMPLOYEES_MINIMUM}";
        public static string CONTRACTORS_MINIMUM_ERROR = $"Minimum Contractors Count is {CONTRACTORS_MINIMUM}";
        public static string WORKPLACES_MINIMUM_ERROR = $"Minimum Workplaces Count is {WORKPLACES_MINIMUM}";

        public const string BUSINESS_REQUIRED = "Business Question is required";
        public const string HAS_PAYROLL_BEEN_RUN_REQUIRED = "Has Payroll Been run Question is required";
        public const string NEXT_PAYDAY_REQUIRED = "Next Payday Question is required";
        public const string NUMBER_EMPLOYEES_REQUIRED = "Employees Count Question is required";
        public const string NUMBER_CONTRACTORS_REQUIRED = "Contractors Count Question is required";
        public const string NUMBER_WORKPLACES_REQUIRED = "Workplaces Count Question is required";
        public const string WORKERS_SAME_PAY_SCHEDULE_REQUIRED = "Workers Pay Schedule Question is required";
        public const string BONUSES_PROVIDED_REQUIRED = "Bonuses Question is required";
        public const string COMMISSIONS_PROVIDED_REQUIRED = "Commissions Question is required";
        public const string COMPANY_BENEFITS_REQUIRED = "Benefits Question is required";
        public const string COMPANY_DEDUCTIONS_REQUIRED = "Misc Deductions Question is required";
        public const string COMPANY_CHILD_SUPPORT_REQUIRED = "Child Support Question is required";

        public CheckQuestionnaireModelValidator()
        {
            RuleFor(x => x.BusinessId).NotNull().WithMessage(BUSINESS_REQUIRED);

            RuleFor(x => x.HasPayrollBeenRunThisYear).NotNull().WithMessage(HAS_PAYROLL_BEEN_RUN_REQUIRED);

            // This rule is declared on the whole model. It passes when NextPayday has a value or
            // when HasPayrollBeenRunThisYear is exactly false. If the flag is true and there is no
            // payday, it fails with NEXT_PAYDAY_REQUIRED. If the flag is null and there is no
            // payday, it also fails, on top of the separate required-flag error.
            RuleFor(x => x).Must(x => x.NextPayday.HasValue || x.HasPayrollBeenRunThisYear == false).WithMessage(NEXT_PAYDAY_REQUIRED);

            // The minimum is 0, so a count of 0 passes and -1 fails with EMPLOYEES_MINIMUM_ERROR.
            // Contractors follow the same rule.
            RuleFor(x => x.NumberOfCurrentEmployees)
                .NotNull().WithMessage(NUMBER_EMPLOYEES_REQUIRED)
                .Must(x => x >= EMPLOYEES_MINIMUM).WithMessage(EMPLOYEES_MINIMUM_ERROR);

            RuleFor(x => x.NumberOfCurrentContractors).NotNull().WithMessage(NUMBER_CONTRACTORS_REQUIRED).Must(x => x >= CONTRACTORS_MINIMUM).WithMessage(CONTRACTORS_MINIMUM_ERROR);

            // Workplaces must be at least 1, so a count of 0 fails with WORKPLACES_MINIMUM_ERROR
            // even though zero employees and zero contractors are accepted.
            RuleFor(x => x.NumberOfCurrentWorkplaces).NotNull().WithMessage(NUMBER_WORKPLACES_REQUIRED).Must(x => x >= WORKPLACES_MINIMUM).WithMessage(WORKPLACES_MINIMUM_ERROR);

            RuleFor(x => x.AreWorkersOnSamePaySchedule).NotNull().WithMessage(WORKERS_SAME_PAY_SCHEDULE_REQUIRED);

            RuleFor(x => x.AreBonusesProvided).NotNull().WithMessage(BONUSES_PROVIDED_REQUIRED);

            RuleFor(x => x.AreCommissionsProvided).NotNull().WithMessage(COMMISSIONS_PROVIDED_REQUIRED);

            RuleFor(x => x.CompanyHasBenefits).NotNull().WithMessage(COMPANY_BENEFITS_REQUIRED);

            RuleFor(x => x.CompanyHasStandardDeductions).NotNull().WithMessage(COMPANY_DEDUCTIONS_REQUIRED);

            RuleFor(x => x.CompanyHasEmployeesWithChildSupport).NotNull().WithMessage(COMPANY_CHILD_SUPPORT_REQUIRED);
        }
    }
}
