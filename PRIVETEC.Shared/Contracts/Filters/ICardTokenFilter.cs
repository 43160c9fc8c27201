/*
 * Filter contract with optional business, customer and terminal public identifiers for card
 * tokens.
 */
namespace PRIVETEC.Shared.Contracts.Filters;

public interface ICardTokenFilter
{
    Guid? BusinessPId { get; set; }
    Guid? CustomerPId { get; set; }
    Guid? TerminalPId { get; set; }
}
