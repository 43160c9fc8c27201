/*
 * Holds a saved pay schedule together with the employees and contractors assigned to it. The two
 * counts are derived from the assignment lists. The counts and Paydays are kept out of JSON, while
 * the lists themselves are serialized. ToRequest turns the schedule back into an update request
 * for editing.
 */
using PRIVETEC.Shared.DTOs.Check.Company;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Payroll.PaySchedule;

public class PayScheduleDto {
    public Guid PublicId { get; set; }
    public Guid? BusinessPId { get; set; }
    public string? CheckPayScheduleId { get; set; }
    public string Name { get; set; }
    public bool Active { get; set; }
    public Enums.Check.CheckPayFrequency Frequency { get; set; }
    public DateOnly FirstPeriodEnd { get; set; }
    public DateOnly FirstPayday { get; set; }
    public DateOnly? SecondPayday { get; set; }

    [JsonIgnore]
    public int EmployeesAssigned => AssignedEmployees.Count;
    [JsonIgnore]
    public int ContractorsAssigned => AssignedContractors.Count;
    [JsonIgnore]
    public List<CheckPayday> Paydays { get; set; }

    /// <summary>
    /// The non-nullable frequency and dates convert implicitly to the request's nullable ones.
    /// BusinessPId, CheckPayScheduleId, Paydays and the assignment lists are not carried over.
    /// </summary>
    public UpdatePayScheduleRequest ToRequest()
    {
        return new UpdatePayScheduleRequest {
            PublicId = PublicId,
            Name = Name,
            Active = Active,
            Frequency = Frequency,
            FirstPeriodEnd = FirstPeriodEnd,
            FirstPayday = FirstPayday,
            SecondPayday = SecondPayday
        };
    }

    public List<PayScheduleEmployee> AssignedEmployees { get; set; } = [];
    public List<PayScheduleContractor> AssignedContractors { get; set; } = [];
}
