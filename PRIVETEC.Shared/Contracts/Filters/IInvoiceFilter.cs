/*
 * Same three optional identifiers as ICardTokenFilter, declared as a separate, unrelated
 * interface.
 */
namespace PRIVETEC.Shared.Contracts.Filters;

public interface IInvoiceFilter
{
    Guid? BusinessPId { get; set; }
    Guid? CustomerPId { get; set; }
    Guid? TerminalPId { get; set; }
}
