/*
 * Carries a merchant's public IDs, Mid and required address, with no behavior.
 */
using System;
using PRIVETEC.Shared.Addresses;
using PRIVETEC.Shared.Enums;

namespace PRIVETEC.Shared.Merchant.Merchants;

public class MerchantDto
{
    public Guid? PublicId { get; set; }
    public Guid? BusinessPId { get; set; }
    public string? Mid { get; set; }
    public Address Address { get; set; } = null!;
}
