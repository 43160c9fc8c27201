/*
 * Validation attribute that checks one date property of the validated object is on or after
 * another, reading both by name through reflection and ignoring the value it is handed. A missing
 * or null first property passes unless it is marked required. When the first is present, a null
 * target passes, so only two present dates are compared, and equal dates pass.
 */
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.Validators;
public class DateIsGreaterThanOrEqualTo : ValidationAttribute
{
    public DateIsGreaterThanOrEqualTo(string propName, string targetPropName, bool propisRequired = false)
    {
        PropName = propName;
        TargetPropName = targetPropName;
        PropisRequired = propisRequired;
    }
    public string PropName { get; }
    public string TargetPropName { get; }
    public bool PropisRequired { get; }
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        var property = validationContext.ObjectType.GetProperty(PropName);
        var targetProperty = validationContext.ObjectType.GetProperty(TargetPropName);

        if (property != null && targetProperty != null)
        {
            //Get the Value of the property
            var objValue = property.GetValue(validationContext.ObjectInstance, null);
            var objTargetValue = targetProperty.GetValue(validationContext.ObjectInstance, null);

            try
            {
                // If it's not required and nothing is there return
                if (!PropisRequired && objValue == null) return ValidationResult.Success;
                if (PropisRequired && objValue == null) return new ValidationResult(PropName + " is required");

                //if both nulls return, For example StatementStarts and Expires are optional dates, there has to be a start and an end date
                if ((objValue != null && objTargetValue == null) || (objValue == null && objTargetValue == null))
                {
                    return ValidationResult.Success;
                }
                // The cast unboxes, so a property holding anything but a DateTime throws
                // InvalidCastException and reports that the values are not dates; any other
                // exception reports ErrorMessage.
                dynamic? val = (DateTime?)objValue;
                dynamic? targetVal = (DateTime?)objTargetValue;

                return val >= targetVal
                    ? ValidationResult.Success
                    : new ValidationResult(PropName + " is not greater than or equal to " + TargetPropName);
            }
            catch (InvalidCastException)
            {
                return new ValidationResult(PropName + " and/or " + TargetPropName + " is not a date");
            }
            catch
            {
                return new ValidationResult(ErrorMessage);
            }
        }

        // Reached only when a named property does not exist on the object type; this case is
        // treated like an empty value.
        if (PropisRequired)
        {
            return new ValidationResult(PropName + " is required");
        }
        return ValidationResult.Success;
    }
 }
