/*
 * Holds one business user's identity, contact details, confirmation flags and roles, and leaves
 * FullName, the validator and its result out of JSON. AddRole and RemoveRole both cope with Roles
 * having been set to null, and ToLoggedInUser maps the name and contact fields onto a
 * LoggedInUser.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Users;
using FluentValidation.Results;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Models.Account;

public class BusinessUserModel
{
    public BusinessUserModel()
    {
        
    }
    
    public BusinessUserModel(Guid? businessPId)
    {
        BusinessPId = businessPId;
    }
    
    public string Id { get; set; }
    public Guid? BusinessPId { get; set; }
    public string CheckCompanyId { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Email { get; set; }
    public string Phone { get; set; }
    public bool EmailConfirmed { get; set; }
    public bool PhoneConfirmed { get; set; }
    public List<AuthRole> Roles { get; set; } = new();
    
    /// <summary>
    /// A missing name part becomes empty, so FirstName "Ann" with LastName null gives "Ann " with a
    /// trailing space.
    /// </summary>
    [JsonIgnore]
    public string FullName => FirstName + " " + LastName;
    
    [JsonIgnore]
    public BusinessUserModelValidator Validator { get; } = new();

    /// <summary>
    /// Validates afresh on every read, so the result follows the current field values.
    /// </summary>
    [JsonIgnore]
    public ValidationResult? ValidationResult => Validator?.Validate(this);
    
    public BusinessUserModel Copy()
    {
        // Roles?.ToList() gives the copy its own list, so role changes on it leave this user's
        // list alone, and a null list stays null.
        return new BusinessUserModel
        {
            Id = Id,
            BusinessPId = BusinessPId,
            CheckCompanyId = CheckCompanyId,
            FirstName = FirstName,
            LastName = LastName,
            Email = Email,
            Phone = Phone,
            EmailConfirmed = EmailConfirmed,
            PhoneConfirmed = PhoneConfirmed,
            Roles = Roles?.ToList()
        };
    }
    
    public void AddRole(AuthRole role)
    {
        if(Roles == null)
        {
            Roles = new List<AuthRole>();
        }
        Roles.Add(role);
    }

    public void RemoveRole(AuthRole role)
    {
        Roles?.RemoveAll(x => x == role);
    }
    
    public LoggedInUser ToLoggedInUser()
    {
        return new LoggedInUser(Id, FirstName, LastName, Email, Phone, null);
    }
}
