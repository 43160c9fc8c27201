/*
 * Converts a nullable PAPI state enum to the shared USState enum. Null passes through, and each of
 * the 51 listed values (the 50 states plus DC) maps to the USState member whose name matches it
 * without the USA_ prefix. Any other value throws InvalidEnumArgumentException. AddressMapper
 * calls this for every address, so a value missing from this table stops the whole address
 * conversion.
 */
using System.ComponentModel;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.PAPI;

namespace PRIVETEC.Shared.Mappers.PAPI;

public static class StateMapper
{
    public static USState? ElavonStateToUSState(ElavonState? state)
    {
        // Returning early means the switch below only sees real values, so null never reaches the
        // throwing default arm.
        if (state == null)
        {
            return null;
        }

        // A new ElavonState member has to be added here or it will throw; for example USA_TX
        // becomes USState.TX, and any value not listed falls through to the throw.
        return state switch
        {
            ElavonState.USA_AL => USState.AL,
            ElavonState.USA_AK => USState.AK,
            ElavonState.USA_AR => USState.AR,
            ElavonState.USA_AZ => USState.AZ,
            ElavonState.USA_CA => USState.CA,
            ElavonState.USA_CO => USState.CO,
            ElavonState.USA_CT => USState.CT,
            ElavonState.USA_DC => USState.DC,
            ElavonState.USA_DE => USState.DE,
            ElavonState.USA_FL => USState.FL,
            ElavonState.USA_GA => USState.GA,
            ElavonState.USA_HI => USState.HI,
            ElavonState.USA_IA => USState.IA,
            ElavonState.USA_ID => USState.ID,
            ElavonState.USA_IL => USState.IL,
            ElavonState.USA_IN => USState.IN,
            ElavonState.USA_KS => USState.KS,
            ElavonState.USA_KY => USState.KY,
            ElavonState.USA_LA => USState.LA,
            ElavonState.USA_MA => USState.MA,
            ElavonState.USA_MD => USState.MD,
            ElavonState.USA_ME => USState.ME,
            ElavonState.USA_MI => USState.MI,
            ElavonState.USA_MN => USState.MN,
            ElavonState.USA_MO => USState.MO,
            ElavonState.USA_MS => USState.MS,
            ElavonState.USA_MT => USState.MT,
            ElavonState.USA_NC => USState.NC,
            ElavonState.USA_ND => USState.ND,
            ElavonState.USA_NE => USState.NE,
            ElavonState.USA_NH => USState.NH,
            ElavonState.USA_NJ => USState.NJ,
            ElavonState.USA_NM => USState.NM,
            ElavonState.USA_NV => USState.NV,
            ElavonState.USA_NY => USState.NY,
            ElavonState.USA_OK => USState.OK,
            ElavonState.USA_OH => USState.OH,
            ElavonState.USA_OR => USState.OR,
            ElavonState.USA_PA => USState.PA,
            ElavonState.USA_RI => USState.RI,
            ElavonState.USA_SC => USState.SC,
            ElavonState.USA_SD => USState.SD,
            ElavonState.USA_TN => USState.TN,
            ElavonState.USA_TX => USState.TX,
            ElavonState.USA_UT => USState.UT,
            ElavonState.USA_VA => USState.VA,
            ElavonState.USA_VT => USState.VT,
            ElavonState.USA_WA => USState.WA,
            ElavonState.USA_WI => USState.WI,
            ElavonState.USA_WV => USState.WV,
            ElavonState.USA_WY => USState.WY,
            _ => throw new InvalidEnumArgumentException($"{state} is not a valid state"),
        };
    }
}
