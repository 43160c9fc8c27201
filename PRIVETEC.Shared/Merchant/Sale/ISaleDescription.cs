/*
 * Contract for objects that carry an optional, settable sale description.
 */
namespace PRIVETEC.Shared.Merchant.Sale;

public interface ISaleDescription {
    string? Description { get; set; }
}
