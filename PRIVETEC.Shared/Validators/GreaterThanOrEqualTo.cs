/*
 * Validation attribute that compares two properties of the validated object, fetched by name with
 * reflection, and fails unless the first is greater than or equal to the second. The required
 * flags are checked first, one for each side. After that a null target passes, and a property name
 * the type lacks throws a ValidationException instead of producing a result.
 */
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.Validators;
public class GreaterThanOrEqualTo : ValidationAttribute
{
    public GreaterThanOrEqualTo(string propName, string targetPropName, bool targetIdRequired = false, bool propIsRequired = false)
    {
        PropName = propName;
        TargetPropName = targetPropName;
        TargetIdRequired = targetIdRequired;
        PropIsRequired = propIsRequired;
    }

    public string PropName { get; }
    public string TargetPropName { get; }
    public bool TargetIdRequired { get; }
    public bool PropIsRequired { get; }

    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        var property = validationContext.ObjectType.GetProperty(PropName);
        var targetProperty = validationContext.ObjectType.GetProperty(TargetPropName);

        ValidationResult? validationResult;
        
        if (property != null && targetProperty != null)
        {
            var objValue = property.GetValue(validationContext.ObjectInstance, null);
            var objTargetValue = targetProperty.GetValue(validationContext.ObjectInstance, null);

            if (PropIsRequired && objValue == null)
            {
                return new ValidationResult(PropName + " is required");
            }
            if (TargetIdRequired && objTargetValue == null)
            {
                return new ValidationResult(TargetPropName + " is required");
            }

            // these occur when validating an object that only validates a single property.
            if ((objValue != null && objTargetValue == null) || (objValue == null && objTargetValue == null))
            {
                return ValidationResult.Success;
            }

            try
            {
                // ChangeType to each value's own type keeps the value as it is, and the dynamic >=
                // picks the comparison at run time. An int 5 against a double 4.5 promotes to
                // double and passes, while a pair that >= does not support, such as a number and a
                // string, fails in the general catch with ErrorMessage.
                dynamic val = Convert.ChangeType(objValue, objValue!.GetType());
                dynamic targetVal = Convert.ChangeType(objTargetValue, objTargetValue!.GetType());

                validationResult = val >= targetVal
                    ? ValidationResult.Success
                    : new ValidationResult(PropName + " is not greater than or equal to " + TargetPropName);
            }
            catch (InvalidCastException)
            {
                validationResult = new ValidationResult(PropName + " and/or " + TargetPropName + " is not a number");
            }
            catch
            {
                validationResult = new ValidationResult(ErrorMessage);
            }
        }
        else
        {
            throw new ValidationException($"Properties '{PropName}' and/or '{TargetPropName}' does not exist'");
        }

        return validationResult;
    }
}
