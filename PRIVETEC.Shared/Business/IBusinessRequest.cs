/*
 * Sets the common shape of a business request: names plus a primary email, phone and address, with
 * a default ValidationResult that runs the attached validator on each read.
 */
using PRIVETEC.Shared.Models.General;
using FluentValidation.Results;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Business;

public interface IBusinessRequest
{
    public string? LegalName { get; set; }
    public string? DbaName { get; set; }
    public EmailModel PrimaryEmail { get; set; }
    public PhoneModel PrimaryPhone { get; set; }
    public AddressModel PrimaryAddress { get; set; }
    [JsonIgnore]
    public BusinessRequestValidator Validator { get; }
    [JsonIgnore]
    public ValidationResult ValidationResult { get { return Validator.Validate(this); } }
}
