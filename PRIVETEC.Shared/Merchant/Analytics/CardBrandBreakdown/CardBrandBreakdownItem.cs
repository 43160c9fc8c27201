namespace PRIVETEC.Shared.Merchant.Analytics.CardBrandBreakdown;

/// <summary>
/// Holds one card brand's total amount and transaction count.
/// </summary>
public record CardBrandBreakdownItem(
    string CardBrand,
    decimal Amount,
    int Count
);
