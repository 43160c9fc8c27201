using PRIVETEC.Shared.Models;
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.Validators
{
    public class ModelValidator
    {
        /// <summary>
        /// Any exception, including a null obj, yields a default result instead of propagating; the
        /// last argument makes all property attributes run, not just Required.
        /// </summary>
        public static CustomValidationResult Validate<T>(T obj)
        {
            try
            {
                var validationContext = new ValidationContext(obj!);
                var results = new List<ValidationResult>();

                return new(Validator.TryValidateObject(obj!, validationContext, results, true), results);
            }
            catch (Exception)
            {
                return new();
            }
        }

        /// <summary>
        /// Run a model validation on a single property passed in
        /// Note: ValidationAttributes won't work unless you use them similar to the code below
        /// <example>var sc11Fee = _appSettings.Fees.First(f => f.Id == 2);
        ///   var sc11FeeParameter = ModelValidator.ValidateProperty(sc11Fee, sc11Fee.Value, nameof(sc11Fee.Value));</example>
        /// </summary>
        /// <typeparam name="T">prop to validate</typeparam>
        /// <typeparam name="U">Type of prop</typeparam>
        /// <param name="obj">obj with props</param>
        /// <param name="prop">prop to validate</param>
        /// <param name="propName">nameof(prop i.e. nameof(sc11Fee.Value))</param>
        public static CustomValidationResult ValidateProperty<T, U>(T obj, U prop, string propName)
        {
            try
            {
                var validationContext = new ValidationContext(obj!)
                {
                    MemberName = propName
                };
                var results = new List<ValidationResult>();

                // Only attributes on the named member run, so cross-property attributes see the
                // whole object through the context but are triggered once.
                return new(Validator.TryValidateProperty(prop, validationContext, results), results);
            }
            catch (Exception)
            {
                return new();
            }
        }
    }
}
