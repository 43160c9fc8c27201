/*
 * Extends the shared document fields with an employee identifier plus EmployeeDetails, a nested
 * record of public id, name and email with no JSON name attribute.
 */
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.DTOs.Check.Document;

public class CheckEmployeeTaxDocument : CheckDocument
{
    #region Properties

    [JsonPropertyName("employee")]
    public string? EmployeeId { get; set; }


    public Employee? EmployeeDetails { get; set; }

    #endregion



    #region Records

    public record Employee(Guid? PublicId, string Name, string Email);

    #endregion
}
