/*
 * Makes the decorated value required only when another named property equals TargetValue,
 * comparing the two by their ToString text, so an enum target matches the member name and true
 * matches a bool true. The required test is the standard RequiredAttribute, and a missing property
 * name always passes.
 */
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.Validators;
public class RequiredIf : ValidationAttribute
{
    private readonly RequiredAttribute _innerAttribute;
    public RequiredIf(string propName, object targetValue)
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
            var property = field.GetValue(validationContext.ObjectInstance, null);

            if ((property == null && TargetValue == null) || property?.ToString() == TargetValue?.ToString())
            {
                if (!_innerAttribute.IsValid(value))
                {
                    return new ValidationResult(ErrorMessage);
                }
            }
        }

        return ValidationResult.Success;
    }
}
