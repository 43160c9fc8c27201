/*
 * Filter criteria for batches across several businesses: an optional batch type, a date window and
 * a list of business ids.
 */
using PRIVETEC.Shared.Enums.Garridex;

namespace PRIVETEC.Shared.Filters.Merchant;

public class MultiBusinessBatchFilter
{
    public BatchType? Type { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public List<Guid?> BusinessPIds { get; set; } = new();

    /// <summary>
    /// The copy shares the same BusinessPIds list object, so adding an id through either filter
    /// changes both.
    /// </summary>
    public MultiBusinessBatchFilter Copy()
    {
        return new MultiBusinessBatchFilter()
        {
            Type = Type,
            StartDate = StartDate,
            EndDate = EndDate,
            BusinessPIds = BusinessPIds,
        };
    }
}
