/*
 * Makes the decorated value required when another named property, converted to a number, is at
 * least TargetValue: with TargetValue 5, a property holding 10 demands a value, while 4 does not.
 * Both sides go through Conversions.TryConvert to double?, so a null property or a value that
 * cannot convert, such as a string, skips the requirement. An unknown property name throws a
 * ValidationException.
 */
using PRIVETEC.Shared.Utilities;
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.Validators;
public class RequiredIfGreaterOrEqual : ValidationAttribute
{
    private readonly RequiredAttribute _innerAttribute;
    public RequiredIfGreaterOrEqual(string propName, object targetValue)
    {
        PropName = propName;
        TargetValue = targetValue;
        _innerAttribute = new RequiredAttribute();
    }

    public string PropName { get; }

    public object TargetValue { get; }

    protected override ValidationResult IsValid(object value, ValidationContext validationContext)
    {
        var field = validationContext.ObjectType.GetProperty(PropName);
        if (field != null)
        {
            var fieldValue = field.GetValue(validationContext.ObjectInstance, null);
            var canConvertFieldValue = Conversions.TryConvert<double?>(fieldValue, out var fieldConverted);
            var canConvertTargetValue = Conversions.TryConvert<double?>(TargetValue, out var targetConverted);

            if (canConvertFieldValue && canConvertTargetValue)
            {
                if (fieldConverted >= targetConverted)
                {
                    if (!_innerAttribute.IsValid(value))
                    {
                        return new ValidationResult(ErrorMessage);
                    }
                }
            }
            return ValidationResult.Success;
        }
        throw new ValidationException("RequiredIf Property '" + PropName + "' does not exist'");
    }
}
