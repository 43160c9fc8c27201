/*
 * Two business kinds without display attributes: Agent is 0 and Merchant is 1.
 */
namespace PRIVETEC.Shared.Enums;

public enum BusinessType
{
    Agent,
    Merchant
}
