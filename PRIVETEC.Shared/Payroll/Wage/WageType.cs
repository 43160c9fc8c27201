/*
 * Wage kinds; no WagePeriod member is tagged with Piece.
 */
namespace PRIVETEC.Shared.Payroll.Wage;

public enum WageType
{
    Hourly,
    Salary,
    Piece,
}
