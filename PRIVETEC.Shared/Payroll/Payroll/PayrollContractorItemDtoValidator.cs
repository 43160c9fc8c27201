/*
 * Validates contractor items with FluentValidation. ValidateValue checks a single named property
 * and returns its error messages.
 */
using FluentValidation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PRIVETEC.Shared.Payroll.Payroll
{
    public class PayrollContractorItemDtoValidator : AbstractValidator<PayrollContractorItemDto>
    {
        public const int PAYROLL_ID_MAX_LENGTH = 128;
                 

        public const string BUSINESS_REQUIRED = "Business is required";

         public PayrollContractorItemDtoValidator()
        {
             

        }

         
        public Func<PayrollContractorItemDto, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            // IncludeProperties limits the run to rules for that one property, so errors on other
            // fields are not returned.
            var result = await ValidateAsync(ValidationContext<PayrollContractorItemDto>.CreateWithOptions
                ((PayrollContractorItemDto)model, x => x.IncludeProperties(propertyName)));
            // A valid result yields an empty sequence rather than null.
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };

      
      

    }
}
