/*
 * Defines a terminal's public ID, Mid, name, type and address, plus a query request that holds
 * three optional Guid filters.
 */
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Enums;

namespace PRIVETEC.Shared.Merchant.Merchants;

public class MerchantTerminal
{
    public Guid? PublicId { get; set; }
    public string? Mid { get; set; }
    public string? TerminalName { get; set; }
    /// <summary>
    /// Type is not nullable, so an unset Type holds the enum's zero value.
    /// </summary>
    public TerminalType Type { get; set; }
    public Address Address { get; set; } = null!;
}

public class QueryMerchantTerminalsRequest
{
    public Guid? BusinessPId { get; set; }
    public Guid? CorporationPId { get; set; }
    public Guid? PartnerPId { get; set; }
}
