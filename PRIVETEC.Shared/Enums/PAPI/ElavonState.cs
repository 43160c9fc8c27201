/*
 * Defines the US jurisdictions as an enum whose JSON form is the EnumMember string rather than the
 * member's number, with a Description attribute holding a readable label for each. Every member's
 * wire string here is identical to its member name: the prefix USA_ followed by a two-letter
 * postal code. The JSON text and the C# identifier can therefore be read off each other directly.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI
{
    /// <summary>
    /// The converter named here is what applies the EnumMember values. Without it, System.Text.Json
    /// writes enum members as integers by default, so removing the attribute changes the JSON shape
    /// of every property of this type.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumMemberConverter))]
    public enum ElavonState
    {
        /// <summary>
        /// No member has an explicit number, so each takes its position counted from zero: USA_AL
        /// is 0, USA_AK is 1, and so on. Inserting or reordering members shifts the number of every
        /// later member, which matters wherever the value is stored or compared as an integer,
        /// though the JSON strings stay the same.
        /// </summary>
        [EnumMember(Value = "USA_AL")]
        [System.ComponentModel.Description("Alabama (AL)")]
        USA_AL, //Alabama (AL)

        [EnumMember(Value = "USA_AK")]
        [System.ComponentModel.Description("Alaska (AK)")]
        USA_AK, //Alaska (AK)

        [EnumMember(Value = "USA_AR")]
        [System.ComponentModel.Description("Arkansas (AR)")]
        USA_AR, //Arkansas (AR)

        [EnumMember(Value = "USA_AZ")]
        [System.ComponentModel.Description("Arizona (AZ)")]
        USA_AZ, //Arizona (AZ)

        [EnumMember(Value = "USA_CA")]
        [System.ComponentModel.Description("California (CA)")]
        USA_CA, //California (CA)

        [EnumMember(Value = "USA_CO")]
        [System.ComponentModel.Description("Colorado (CO)")]
        USA_CO, //Colorado (CO)

        [EnumMember(Value = "USA_CT")]
        [System.ComponentModel.Description("Connecticut (CT)")]
        USA_CT, //Connecticut (CT)

        /// <summary>
        /// USA_DC sits at position 7 among the states. Its label uses D.C. in place of a bare
        /// two-letter code, while its wire string keeps the same USA_ pattern as the other members.
        /// </summary>
        [EnumMember(Value = "USA_DC")]
        [System.ComponentModel.Description("District of Columbia (D.C.)")]
        USA_DC, //District of Columbia (D.C.)

        [EnumMember(Value = "USA_DE")]
        [System.ComponentModel.Description("Delaware (DE)")]
        USA_DE, //Delaware (DE)

        [EnumMember(Value = "USA_FL")]
        [System.ComponentModel.Description("Florida (FL)")]
        USA_FL, //Florida (FL)

        [EnumMember(Value = "USA_GA")]
        [System.ComponentModel.Description("Georgia (GA)")]
        USA_GA, //Georgia (GA)

        [EnumMember(Value = "USA_HI")]
        [System.ComponentModel.Description("Hawaii (HI)")]
        USA_HI, //Hawaii (HI)

        [EnumMember(Value = "USA_IA")]
        [System.ComponentModel.Description("Iowa (IA)")]
        USA_IA, //Iowa (IA)

        [EnumMember(Value = "USA_ID")]
        [System.ComponentModel.Description("Idaho (ID)")]
        USA_ID, //Idaho (ID)

        [EnumMember(Value = "USA_IL")]
        [System.ComponentModel.Description("Illinois (IL)")]
        USA_IL, //Illinois (IL)

        [EnumMember(Value = "USA_IN")]
        [System.ComponentModel.Description("Indiana (IN)")]
        USA_IN, //Indiana (IN)

        [EnumMember(Value = "USA_KS")]
        [System.ComponentModel.Description("Kansas (KS)")]
        USA_KS, //Kansas (KS)

        [EnumMember(Value = "USA_KY")]
        [System.ComponentModel.Description("Kentucky (KY)")]
        USA_KY, //Kentucky (KY)

        [EnumMember(Value = "USA_LA")]
        [System.ComponentModel.Description("Louisiana (LA)")]
        USA_LA, //Louisiana (LA)

        /// <summary>
        /// The M codes run in two-letter alphabetical order here, so a new entry placed among them
        /// renumbers everything declared below it.
        /// </summary>
        [EnumMember(Value = "USA_MA")]
        [System.ComponentModel.Description("Massachusetts (MA)")]
        USA_MA, //Massachusetts (MA)

        [EnumMember(Value = "USA_MD")]
        [System.ComponentModel.Description("Maryland (MD)")]
        USA_MD, //Maryland (MD)

        [EnumMember(Value = "USA_ME")]
        [System.ComponentModel.Description("Maine (ME)")]
        USA_ME, //Maine (ME)

        [EnumMember(Value = "USA_MI")]
        [System.ComponentModel.Description("Michigan (MI)")]
        USA_MI, //Michigan (MI)

        [EnumMember(Value = "USA_MN")]
        [System.ComponentModel.Description("Minnesota (MN)")]
        USA_MN, //Minnesota (MN)

        [EnumMember(Value = "USA_MO")]
        [System.ComponentModel.Description("Missouri (MO)")]
        USA_MO, //Missouri (MO)

        [EnumMember(Value = "USA_MS")]
        [System.ComponentModel.Description("Mississippi (MS)")]
        USA_MS, //Mississippi (MS)

        [EnumMember(Value = "USA_MT")]
        [System.ComponentModel.Description("Montana (MT)")]
        USA_MT, //Montana (MT)

        [EnumMember(Value = "USA_NC")]
        [System.ComponentModel.Description("North Carolina (NC)")]
        USA_NC, //North Carolina (NC)

        [EnumMember(Value = "USA_ND")]
        [System.ComponentModel.Description("North Dakota (ND)")]
        USA_ND, //North Dakota (ND)

        [EnumMember(Value = "USA_NE")]
        [System.ComponentModel.Description("Nebraska (NE)")]
        USA_NE, //Nebraska (NE)

        [EnumMember(Value = "USA_NH")]
        [System.ComponentModel.Description("New Hampshire (NH)")]
        USA_NH, //New Hampshire (NH)

        [EnumMember(Value = "USA_NJ")]
        [System.ComponentModel.Description("New Jersey (NJ)")]
        USA_NJ, //New Jersey (NJ)

        [EnumMember(Value = "USA_NM")]
        [System.ComponentModel.Description("New Mexico (NM)")]
        USA_NM, //New Mexico (NM)

        [EnumMember(Value = "USA_NV")]
        [System.ComponentModel.Description("Nevada (NV)")]
        USA_NV, //Nevada (NV)

        /// <summary>
        /// Worked example: USA_NY is the thirty-fifth member, so its underlying value is 34, and it
        /// serializes as the string USA_NY.
        /// </summary>
        [EnumMember(Value = "USA_NY")]
        [System.ComponentModel.Description("New York (NY)")]
        USA_NY, //New York (NY)

        /// <summary>
        /// USA_OK is declared before USA_OH, so declaration order is not strictly alphabetical by
        /// code. Sorting by underlying value therefore gives a different order from sorting by wire
        /// string here.
        /// </summary>
        [EnumMember(Value = "USA_OK")]
        [System.ComponentModel.Description("Oklahoma (OK)")]
        USA_OK, //Oklahoma (OK)

        [EnumMember(Value = "USA_OH")]
        [System.ComponentModel.Description("Ohio (OH)")]
        USA_OH, //Ohio (OH)

        [EnumMember(Value = "USA_OR")]
        [System.ComponentModel.Description("Oregon (OR)")]
        USA_OR, //Oregon (OR)

        [EnumMember(Value = "USA_PA")]
        [System.ComponentModel.Description("Pennsylvania (PA)")]
        USA_PA, //Pennsylvania (PA)

        [EnumMember(Value = "USA_RI")]
        [System.ComponentModel.Description("Rhode Island (RI)")]
        USA_RI, //Rhode Island (RI)

        [EnumMember(Value = "USA_SC")]
        [System.ComponentModel.Description("South Carolina (SC)")]
        USA_SC, //South Carolina (SC)

        [EnumMember(Value = "USA_SD")]
        [System.ComponentModel.Description("South Dakota (SD)")]
        USA_SD, //South Dakota (SD)

        [EnumMember(Value = "USA_TN")]
        [System.ComponentModel.Description("Tennessee (TN)")]
        USA_TN, //Tennessee (TN)

        /// <summary>
        /// The JSON string USA_TX corresponds to this member, whose underlying value is 43. The
        /// Description text is a separate label and is not the wire string.
        /// </summary>
        [EnumMember(Value = "USA_TX")]
        [System.ComponentModel.Description("Texas (TX)")]
        USA_TX, //Texas (TX)

        [EnumMember(Value = "USA_UT")]
        [System.ComponentModel.Description("Utah (UT)")]
        USA_UT, //Utah (UT)

        [EnumMember(Value = "USA_VA")]
        [System.ComponentModel.Description("Virginia (VA)")]
        USA_VA, //Virginia (VA)

        [EnumMember(Value = "USA_VT")]
        [System.ComponentModel.Description("Vermont (VT)")]
        USA_VT, //Vermont (VT)

        [EnumMember(Value = "USA_WA")]
        [System.ComponentModel.Description("Washington (WA)")]
        USA_WA, //Washington (WA)

        [EnumMember(Value = "USA_WI")]
        [System.ComponentModel.Description("Wisconsin (WI)")]
        USA_WI, //Wisconsin (WI)

        [EnumMember(Value = "USA_WV")]
        [System.ComponentModel.Description("West Virginia (WV)")]
        USA_WV, //West Virginia (WV)

        /// <summary>
        /// USA_WY is the last member, with value 50, and it has no trailing comma, so a member
        /// appended after it needs one added here.
        /// </summary>
        [EnumMember(Value = "USA_WY")]
        [System.ComponentModel.Description("Wyoming (WY)")]
        USA_WY //Wyoming (WY)
    }
}
