/*
 * Turns a one-letter string code into a BatchType value.
 */
using System.ComponentModel;
using PRIVETEC.Shared.Enums.Garridex;

namespace PRIVETEC.Shared.Mappers;

public static class BatchTypeMapper
{
    public static BatchType MapToEnum(string value)
    {
        // Matching is exact and case-sensitive, so "a", "E", an empty string or null all throw.
        return value switch
        {
            "A" => BatchType.A,
            "B" => BatchType.B,
            "C" => BatchType.C,
            "D" => BatchType.D,
            _ => throw new InvalidEnumArgumentException("Value does not exist"),
        };
    }
}
