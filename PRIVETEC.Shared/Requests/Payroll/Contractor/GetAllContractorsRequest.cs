/*
 * Filters contractors by business and optional ids, optionally with check details.
 */
namespace PRIVETEC.Shared.Requests.Payroll.Contractor;

public class GetAllContractorsRequest
{
    public Guid? BusinessPId { get; set; }
    public bool IncludeCheckDetails { get; set; }
    public List<Guid?>? ContractorPIds { get; set; }
}
