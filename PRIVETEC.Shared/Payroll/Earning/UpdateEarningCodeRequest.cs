/*
 * Changes only the active flag of the earning code with this PublicId.
 */
namespace PRIVETEC.Shared.Payroll.Earning;

public class UpdateEarningCodeRequest
{
    public Guid PublicId { get; set; }
    public bool Active { get; set; }
}
