/*
 * Defines the merchant category codes the shared code can carry, one enum member per four-digit
 * code, each tagged with its exact wire string and a readable label. The JsonConverter attribute
 * on the type sends JSON handling through the EnumMember strings, so a payload holds "5812" rather
 * than "MCC_5812" or a number. No member sets an explicit value, so each underlying integer is its
 * declaration position, from 0 for MCC_0742 to 879 for MCC_9950. The code number itself lives only
 * in the attribute strings and the member name, never in the integer.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Enums.PAPI
{
    /// <summary>
    /// Naming JsonStringEnumMemberConverter on the type means any System.Text.Json serialization of
    /// an MCCCode writes and reads the EnumMember Value strings instead of member names or
    /// ordinals. For example, MCC_0742 goes out as the JSON string "0742" with its leading zero
    /// kept. Reading it with int.Parse would give 742, which matches no code in this list. Members
    /// without an EnumMember attribute would fall back to some other form, so every new member
    /// needs one. The type has no [DataContract] attribute, so the EnumMember attributes serve this
    /// converter rather than DataContractSerializer.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumMemberConverter))]
    public enum MCCCode
    {
        /// <summary>
        /// This is the first member, so its underlying value is 0 and default(MCCCode) equals
        /// MCC_0742. An uninitialized field, a missing JSON property left at its default, or new
        /// MCCCode() all read as veterinary services, not as "no code". Callers that need to tell
        /// "unset" apart from 0742 have to use a nullable MCCCode. Inserting anything above this
        /// line moves the default to the new member and shifts every stored ordinal by one.
        /// </summary>
        [EnumMember(Value = "0742")]
        [Description("Veterinary Services (0742)")]
        MCC_0742,

        [EnumMember(Value = "0763")]
        [Description("Agricultural Cooperatives (0763)")]
        MCC_0763,

        [EnumMember(Value = "0780")]
        [Description("Landscaping and Horticultural Services (0780)")]
        MCC_0780,

        /// <summary>
        /// The 1xxx contractor codes start here at ordinal 3. Because values are implicit, the
        /// integer a cast gives is the position in this list and not the code.
        /// (int)MCCCode.MCC_1520 is 3, not 1520, and (MCCCode)1520 is an undefined value, because
        /// no member has an ordinal above 879. Enum.IsDefined returns false for it, and ToString
        /// returns "1520" rather than a member name.
        /// </summary>
        [EnumMember(Value = "1520")]
        [Description("General Contractor/Residential Building (1520)")]
        MCC_1520,

        [EnumMember(Value = "1711")]
        [Description("Heating, Plumbing, Air Conditioning Contractors (1711)")]
        MCC_1711,

        [EnumMember(Value = "1731")]
        [Description("Electrical Contractors (1731)")]
        MCC_1731,

        [EnumMember(Value = "1740")]
        [Description("Masonry, Stonework, Tile Setting, Plastering, Insulation Contractors (1740)")]
        MCC_1740,

        [EnumMember(Value = "1750")]
        [Description("Carpentry (1750)")]
        MCC_1750,

        [EnumMember(Value = "1761")]
        [Description("Roof, Siding, and Sheet Metal Work Contractors (1761)")]
        MCC_1761,

        [EnumMember(Value = "1771")]
        [Description("Contractors, Concrete (1771)")]
        MCC_1771,

        /// <summary>
        /// The names combine the MCC_ prefix with the four digits because a C# identifier cannot
        /// begin with a digit. ToString on this member therefore yields "MCC_1799", the EnumMember
        /// string is "1799", and the Description is the longer label. Any code that turns a member
        /// back into a plain code string must strip the prefix or read the attribute. A plain
        /// ToString passed to a payment interface would send the prefixed form.
        /// </summary>
        [EnumMember(Value = "1799")]
        [Description("Special Trade Contractor - Not Elsewhere Classified (1799)")]
        MCC_1799,

        /// <summary>
        /// The ordinal here is 11. This member shows how Enum.Parse treats digit strings.
        /// Enum.Parse&lt;MCCCode&gt;("0011") succeeds and returns MCC_2741, because a numeric
        /// string is read as an underlying value and not as a code. Likewise
        /// Enum.Parse&lt;MCCCode&gt;("0742") parses to 742, which is the ordinal of MCC_6300, so it
        /// returns the insurance code rather than MCC_0742. To map a wire code to a member, match
        /// against the EnumMember strings or against "MCC_" plus the code.
        /// </summary>
        [EnumMember(Value = "2741")]
        [Description("Miscellaneous Publishing and Printing Services (2741)")]
        MCC_2741,

        /// <summary>
        /// Several descriptions end their text with "(Business to Business MCC)" before the code in
        /// parentheses. A label therefore can hold two parenthesized groups. Code that extracts the
        /// number from a Description must take the last group, here "(2791)", rather than the first
        /// "(" it finds. Otherwise it reads "Business to Business MCC" as the code.
        /// </summary>
        [EnumMember(Value = "2791")]
        [Description("Typesetting, Plate Making and Related Services (Business to Business MCC) (2791)")]
        MCC_2791,

        /// <summary>
        /// The ordinal is 13. Ordinals run in declaration order, and Enum.GetValues returns members
        /// sorted by underlying value, so it lists them in the order written here. A dropdown built
        /// from GetValues shows this member fourteenth. Reordering lines in this file reorders such
        /// lists, and it changes any integer already stored for a member.
        /// </summary>
        [EnumMember(Value = "2842")]
        [Description("Specialty Cleaning, Polishing and Sanitation Preparations (Business to Business MCC) (2842)")]
        MCC_2842,

        [EnumMember(Value = "3000")]
        [Description("United Airlines\u00A0 (3000)")]
        MCC_3000,

        [EnumMember(Value = "3001")]
        [Description("American Airlines\u00A0 (3001)")]
        MCC_3001,

        [EnumMember(Value = "3002")]
        [Description("Pan American (3002)")]
        MCC_3002,

        [EnumMember(Value = "3003")]
        [Description("Eurofly Airlines (3003)")]
        MCC_3003,

        [EnumMember(Value = "3004")]
        [Description("Dragon Airlines (3004)")]
        MCC_3004,

        [EnumMember(Value = "3005")]
        [Description("British Airways\u00A0 (3005)")]
        MCC_3005,

        [EnumMember(Value = "3006")]
        [Description("Japan Air Lines\u00A0 (3006)")]
        MCC_3006,

        [EnumMember(Value = "3007")]
        [Description("Air France (3007)")]
        MCC_3007,

        [EnumMember(Value = "3008")]
        [Description("Lufthansa (3008)")]
        MCC_3008,

        [EnumMember(Value = "3009")]
        [Description("Air Canada (3009)")]
        MCC_3009,

        [EnumMember(Value = "3010")]
        [Description("KLM (3010)")]
        MCC_3010,

        [EnumMember(Value = "3011")]
        [Description("AeroFlot (3011)")]
        MCC_3011,

        [EnumMember(Value = "3012")]
        [Description("Qantas (3012)")]
        MCC_3012,

        [EnumMember(Value = "3013")]
        [Description("Alitalia (3013)")]
        MCC_3013,

        [EnumMember(Value = "3014")]
        [Description("Saudi Arabian Airlines (3014)")]
        MCC_3014,

        [EnumMember(Value = "3015")]
        [Description("SWISS (3015)")]
        MCC_3015,

        [EnumMember(Value = "3016")]
        [Description("SAS (3016)")]
        MCC_3016,

        [EnumMember(Value = "3017")]
        [Description("South African Airway\u00A0 (3017)")]
        MCC_3017,

        [EnumMember(Value = "3018")]
        [Description("Varig (Brazil) (3018)")]
        MCC_3018,

        /// <summary>
        /// There is no member for 3019: the list goes from MCC_3018 at ordinal 32 to MCC_3020 at
        /// ordinal 33. A loop that builds "MCC_" plus each number from 3000 to 3299 and calls
        /// Enum.Parse on it throws on 3019. Enum.TryParse and Enum.IsDefined with the name string
        /// are the non-throwing ways to test a code that may be absent.
        /// </summary>
        [EnumMember(Value = "3020")]
        [Description("Air India (3020)")]
        MCC_3020,

        [EnumMember(Value = "3021")]
        [Description("Air Algerie (3021)")]
        MCC_3021,

        [EnumMember(Value = "3022")]
        [Description("PAL AIR (3022)")]
        MCC_3022,

        [EnumMember(Value = "3023")]
        [Description("Mexicana (3023)")]
        MCC_3023,

        [EnumMember(Value = "3024")]
        [Description("Pakistan International (3024)")]
        MCC_3024,

        [EnumMember(Value = "3025")]
        [Description("Air New Zealand Ltd.\u00A0 (3025)")]
        MCC_3025,

        [EnumMember(Value = "3026")]
        [Description("Emirates Airlines (3026)")]
        MCC_3026,

        [EnumMember(Value = "3027")]
        [Description("UTA/InterAir (3027)")]
        MCC_3027,

        [EnumMember(Value = "3028")]
        [Description("Air Malta (3028)")]
        MCC_3028,

        [EnumMember(Value = "3029")]
        [Description("SN Brussels Airlines - SN BRUSSELS (3029)")]
        MCC_3029,

        [EnumMember(Value = "3030")]
        [Description("Aerolineas Argentinas\u00A0 (3030)")]
        MCC_3030,

        [EnumMember(Value = "3031")]
        [Description("Olympic Airways (3031)")]
        MCC_3031,

        [EnumMember(Value = "3032")]
        [Description("El Al (3032)")]
        MCC_3032,

        [EnumMember(Value = "3033")]
        [Description("Ansett Airlines\u00A0 (3033)")]
        MCC_3033,

        /// <summary>
        /// The ordinal is 47. Because the numbers in names and EnumMember strings are written by
        /// hand, nothing in the compiler ties them together. Each entry keeps the same four digits
        /// in three places: the EnumMember Value, the end of the Description, and the member name.
        /// An edit that changes one of the three makes JSON, display text and ToString disagree for
        /// that member.
        /// </summary>
        [EnumMember(Value = "3034")]
        [Description("ETIHADAIR (3034)")]
        MCC_3034,

        [EnumMember(Value = "3035")]
        [Description("TAP (Portugal)\u00A0 (3035)")]
        MCC_3035,

        [EnumMember(Value = "3036")]
        [Description("VASP (Brazil) (3036)")]
        MCC_3036,

        [EnumMember(Value = "3037")]
        [Description("EgyptAir (3037)")]
        MCC_3037,

        [EnumMember(Value = "3038")]
        [Description("Kuwait Airways\u00A0 (3038)")]
        MCC_3038,

        [EnumMember(Value = "3039")]
        [Description("Avianca (3039)")]
        MCC_3039,

        [EnumMember(Value = "3040")]
        [Description("GulfAir (Bahrain) (3040)")]
        MCC_3040,

        [EnumMember(Value = "3041")]
        [Description("Balkan-Bulgarian (3041)")]
        MCC_3041,

        [EnumMember(Value = "3042")]
        [Description("FinnAir (3042)")]
        MCC_3042,

        [EnumMember(Value = "3043")]
        [Description("Aer Lingus (3043)")]
        MCC_3043,

        [EnumMember(Value = "3044")]
        [Description("Air Lanka (3044)")]
        MCC_3044,

        [EnumMember(Value = "3045")]
        [Description("Nigeria Airways (3045)")]
        MCC_3045,

        [EnumMember(Value = "3046")]
        [Description("Cruzeiro do Sul (Bra) (3046)")]
        MCC_3046,

        [EnumMember(Value = "3047")]
        [Description("THY (Turkey) (3047)")]
        MCC_3047,

        /// <summary>
        /// In this label the non-breaking space stands directly before "(3048)" with no ordinary
        /// space. Splitting on " (" with a normal space finds no separator here and returns the
        /// whole label as one piece. Searching for the last '(' and reading up to ')' gives "3048"
        /// for this entry and for the entries that use an ordinary space.
        /// </summary>
        [EnumMember(Value = "3048")]
        [Description("Royal Air Maroc\u00A0(3048)")]
        MCC_3048,

        [EnumMember(Value = "3049")]
        [Description("Tunis Air (3049)")]
        MCC_3049,

        [EnumMember(Value = "3050")]
        [Description("Icelandair (3050)")]
        MCC_3050,

        [EnumMember(Value = "3051")]
        [Description("Austrian Airlines\u00A0 (3051)")]
        MCC_3051,

        [EnumMember(Value = "3052")]
        [Description("LANAIR (3052)")]
        MCC_3052,

        [EnumMember(Value = "3053")]
        [Description("AVIACO (Spain)\u00A0(3053)")]
        MCC_3053,

        [EnumMember(Value = "3054")]
        [Description("Ladeco (Chile) (3054)")]
        MCC_3054,

        [EnumMember(Value = "3055")]
        [Description("LAB (Bolivia) (3055)")]
        MCC_3055,

        [EnumMember(Value = "3056")]
        [Description("JetAir (3056)")]
        MCC_3056,

        /// <summary>
        /// This description uses an en dash (U+2013) rather than the ASCII hyphen used elsewhere,
        /// for example in the 3029 label. Splitting labels on "-" or matching " - " does not find a
        /// separator in this one. The same dash appears in the 5815 to 5817 digital-goods labels
        /// further down.
        /// </summary>
        [EnumMember(Value = "3057")]
        [Description("Virgin America – VIR AMER (3057)")]
        MCC_3057,

        [EnumMember(Value = "3058")]
        [Description("Delta (3058)")]
        MCC_3058,

        [EnumMember(Value = "3059")]
        [Description("DBA Airlines-DBA AIR (3059)")]
        MCC_3059,

        [EnumMember(Value = "3060")]
        [Description("NWA Air (3060)")]
        MCC_3060,

        [EnumMember(Value = "3061")]
        [Description("Continental (3061)")]
        MCC_3061,

        [EnumMember(Value = "3062")]
        [Description("Hapag-Lloyd Express - HLX (3062)")]
        MCC_3062,

        [EnumMember(Value = "3063")]
        [Description("US Airways (3063)")]
        MCC_3063,

        [EnumMember(Value = "3064")]
        [Description("Adria Airways (3064)")]
        MCC_3064,

        [EnumMember(Value = "3065")]
        [Description("Airinter (AirInternational) (3065)")]
        MCC_3065,

        [EnumMember(Value = "3066")]
        [Description("Southwest (3066)")]
        MCC_3066,

        /// <summary>
        /// No member exists for 3067: the list steps from MCC_3066 at ordinal 79 to MCC_3068 at
        /// ordinal 80. A code received from outside that is not listed cannot be represented
        /// without an undefined cast. Its JSON string has no EnumMember to match, so whether
        /// deserialization fails or not depends on the converter, not on this type.
        /// </summary>
        [EnumMember(Value = "3068")]
        [Description("AIR STANA (3068)")]
        MCC_3068,

        [EnumMember(Value = "3069")]
        [Description("Sun Country Air (3069)")]
        MCC_3069,

        [EnumMember(Value = "3070")]
        [Description("Pacific Southwest Airlines (PSA) (3070)")]
        MCC_3070,

        [EnumMember(Value = "3071")]
        [Description("Air British Columbia\u00A0 (3071)")]
        MCC_3071,

        [EnumMember(Value = "3072")]
        [Description("CEBU PAC (3072)")]
        MCC_3072,

        [EnumMember(Value = "3073")]
        [Description("Air Cal (3073)")]
        MCC_3073,

        [EnumMember(Value = "3075")]
        [Description("Singapore Airlines (3075)")]
        MCC_3075,

        [EnumMember(Value = "3076")]
        [Description("Aeromexico (3076)")]
        MCC_3076,

        [EnumMember(Value = "3077")]
        [Description("Thai Airways (3077)")]
        MCC_3077,

        [EnumMember(Value = "3078")]
        [Description("China Airlines (3078)")]
        MCC_3078,

        [EnumMember(Value = "3079")]
        [Description("Jetstar Airways - Jetstar (3079)")]
        MCC_3079,

        /// <summary>
        /// The list skips 3074, 3080 and 3081 around here, and MCC_3082 sits at ordinal 91. The
        /// ordinal gap between neighbours is always exactly one while the code gap varies.
        /// Arithmetic on the enum, such as value + 1, therefore moves to the next declared member
        /// and not to the next code number.
        /// </summary>
        [EnumMember(Value = "3082")]
        [Description("Korean Airlines (3082)")]
        MCC_3082,

        [EnumMember(Value = "3083")]
        [Description("Air Afrique (3083)")]
        MCC_3083,

        [EnumMember(Value = "3084")]
        [Description("Eva Airlines (3084)")]
        MCC_3084,

        [EnumMember(Value = "3085")]
        [Description("Midwest Express Airlines, Inc (3085)")]
        MCC_3085,

        [EnumMember(Value = "3087")]
        [Description("Metro Airlines (3087)")]
        MCC_3087,

        [EnumMember(Value = "3089")]
        [Description("Tans Saero (3089)")]
        MCC_3089,

        [EnumMember(Value = "3090")]
        [Description("Uni Airways (3090)")]
        MCC_3090,

        [EnumMember(Value = "3094")]
        [Description("Zambia Airways (3094)")]
        MCC_3094,

        [EnumMember(Value = "3096")]
        [Description("Air Zimbabwe (3096)")]
        MCC_3096,

        [EnumMember(Value = "3097")]
        [Description("Spanair (abbreviation: SPANAIR) (3097)")]
        MCC_3097,

        [EnumMember(Value = "3098")]
        [Description("Asiana Airlines (3098)")]
        MCC_3098,

        [EnumMember(Value = "3099")]
        [Description("Cathay Pacific (3099)")]
        MCC_3099,

        [EnumMember(Value = "3100")]
        [Description("Malaysian Airline Sys (3100)")]
        MCC_3100,

        [EnumMember(Value = "3102")]
        [Description("Iberia (3102)")]
        MCC_3102,

        [EnumMember(Value = "3103")]
        [Description("Garuda (Indonesia) (3103)")]
        MCC_3103,

        [EnumMember(Value = "3105")]
        [Description("Piedmont (3105)")]
        MCC_3105,

        [EnumMember(Value = "3106")]
        [Description("Braathens S.A.F.E. (Norway)\u00A0 (3106)")]
        MCC_3106,

        /// <summary>
        /// The ordinal is 108. A range test such as x &gt;= MCCCode.MCC_3000 &amp;&amp; x &lt;=
        /// MCCCode.MCC_3299 compares ordinals 14 and 205. It selects exactly the members declared
        /// between those two lines, whatever their codes are. It stays correct only while the
        /// per-carrier entries are kept together in this block. A 3xxx member added elsewhere would
        /// fall outside the test.
        /// </summary>
        [EnumMember(Value = "3111")]
        [Description("British Midland (3111)")]
        MCC_3111,

        [EnumMember(Value = "3112")]
        [Description("Windward Island (3112)")]
        MCC_3112,

        [EnumMember(Value = "3117")]
        [Description("Venezolana Int de Aviacion\u00A0 (3117)")]
        MCC_3117,

        [EnumMember(Value = "3125")]
        [Description("Tan Airlines (3125)")]
        MCC_3125,

        [EnumMember(Value = "3127")]
        [Description("Taca International (3127)")]
        MCC_3127,

        [EnumMember(Value = "3129")]
        [Description("Surinam Airways (3129)")]
        MCC_3129,

        [EnumMember(Value = "3130")]
        [Description("Sunworld International Airways (3130)")]
        MCC_3130,

        [EnumMember(Value = "3131")]
        [Description("VLM Air (3131)")]
        MCC_3131,

        [EnumMember(Value = "3132")]
        [Description("Frontier Airlines (3132)")]
        MCC_3132,

        [EnumMember(Value = "3135")]
        [Description("Sudan Airlines (3135)")]
        MCC_3135,

        [EnumMember(Value = "3136")]
        [Description("Qatar Air (3136)")]
        MCC_3136,

        [EnumMember(Value = "3141")]
        [Description("Seair Alaska (3141)")]
        MCC_3141,

        [EnumMember(Value = "3144")]
        [Description("Virgin Atlantic (3144)")]
        MCC_3144,

        [EnumMember(Value = "3146")]
        [Description("Luxair (3146)")]
        MCC_3146,

        [EnumMember(Value = "3148")]
        [Description("Air Littoral SA (3148)")]
        MCC_3148,

        [EnumMember(Value = "3151")]
        [Description("Air Laire (3151)")]
        MCC_3151,

        [EnumMember(Value = "3156")]
        [Description("Go Fly (3156)")]
        MCC_3156,

        [EnumMember(Value = "3159")]
        [Description("PBA-Provincetwn-Bstn Air (3159)")]
        MCC_3159,

        [EnumMember(Value = "3161")]
        [Description("All Nippon Airways\u00A0 (3161)")]
        MCC_3161,

        [EnumMember(Value = "3164")]
        [Description("Norontair (3164)")]
        MCC_3164,

        [EnumMember(Value = "3167")]
        [Description("Aero Continente - AEROCONTINENTE (3167)")]
        MCC_3167,

        [EnumMember(Value = "3171")]
        [Description("Canadian Airlines\u00A0 (3171)")]
        MCC_3171,

        [EnumMember(Value = "3172")]
        [Description("Nation Air (3172)")]
        MCC_3172,

        [EnumMember(Value = "3174")]
        [Description("JetBlue Airways (3174)")]
        MCC_3174,

        [EnumMember(Value = "3175")]
        [Description("Middle East Air (3175)")]
        MCC_3175,

        [EnumMember(Value = "3177")]
        [Description("AirTran Airways (3177)")]
        MCC_3177,

        /// <summary>
        /// The ordinal is 134. Among the parenthesized parts of these labels, only the last group
        /// is the code. Others, as in "LOT (Poland)" and the country notes in many nearby entries,
        /// are part of the name. A regular expression anchored to the end, such as \((\d{4})\)$,
        /// picks out the code reliably for these labels.
        /// </summary>
        [EnumMember(Value = "3178")]
        [Description("Mesa Air (3178)")]
        MCC_3178,

        [EnumMember(Value = "3180")]
        [Description("Westjet Airlines-WESTJET (3180)")]
        MCC_3180,

        [EnumMember(Value = "3181")]
        [Description("Malev Hungarian Airlines (3181)")]
        MCC_3181,

        [EnumMember(Value = "3182")]
        [Description("LOT (Poland) (3182)")]
        MCC_3182,

        [EnumMember(Value = "3183")]
        [Description("Oman Aviation - OMAN AIR (3183)")]
        MCC_3183,

        [EnumMember(Value = "3184")]
        [Description("LIAT (3184)")]
        MCC_3184,

        [EnumMember(Value = "3185")]
        [Description("LAV (Venezuela) (3185)")]
        MCC_3185,

        [EnumMember(Value = "3186")]
        [Description("LAP (Paraguay) (3186)")]
        MCC_3186,

        [EnumMember(Value = "3187")]
        [Description("LACSA (Costa Rica)\u00A0 (3187)")]
        MCC_3187,

        [EnumMember(Value = "3188")]
        [Description("Virgin Express - VIR EXP (3188)")]
        MCC_3188,

        [EnumMember(Value = "3190")]
        [Description("Jugoslav Air (3190)")]
        MCC_3190,

        [EnumMember(Value = "3191")]
        [Description("Island Airlines (3191)")]
        MCC_3191,

        [EnumMember(Value = "3193")]
        [Description("Indian Airlines (3193)")]
        MCC_3193,

        [EnumMember(Value = "3195")]
        [Description("Holiday Airlines (3195)")]
        MCC_3195,

        [EnumMember(Value = "3196")]
        [Description("Hawaiian Air (3196)")]
        MCC_3196,

        [EnumMember(Value = "3197")]
        [Description("Havasu Airlines (3197)")]
        MCC_3197,

        [EnumMember(Value = "3198")]
        [Description("Harbor Airlines (3198)")]
        MCC_3198,

        [EnumMember(Value = "3199")]
        [Description("Servicios Aereos Militares (3199)")]
        MCC_3199,

        [EnumMember(Value = "3200")]
        [Description("Guyana Airways (3200)")]
        MCC_3200,

        [EnumMember(Value = "3204")]
        [Description("Freedom Airlines (3204)")]
        MCC_3204,

        /// <summary>
        /// This label has three parenthesized groups, "(Abbr: China East Air)" being one, before
        /// "(3206)". It is the clearest case where taking the first '(' returns the wrong text. The
        /// ordinal here is 154.
        /// </summary>
        [EnumMember(Value = "3206")]
        [Description("China Eastern Airlines (Abbr: China East Air) (3206)")]
        MCC_3206,

        [EnumMember(Value = "3207")]
        [Description("Empresa Ecuatoriana (3207)")]
        MCC_3207,

        [EnumMember(Value = "3211")]
        [Description("Norwegian Air Shuttle - NORWEGIANAIR (3211)")]
        MCC_3211,

        [EnumMember(Value = "3212")]
        [Description("Dominicana de Aviacion (3212)")]
        MCC_3212,

        [EnumMember(Value = "3213")]
        [Description("Malmo Aviation - MALMO AV (3213)")]
        MCC_3213,

        [EnumMember(Value = "3217")]
        [Description("CSA-Ceskoslovenske Aeroln (3217)")]
        MCC_3217,

        [EnumMember(Value = "3219")]
        [Description("Copa (3219)")]
        MCC_3219,

        [EnumMember(Value = "3220")]
        [Description("Compania Faucett (3220)")]
        MCC_3220,

        [EnumMember(Value = "3221")]
        [Description("Transportes Aeros Mil\u00A0 (3221)")]
        MCC_3221,

        [EnumMember(Value = "3222")]
        [Description("Command Airways (3222)")]
        MCC_3222,

        [EnumMember(Value = "3223")]
        [Description("Comair (3223)")]
        MCC_3223,

        /// <summary>
        /// The non-breaking space in this label sits inside the name, between "Skyways" and "Air",
        /// not before the code. Normalizing only the character just before the parenthesis leaves
        /// this one. Replacing every U+00A0 with a space handles it. The ordinal is 165.
        /// </summary>
        [EnumMember(Value = "3226")]
        [Description("Skyways\u00A0 Air- SKYWAYS (3226)")]
        MCC_3226,

        [EnumMember(Value = "3228")]
        [Description("Cayman Airways (3228)")]
        MCC_3228,

        [EnumMember(Value = "3229")]
        [Description("SAETA (3229)")]
        MCC_3229,

        [EnumMember(Value = "3231")]
        [Description("SAHSA (3231)")]
        MCC_3231,

        [EnumMember(Value = "3234")]
        [Description("CARIBAIR (3234)")]
        MCC_3234,

        [EnumMember(Value = "3236")]
        [Description("Air Arabia Airlines - Air Arab (3236)")]
        MCC_3236,

        [EnumMember(Value = "3239")]
        [Description("Bar Harbor Airlines\u00A0 (3239)")]
        MCC_3239,

        [EnumMember(Value = "3240")]
        [Description("Bahamasair (3240)")]
        MCC_3240,

        [EnumMember(Value = "3241")]
        [Description("Aviateca (Guatemala)\u00A0 (3241)")]
        MCC_3241,

        [EnumMember(Value = "3242")]
        [Description("Avensa (3242)")]
        MCC_3242,

        [EnumMember(Value = "3243")]
        [Description("Austrian Air Service\u00A0 (3243)")]
        MCC_3243,

        [EnumMember(Value = "3245")]
        [Description("Easy Jet - EASYJET (3245)")]
        MCC_3245,

        [EnumMember(Value = "3246")]
        [Description("Ryan Air - RYANAIR (3246)")]
        MCC_3246,

        [EnumMember(Value = "3247")]
        [Description("Gol Airlines - GOL (3247)")]
        MCC_3247,

        [EnumMember(Value = "3248")]
        [Description("Tam Airlines - TAM (3248)")]
        MCC_3248,

        [EnumMember(Value = "3252")]
        [Description("ALM-Antilean Airlines (3252)")]
        MCC_3252,

        [EnumMember(Value = "3256")]
        [Description("Alaska Airlines Inc. (3256)")]
        MCC_3256,

        [EnumMember(Value = "3260")]
        [Description("Spirit Airlines - SPIRIT (3260)")]
        MCC_3260,

        [EnumMember(Value = "3261")]
        [Description("Air China (3261)")]
        MCC_3261,

        [EnumMember(Value = "3263")]
        [Description("Aero Servicio Carabobo (3263)")]
        MCC_3263,

        [EnumMember(Value = "3266")]
        [Description("Air Seychelles (3266)")]
        MCC_3266,

        [EnumMember(Value = "3267")]
        [Description("Air Panama International\u00A0 (3267)")]
        MCC_3267,

        [EnumMember(Value = "3268")]
        [Description("Air Pacific (3268)")]
        MCC_3268,

        [EnumMember(Value = "3275")]
        [Description("Air Nevada (3275)")]
        MCC_3275,

        [EnumMember(Value = "3276")]
        [Description("Air Midwest (3276)")]
        MCC_3276,

        [EnumMember(Value = "3277")]
        [Description("Air Madagascar (3277)")]
        MCC_3277,

        [EnumMember(Value = "3279")]
        [Description("Air LA (3279)")]
        MCC_3279,

        [EnumMember(Value = "3280")]
        [Description("Air Jamaica (3280)")]
        MCC_3280,

        [EnumMember(Value = "3282")]
        [Description("Air Djibouti (3282)")]
        MCC_3282,

        [EnumMember(Value = "3285")]
        [Description("AeroPeru (3285)")]
        MCC_3285,

        [EnumMember(Value = "3286")]
        [Description("Aero Nicaraguensis (3286)")]
        MCC_3286,

        [EnumMember(Value = "3287")]
        [Description("Aero Coach Aviation (3287)")]
        MCC_3287,

        [EnumMember(Value = "3291")]
        [Description("Ariana Afghan (3291)")]
        MCC_3291,

        [EnumMember(Value = "3292")]
        [Description("Cyprus Airways (3292)")]
        MCC_3292,

        [EnumMember(Value = "3293")]
        [Description("Ecuatoriana (3293)")]
        MCC_3293,

        [EnumMember(Value = "3294")]
        [Description("Ethiopian Airlines (3294)")]
        MCC_3294,

        [EnumMember(Value = "3295")]
        [Description("Kenya Airways (3295)")]
        MCC_3295,

        [EnumMember(Value = "3296")]
        [Description("Air Berlin-AIRBERLIN (3296)")]
        MCC_3296,

        [EnumMember(Value = "3297")]
        [Description("Tarom Romanian Air Transport (3297)")]
        MCC_3297,

        [EnumMember(Value = "3298")]
        [Description("Air Mauritius (3298)")]
        MCC_3298,

        /// <summary>
        /// This is the last member of the 3000 to 3299 block at ordinal 205. The block therefore
        /// holds 192 members, ordinals 14 through 205, out of the 300 numbers in that range.
        /// Counting members gives 192 and not 300.
        /// </summary>
        [EnumMember(Value = "3299")]
        [Description("Wideroe's Flyveselskap (3299)")]
        MCC_3299,

        /// <summary>
        /// The next block starts at 3351, ordinal 206, with nothing declared for 3300 to 3350. Code
        /// that derives a group from the first digits of the code must treat 33xx and 34xx as the
        /// same run of entries. The 3351 to 3441 members form one contiguous group of ordinals.
        /// </summary>
        [EnumMember(Value = "3351")]
        [Description("Affiliated Auto Rental (3351)")]
        MCC_3351,

        [EnumMember(Value = "3352")]
        [Description("American International (3352)")]
        MCC_3352,

        /// <summary>
        /// Many labels in this block end the name with U+00A0 followed by an ordinary space, as
        /// this one does. Rendering them shows an extra gap before the code. An exact match of the
        /// name part against text typed by a user fails unless non-breaking spaces are normalized
        /// first.
        /// </summary>
        [EnumMember(Value = "3353")]
        [Description("Brooks Rent a Car\u00A0 (3353)")]
        MCC_3353,

        [EnumMember(Value = "3354")]
        [Description("Action Auto Rental\u00A0 (3354)")]
        MCC_3354,

        [EnumMember(Value = "3355")]
        [Description("SIXT Car Rental (3355)")]
        MCC_3355,

        [EnumMember(Value = "3357")]
        [Description("Hertz (3357)")]
        MCC_3357,

        [EnumMember(Value = "3359")]
        [Description("Payless Car Rental\u00A0 (3359)")]
        MCC_3359,

        [EnumMember(Value = "3360")]
        [Description("Snappy Car Rental\u00A0 (3360)")]
        MCC_3360,

        [EnumMember(Value = "3361")]
        [Description("Airways Rent a Car\u00A0 (3361)")]
        MCC_3361,

        [EnumMember(Value = "3362")]
        [Description("Altra Auto Rental\u00A0 (3362)")]
        MCC_3362,

        [EnumMember(Value = "3364")]
        [Description("Agency Rent a Car\u00A0 (3364)")]
        MCC_3364,

        [EnumMember(Value = "3366")]
        [Description("Budget Rent a Car\u00A0 (3366)")]
        MCC_3366,

        [EnumMember(Value = "3368")]
        [Description("Holiday R-A-C (3368)")]
        MCC_3368,

        [EnumMember(Value = "3370")]
        [Description("Rent-a-Wreck (3370)")]
        MCC_3370,

        [EnumMember(Value = "3374")]
        [Description("Accent Rent-A-Car (3374)")]
        MCC_3374,

        [EnumMember(Value = "3376")]
        [Description("Ajax R-A-C (3376)")]
        MCC_3376,

        [EnumMember(Value = "3380")]
        [Description("Triangle Rent a Car\u00A0 (3380)")]
        MCC_3380,

        [EnumMember(Value = "3381")]
        [Description("Europ Car (3381)")]
        MCC_3381,

        [EnumMember(Value = "3385")]
        [Description("Tropical R-A-C\u00A0 (3385)")]
        MCC_3385,

        [EnumMember(Value = "3386")]
        [Description("Showcase Rental Cars (3386)")]
        MCC_3386,

        [EnumMember(Value = "3387")]
        [Description("Alamo Rent a Car\u00A0 (3387)")]
        MCC_3387,

        [EnumMember(Value = "3388")]
        [Description("Merchants Rent-A-Car, Inc (3388)")]
        MCC_3388,

        [EnumMember(Value = "3389")]
        [Description("Avis R-A-C (3389)")]
        MCC_3389,

        [EnumMember(Value = "3390")]
        [Description("Dollar R-A-C (3390)")]
        MCC_3390,

        [EnumMember(Value = "3391")]
        [Description("Europe by Car\u00A0 (3391)")]
        MCC_3391,

        [EnumMember(Value = "3393")]
        [Description("National Car Rental\u00A0 (3393)")]
        MCC_3393,

        [EnumMember(Value = "3394")]
        [Description("Kemwell Group R-A-C\u00A0 (3394)")]
        MCC_3394,

        [EnumMember(Value = "3395")]
        [Description("Thrify Car Rental\u00A0 (3395)")]
        MCC_3395,

        [EnumMember(Value = "3396")]
        [Description("Tilden R-A-C (3396)")]
        MCC_3396,

        [EnumMember(Value = "3398")]
        [Description("Econo Car R-A-C\u00A0 (3398)")]
        MCC_3398,

        [EnumMember(Value = "3400")]
        [Description("Auto Host Car Rentals (3400)")]
        MCC_3400,

        [EnumMember(Value = "3405")]
        [Description("Enterprise R-A-C\u00A0 (3405)")]
        MCC_3405,

        [EnumMember(Value = "3409")]
        [Description("General Rent-a-Car\u00A0 (3409)")]
        MCC_3409,

        /// <summary>
        /// The ordinal is 239. Reflection is the route to a Description:
        /// typeof(MCCCode).GetField(value.ToString()) finds the field named "MCC_3412", and
        /// GetCustomAttribute&lt;DescriptionAttribute&gt;() on it yields the label. For an
        /// undefined value, ToString gives a number, GetField returns null, and the lookup has no
        /// label to return.
        /// </summary>
        [EnumMember(Value = "3412")]
        [Description("A-1 R-A-C (3412)")]
        MCC_3412,

        [EnumMember(Value = "3420")]
        [Description("ANSA International\u00A0 (3420)")]
        MCC_3420,

        [EnumMember(Value = "3421")]
        [Description("Allstate Rent-a-Car\u00A0 (3421)")]
        MCC_3421,

        [EnumMember(Value = "3423")]
        [Description("Avcar Rent-a-Car\u00A0 (3423)")]
        MCC_3423,

        [EnumMember(Value = "3425")]
        [Description("Automate Rent-a-Car\u00A0 (3425)")]
        MCC_3425,

        [EnumMember(Value = "3427")]
        [Description("Avon Rent-a-Car\u00A0 (3427)")]
        MCC_3427,

        [EnumMember(Value = "3428")]
        [Description("Carey Rent-a-Car (3428)")]
        MCC_3428,

        [EnumMember(Value = "3429")]
        [Description("Insurance Rent-a-Car\u00A0 (3429)")]
        MCC_3429,

        [EnumMember(Value = "3430")]
        [Description("Major Rent-a-Car\u00A0 (3430)")]
        MCC_3430,

        [EnumMember(Value = "3431")]
        [Description("Replacement Rent-a-Car (3431)")]
        MCC_3431,

        [EnumMember(Value = "3432")]
        [Description("Reserve Rent-a-Car\u00A0 (3432)")]
        MCC_3432,

        [EnumMember(Value = "3433")]
        [Description("Ugly Duckling R-A-C\u00A0 (3433)")]
        MCC_3433,

        [EnumMember(Value = "3434")]
        [Description("USA Rent-a-Car\u00A0 (3434)")]
        MCC_3434,

        [EnumMember(Value = "3435")]
        [Description("Value Rent-a-Car\u00A0 (3435)")]
        MCC_3435,

        [EnumMember(Value = "3436")]
        [Description("Autohansa Rent-a-Car\u00A0 (3436)")]
        MCC_3436,

        [EnumMember(Value = "3438")]
        [Description("Interenet Rent-a-Car\u00A0 (3438)")]
        MCC_3438,

        [EnumMember(Value = "3439")]
        [Description("Millville Rent-a-Car (3439)")]
        MCC_3439,

        /// <summary>
        /// This member closes the 3351 to 3441 group at ordinal 256, so the group holds 51 members.
        /// The next line jumps to 3501, so nothing is declared for 3442 to 3500.
        /// </summary>
        [EnumMember(Value = "3441")]
        [Description("Advantage Rent A Car (3441)")]
        MCC_3441,

        /// <summary>
        /// The 3501 to 3831 block starts here at ordinal 257. Like the carrier block, it lists one
        /// code per named merchant, alongside the general lodging category MCC_7011 declared much
        /// later. Picking between a specific member and the general one is up to the caller. This
        /// type just holds both as separate values.
        /// </summary>
        [EnumMember(Value = "3501")]
        [Description("Holiday Inns (3501)")]
        MCC_3501,

        [EnumMember(Value = "3502")]
        [Description("Best Western Hotels\u00A0 (3502)")]
        MCC_3502,

        [EnumMember(Value = "3503")]
        [Description("Sheraton (3503)")]
        MCC_3503,

        [EnumMember(Value = "3504")]
        [Description("Hilton (3504)")]
        MCC_3504,

        [EnumMember(Value = "3505")]
        [Description("Forte Hotels (3505)")]
        MCC_3505,

        [EnumMember(Value = "3506")]
        [Description("Golden Tulip Hotels\u00A0 (3506)")]
        MCC_3506,

        [EnumMember(Value = "3507")]
        [Description("Friendship Inns (3507)")]
        MCC_3507,

        [EnumMember(Value = "3508")]
        [Description("Quality Inns (3508)")]
        MCC_3508,

        [EnumMember(Value = "3509")]
        [Description("Marriott (3509)")]
        MCC_3509,

        [EnumMember(Value = "3510")]
        [Description("Days Inn Colonial Resort (3510)")]
        MCC_3510,

        [EnumMember(Value = "3511")]
        [Description("Arabella Hotels (3511)")]
        MCC_3511,

        [EnumMember(Value = "3512")]
        [Description("Intercontinental Hotels (3512)")]
        MCC_3512,

        [EnumMember(Value = "3513")]
        [Description("Westin (3513)")]
        MCC_3513,

        [EnumMember(Value = "3514")]
        [Description("Amerisuites (3514)")]
        MCC_3514,

        [EnumMember(Value = "3515")]
        [Description("Rodeway Inn (3515)")]
        MCC_3515,

        [EnumMember(Value = "3516")]
        [Description("LaQuinta Motor Inns (3516)")]
        MCC_3516,

        [EnumMember(Value = "3517")]
        [Description("Americana Hotels (3517)")]
        MCC_3517,

        [EnumMember(Value = "3518")]
        [Description("Sol Hotels (3518)")]
        MCC_3518,

        [EnumMember(Value = "3519")]
        [Description("Pullman International Hotels (3519)")]
        MCC_3519,

        [EnumMember(Value = "3520")]
        [Description("Meridien Hotels (3520)")]
        MCC_3520,

        [EnumMember(Value = "3521")]
        [Description("Royal Lahaina Resort (3521)")]
        MCC_3521,

        [EnumMember(Value = "3522")]
        [Description("Tokyo Group (3522)")]
        MCC_3522,

        [EnumMember(Value = "3523")]
        [Description("Peninsula Hotels (3523)")]
        MCC_3523,

        [EnumMember(Value = "3524")]
        [Description("WelcomGroup Hotels (3524)")]
        MCC_3524,

        [EnumMember(Value = "3525")]
        [Description("Dunfey Hotels (3525)")]
        MCC_3525,

        [EnumMember(Value = "3526")]
        [Description("Prince Hotels (3526)")]
        MCC_3526,

        [EnumMember(Value = "3527")]
        [Description("Downtowner Passport (3527)")]
        MCC_3527,

        [EnumMember(Value = "3528")]
        [Description("Red Lion Inns (3528)")]
        MCC_3528,

        [EnumMember(Value = "3529")]
        [Description("CP (Canadian Pacific)\u00A0 (3529)")]
        MCC_3529,

        [EnumMember(Value = "3530")]
        [Description("Renaissance Hotels (3530)")]
        MCC_3530,

        [EnumMember(Value = "3531")]
        [Description("Kauai Coconut Beach Resort (3531)")]
        MCC_3531,

        [EnumMember(Value = "3532")]
        [Description("Royal Kona Resort (3532)")]
        MCC_3532,

        [EnumMember(Value = "3533")]
        [Description("Hotel Ibis (3533)")]
        MCC_3533,

        [EnumMember(Value = "3534")]
        [Description("Southern Pacific (3534)")]
        MCC_3534,

        [EnumMember(Value = "3535")]
        [Description("Hilton International\u00A0 (3535)")]
        MCC_3535,

        [EnumMember(Value = "3536")]
        [Description("AMFAC Hotels (3536)")]
        MCC_3536,

        [EnumMember(Value = "3537")]
        [Description("ANA Hotels (3537)")]
        MCC_3537,

        [EnumMember(Value = "3538")]
        [Description("Concorde Hotels (3538)")]
        MCC_3538,

        [EnumMember(Value = "3539")]
        [Description("Summerfield Suites Hotel (3539)")]
        MCC_3539,

        [EnumMember(Value = "3540")]
        [Description("Iberotel Hotels (3540)")]
        MCC_3540,

        [EnumMember(Value = "3541")]
        [Description("Hotel Okura (3541)")]
        MCC_3541,

        [EnumMember(Value = "3542")]
        [Description("Royal Hotels (3542)")]
        MCC_3542,

        [EnumMember(Value = "3543")]
        [Description("Four Seasons (3543)")]
        MCC_3543,

        [EnumMember(Value = "3544")]
        [Description("Cigna Hotels (3544)")]
        MCC_3544,

        [EnumMember(Value = "3545")]
        [Description("Shangri-La International (3545)")]
        MCC_3545,

        [EnumMember(Value = "3546")]
        [Description("Hotel Sierra (3546)")]
        MCC_3546,

        /// <summary>
        /// No member exists for 3547; MCC_3546 precedes this one, which has ordinal 303. A list
        /// built from a full range of codes gets one fewer entry than the numbers suggest. A lookup
        /// that assumes code minus 3501 plus 257 gives the ordinal goes wrong from here onward: for
        /// 3548 it yields 304 instead of 303.
        /// </summary>
        [EnumMember(Value = "3548")]
        [Description("Hotels Melia (3548)")]
        MCC_3548,

        [EnumMember(Value = "3549")]
        [Description("Auberge des Governeurs (3549)")]
        MCC_3549,

        [EnumMember(Value = "3550")]
        [Description("Regal 8 Inns (3550)")]
        MCC_3550,

        [EnumMember(Value = "3551")]
        [Description("Mirage Hotel and Casino (3551)")]
        MCC_3551,

        [EnumMember(Value = "3552")]
        [Description("Coast Hotel (3552)")]
        MCC_3552,

        [EnumMember(Value = "3553")]
        [Description("Park Inn by Radisson (3553)")]
        MCC_3553,

        [EnumMember(Value = "3554")]
        [Description("Pinehurst Resort (3554)")]
        MCC_3554,

        [EnumMember(Value = "3555")]
        [Description("Treasure Island Hotel and Casino (3555)")]
        MCC_3555,

        [EnumMember(Value = "3556")]
        [Description("Barton Creek Resort (3556)")]
        MCC_3556,

        [EnumMember(Value = "3557")]
        [Description("Manhattan East Suite Hotels (3557)")]
        MCC_3557,

        [EnumMember(Value = "3558")]
        [Description("Jolly Hotels (3558)")]
        MCC_3558,

        [EnumMember(Value = "3559")]
        [Description("Candlewood Suites (3559)")]
        MCC_3559,

        [EnumMember(Value = "3560")]
        [Description("Aladdin Resort and Casino (3560)")]
        MCC_3560,

        [EnumMember(Value = "3561")]
        [Description("Golden Nugget (3561)")]
        MCC_3561,

        [EnumMember(Value = "3562")]
        [Description("Comfort Inns (3562)")]
        MCC_3562,

        [EnumMember(Value = "3563")]
        [Description("Journey's End Motels (3563)")]
        MCC_3563,

        [EnumMember(Value = "3564")]
        [Description("Sam's Town Hotel and Casino\u00A0 (3564)")]
        MCC_3564,

        [EnumMember(Value = "3565")]
        [Description("Relax Inns (3565)")]
        MCC_3565,

        [EnumMember(Value = "3566")]
        [Description("Garden Place Hotel (3566)")]
        MCC_3566,

        [EnumMember(Value = "3567")]
        [Description("Soho Grand Hotel (3567)")]
        MCC_3567,

        [EnumMember(Value = "3568")]
        [Description("Ladbroke Hotels (3568)")]
        MCC_3568,

        [EnumMember(Value = "3569")]
        [Description("Tribeca Grand Hotel (3569)")]
        MCC_3569,

        [EnumMember(Value = "3570")]
        [Description("Forum Hotels (3570)")]
        MCC_3570,

        [EnumMember(Value = "3571")]
        [Description("Grand Wailea Resort (3571)")]
        MCC_3571,

        [EnumMember(Value = "3572")]
        [Description("Miyako Hotel (3572)")]
        MCC_3572,

        [EnumMember(Value = "3573")]
        [Description("Sandman Hotels (3573)")]
        MCC_3573,

        [EnumMember(Value = "3574")]
        [Description("Venture Inn (3574)")]
        MCC_3574,

        [EnumMember(Value = "3575")]
        [Description("Vagabond Hotels (3575)")]
        MCC_3575,

        [EnumMember(Value = "3576")]
        [Description("La Quinta Resort (3576)")]
        MCC_3576,

        [EnumMember(Value = "3577")]
        [Description("Mandarin Oriental Hotel\u00A0 (3577)")]
        MCC_3577,

        [EnumMember(Value = "3578")]
        [Description("Frankenmuth Bavarian (3578)")]
        MCC_3578,

        [EnumMember(Value = "3579")]
        [Description("Hotel Mercure (3579)")]
        MCC_3579,

        [EnumMember(Value = "3580")]
        [Description("Hotel Del Coronado (3580)")]
        MCC_3580,

        [EnumMember(Value = "3581")]
        [Description("Delta Hotels (3581)")]
        MCC_3581,

        [EnumMember(Value = "3582")]
        [Description("California Hotel and Casino\u00A0 (3582)")]
        MCC_3582,

        /// <summary>
        /// The ordinal is 338. Several labels in this block name related merchants, as this one and
        /// the later 3649 do, but each code is a distinct member. Equality on MCCCode compares the
        /// integers, so the two never compare equal even where their labels overlap.
        /// </summary>
        [EnumMember(Value = "3583")]
        [Description("Radisson BLU (3583)")]
        MCC_3583,

        [EnumMember(Value = "3584")]
        [Description("Princess Hotels International (3584)")]
        MCC_3584,

        [EnumMember(Value = "3585")]
        [Description("Hungar Hotels (3585)")]
        MCC_3585,

        [EnumMember(Value = "3586")]
        [Description("Sokos Hotels (3586)")]
        MCC_3586,

        [EnumMember(Value = "3587")]
        [Description("Doral Hotels (3587)")]
        MCC_3587,

        [EnumMember(Value = "3588")]
        [Description("Helmsley Hotels (3588)")]
        MCC_3588,

        [EnumMember(Value = "3589")]
        [Description("Doral Golf Resort (3589)")]
        MCC_3589,

        [EnumMember(Value = "3590")]
        [Description("Fairmont Hotel (3590)")]
        MCC_3590,

        [EnumMember(Value = "3591")]
        [Description("Sonesta Hotels (3591)")]
        MCC_3591,

        [EnumMember(Value = "3592")]
        [Description("Omni Hotels (3592)")]
        MCC_3592,

        [EnumMember(Value = "3593")]
        [Description("Cunard Hotels (3593)")]
        MCC_3593,

        [EnumMember(Value = "3594")]
        [Description("Arizona Biltmore (3594)")]
        MCC_3594,

        [EnumMember(Value = "3595")]
        [Description("Hospitality Inns (3595)")]
        MCC_3595,

        [EnumMember(Value = "3596")]
        [Description("Wynn Las Vegas (3596)")]
        MCC_3596,

        [EnumMember(Value = "3597")]
        [Description("Riverside Resort and Casino (3597)")]
        MCC_3597,

        [EnumMember(Value = "3598")]
        [Description("Regent International Hotels (3598)")]
        MCC_3598,

        [EnumMember(Value = "3599")]
        [Description("Pannonia Hotels (3599)")]
        MCC_3599,

        [EnumMember(Value = "3600")]
        [Description("Saddlebrook Resort - Tampa (3600)")]
        MCC_3600,

        [EnumMember(Value = "3601")]
        [Description("Trade Winds Resorts (3601)")]
        MCC_3601,

        [EnumMember(Value = "3602")]
        [Description("Hudson Hotel (3602)")]
        MCC_3602,

        [EnumMember(Value = "3603")]
        [Description("Noah's Hotel (3603)")]
        MCC_3603,

        [EnumMember(Value = "3604")]
        [Description("Hilton Garden Inn (3604)")]
        MCC_3604,

        [EnumMember(Value = "3605")]
        [Description("Jurys Doyle Hotel Group (3605)")]
        MCC_3605,

        [EnumMember(Value = "3606")]
        [Description("Jefferson Hotel (3606)")]
        MCC_3606,

        [EnumMember(Value = "3607")]
        [Description("Fountainebleau Resort (3607)")]
        MCC_3607,

        [EnumMember(Value = "3608")]
        [Description("Gaylord Opryland (3608)")]
        MCC_3608,

        [EnumMember(Value = "3609")]
        [Description("Gaylord Palms (3609)")]
        MCC_3609,

        [EnumMember(Value = "3610")]
        [Description("Gaylord Texan (3610)")]
        MCC_3610,

        [EnumMember(Value = "3611")]
        [Description("C MON INN (3611)")]
        MCC_3611,

        [EnumMember(Value = "3612")]
        [Description("Movenpick Hotels (3612)")]
        MCC_3612,

        [EnumMember(Value = "3613")]
        [Description("Microtel Inns & Suites (3613)")]
        MCC_3613,

        [EnumMember(Value = "3614")]
        [Description("Americinn (3614)")]
        MCC_3614,

        [EnumMember(Value = "3615")]
        [Description("Travelodge Motels (3615)")]
        MCC_3615,

        /// <summary>
        /// No member exists for 3616: MCC_3615 at ordinal 370 is followed by this member at 371.
        /// The block keeps one ordinal per declared code, so the offset between code and ordinal
        /// shifts again here.
        /// </summary>
        [EnumMember(Value = "3617")]
        [Description("America's Best Value Inn (3617)")]
        MCC_3617,

        [EnumMember(Value = "3618")]
        [Description("Great Wolf (3618)")]
        MCC_3618,

        [EnumMember(Value = "3619")]
        [Description("Aloft (3619)")]
        MCC_3619,

        [EnumMember(Value = "3620")]
        [Description("Binion's Horseshoe Club\u00A0 (3620)")]
        MCC_3620,

        [EnumMember(Value = "3621")]
        [Description("Extended Stay (3621)")]
        MCC_3621,

        [EnumMember(Value = "3622")]
        [Description("Merlin Hotel (3622)")]
        MCC_3622,

        [EnumMember(Value = "3623")]
        [Description("Dorint Hotels (3623)")]
        MCC_3623,

        [EnumMember(Value = "3624")]
        [Description("Lady Luck Hotel and Casino (3624)")]
        MCC_3624,

        [EnumMember(Value = "3625")]
        [Description("Hotel Universale (3625)")]
        MCC_3625,

        [EnumMember(Value = "3626")]
        [Description("Studio Plus (3626)")]
        MCC_3626,

        [EnumMember(Value = "3627")]
        [Description("Extended Stay America (3627)")]
        MCC_3627,

        [EnumMember(Value = "3628")]
        [Description("Excalibur Hotel and Casino (3628)")]
        MCC_3628,

        [EnumMember(Value = "3629")]
        [Description("Dan Hotels (3629)")]
        MCC_3629,

        [EnumMember(Value = "3630")]
        [Description("Extended Stay Deluxe (3630)")]
        MCC_3630,

        [EnumMember(Value = "3631")]
        [Description("Sleep Inn (3631)")]
        MCC_3631,

        [EnumMember(Value = "3632")]
        [Description("The Phoenician (3632)")]
        MCC_3632,

        [EnumMember(Value = "3633")]
        [Description("Rank Hotels (3633)")]
        MCC_3633,

        [EnumMember(Value = "3634")]
        [Description("Swissotel (3634)")]
        MCC_3634,

        [EnumMember(Value = "3635")]
        [Description("Reso Hotel (3635)")]
        MCC_3635,

        [EnumMember(Value = "3636")]
        [Description("Sarova Hotels (3636)")]
        MCC_3636,

        [EnumMember(Value = "3637")]
        [Description("Ramada Inns (3637)")]
        MCC_3637,

        [EnumMember(Value = "3638")]
        [Description("Howard Johnson (3638)")]
        MCC_3638,

        [EnumMember(Value = "3639")]
        [Description("Mount Charlotte Thistle\u00A0 (3639)")]
        MCC_3639,

        [EnumMember(Value = "3640")]
        [Description("Hyatt Motels (3640)")]
        MCC_3640,

        [EnumMember(Value = "3641")]
        [Description("Sofitel Hotels\u00A0 (3641)")]
        MCC_3641,

        [EnumMember(Value = "3642")]
        [Description("Novotel (3642)")]
        MCC_3642,

        [EnumMember(Value = "3643")]
        [Description("Steigenberger Hotels\u00A0 (3643)")]
        MCC_3643,

        [EnumMember(Value = "3644")]
        [Description("EconoLodges (3644)")]
        MCC_3644,

        [EnumMember(Value = "3645")]
        [Description("Queens Moat Houses\u00A0 (3645)")]
        MCC_3645,

        [EnumMember(Value = "3646")]
        [Description("Swallow Hotels\u00A0 (3646)")]
        MCC_3646,

        [EnumMember(Value = "3647")]
        [Description("Husa Hotels (3647)")]
        MCC_3647,

        [EnumMember(Value = "3648")]
        [Description("De Vere Hotels\u00A0 (3648)")]
        MCC_3648,

        [EnumMember(Value = "3649")]
        [Description("Radisson (3649)")]
        MCC_3649,

        [EnumMember(Value = "3650")]
        [Description("Red Roof Inns (3650)")]
        MCC_3650,

        [EnumMember(Value = "3651")]
        [Description("Imperial London Hotel (3651)")]
        MCC_3651,

        [EnumMember(Value = "3652")]
        [Description("Embassy Hotels\u00A0 (3652)")]
        MCC_3652,

        [EnumMember(Value = "3653")]
        [Description("Penta Hotels (3653)")]
        MCC_3653,

        [EnumMember(Value = "3654")]
        [Description("Loews Hotels (3654)")]
        MCC_3654,

        [EnumMember(Value = "3655")]
        [Description("Scandic Hotels (3655)")]
        MCC_3655,

        [EnumMember(Value = "3656")]
        [Description("Sara Hotels (3656)")]
        MCC_3656,

        [EnumMember(Value = "3657")]
        [Description("Oberoi Hotels (3657)")]
        MCC_3657,

        [EnumMember(Value = "3658")]
        [Description("New Otani Hotels (3658)")]
        MCC_3658,

        [EnumMember(Value = "3659")]
        [Description("Taj Hotels International\u00A0 (3659)")]
        MCC_3659,

        [EnumMember(Value = "3660")]
        [Description("Knights Inn (3660)")]
        MCC_3660,

        [EnumMember(Value = "3661")]
        [Description("Metropole Hotels (3661)")]
        MCC_3661,

        [EnumMember(Value = "3662")]
        [Description("Circus Circus Hotel and Casino (3662)")]
        MCC_3662,

        [EnumMember(Value = "3663")]
        [Description("Hoteles El Presidente (3663)")]
        MCC_3663,

        [EnumMember(Value = "3664")]
        [Description("Flag Inns (3664)")]
        MCC_3664,

        [EnumMember(Value = "3665")]
        [Description("Hampton Inn Hotels (3665)")]
        MCC_3665,

        [EnumMember(Value = "3666")]
        [Description("Stakis Hotels (3666)")]
        MCC_3666,

        [EnumMember(Value = "3667")]
        [Description("Luxor Hotel and Casino (3667)")]
        MCC_3667,

        [EnumMember(Value = "3668")]
        [Description("Maritim Hotels (3668)")]
        MCC_3668,

        [EnumMember(Value = "3669")]
        [Description("Eldorado Hotel and Casino (3669)")]
        MCC_3669,

        [EnumMember(Value = "3670")]
        [Description("Arcade Hotels (3670)")]
        MCC_3670,

        [EnumMember(Value = "3671")]
        [Description("Arctia Hotels (3671)")]
        MCC_3671,

        [EnumMember(Value = "3672")]
        [Description("Campanile Hotels (3672)")]
        MCC_3672,

        [EnumMember(Value = "3673")]
        [Description("IBUSZ Hotels (3673)")]
        MCC_3673,

        [EnumMember(Value = "3674")]
        [Description("Rantasipi Hotels (3674)")]
        MCC_3674,

        [EnumMember(Value = "3675")]
        [Description("Interhotel CEDOK (3675)")]
        MCC_3675,

        [EnumMember(Value = "3676")]
        [Description("Monte Carlo Hotel and Casino\u00A0 (3676)")]
        MCC_3676,

        [EnumMember(Value = "3677")]
        [Description("Climat de France Hotels\u00A0 (3677)")]
        MCC_3677,

        [EnumMember(Value = "3678")]
        [Description("Cumulus Hotels (3678)")]
        MCC_3678,

        [EnumMember(Value = "3679")]
        [Description("Silver Legacy Hotel and Casino (3679)")]
        MCC_3679,

        [EnumMember(Value = "3680")]
        [Description("Hoteis Othan (3680)")]
        MCC_3680,

        [EnumMember(Value = "3681")]
        [Description("Adams Mark Hotels (3681)")]
        MCC_3681,

        [EnumMember(Value = "3682")]
        [Description("Sahara Hotel and Casino (3682)")]
        MCC_3682,

        [EnumMember(Value = "3683")]
        [Description("Bradbury Suites (3683)")]
        MCC_3683,

        [EnumMember(Value = "3684")]
        [Description("Budget Hosts Inns\u00A0 (3684)")]
        MCC_3684,

        [EnumMember(Value = "3685")]
        [Description("Budgetel Hotels (3685)")]
        MCC_3685,

        [EnumMember(Value = "3686")]
        [Description("Suisse Chalet (3686)")]
        MCC_3686,

        [EnumMember(Value = "3687")]
        [Description("Clarion Hotels (3687)")]
        MCC_3687,

        [EnumMember(Value = "3688")]
        [Description("Compri Hotels (3688)")]
        MCC_3688,

        [EnumMember(Value = "3689")]
        [Description("Consort Hotels (3689)")]
        MCC_3689,

        [EnumMember(Value = "3690")]
        [Description("Courtyard Inns (3690)")]
        MCC_3690,

        [EnumMember(Value = "3691")]
        [Description("Dillon Inn (3691)")]
        MCC_3691,

        [EnumMember(Value = "3692")]
        [Description("Doubletree (3692)")]
        MCC_3692,

        [EnumMember(Value = "3693")]
        [Description("Drury Inn (3693)")]
        MCC_3693,

        [EnumMember(Value = "3694")]
        [Description("Economy Inns of America\u00A0 (3694)")]
        MCC_3694,

        [EnumMember(Value = "3695")]
        [Description("Embassy Suites (3695)")]
        MCC_3695,

        [EnumMember(Value = "3696")]
        [Description("Excel Inn (3696)")]
        MCC_3696,

        [EnumMember(Value = "3697")]
        [Description("Fairfield Hotels (3697)")]
        MCC_3697,

        [EnumMember(Value = "3698")]
        [Description("Harley Hotels (3698)")]
        MCC_3698,

        [EnumMember(Value = "3699")]
        [Description("Midway Motor Lodge (3699)")]
        MCC_3699,

        [EnumMember(Value = "3700")]
        [Description("Motel 6 (3700)")]
        MCC_3700,

        [EnumMember(Value = "3701")]
        [Description("La Mansion Del Rio (3701)")]
        MCC_3701,

        [EnumMember(Value = "3702")]
        [Description("The Registry Hotels (3702)")]
        MCC_3702,

        [EnumMember(Value = "3703")]
        [Description("Residence Inn (3703)")]
        MCC_3703,

        [EnumMember(Value = "3704")]
        [Description("Royce Hotels (3704)")]
        MCC_3704,

        [EnumMember(Value = "3705")]
        [Description("Sandman Inn (3705)")]
        MCC_3705,

        [EnumMember(Value = "3706")]
        [Description("Shilo Inn (3706)")]
        MCC_3706,

        [EnumMember(Value = "3707")]
        [Description("Shoney's Inn (3707)")]
        MCC_3707,

        [EnumMember(Value = "3708")]
        [Description("Virgin River Hotel and Casino (3708)")]
        MCC_3708,

        [EnumMember(Value = "3709")]
        [Description("Super 8 Motels (3709)")]
        MCC_3709,

        [EnumMember(Value = "3710")]
        [Description("The Ritz Carlton Hotels (3710)")]
        MCC_3710,

        /// <summary>
        /// This label ends with "(Australia) (3711)", and the 3664 entry has a similar name.
        /// Extracting the code must again take the last group. Comparing names without the
        /// parenthesized qualifiers would make the two look alike, but as members they stay
        /// distinct. The ordinal is 465.
        /// </summary>
        [EnumMember(Value = "3711")]
        [Description("Flag Inns (Australia) (3711)")]
        MCC_3711,

        [EnumMember(Value = "3712")]
        [Description("Buffalo Bill's Hotel and Casino (3712)")]
        MCC_3712,

        [EnumMember(Value = "3713")]
        [Description("Quality Pacific Hotel (3713)")]
        MCC_3713,

        [EnumMember(Value = "3714")]
        [Description("Four Seasons Hotels-Austr (3714)")]
        MCC_3714,

        [EnumMember(Value = "3715")]
        [Description("Fairfield Inn (3715)")]
        MCC_3715,

        [EnumMember(Value = "3716")]
        [Description("Carlton Hotels (3716)")]
        MCC_3716,

        [EnumMember(Value = "3717")]
        [Description("City Lodge Hotels (3717)")]
        MCC_3717,

        [EnumMember(Value = "3718")]
        [Description("Karos Hotels (3718)")]
        MCC_3718,

        [EnumMember(Value = "3719")]
        [Description("Protea Hotels (3719)")]
        MCC_3719,

        [EnumMember(Value = "3720")]
        [Description("Southern Sun Hotels (3720)")]
        MCC_3720,

        [EnumMember(Value = "3721")]
        [Description("Hilton Conrad Hotels (3721)")]
        MCC_3721,

        [EnumMember(Value = "3722")]
        [Description("Wyndham Hotels (3722)")]
        MCC_3722,

        [EnumMember(Value = "3723")]
        [Description("Rica Hotels (3723)")]
        MCC_3723,

        [EnumMember(Value = "3724")]
        [Description("Inter Nor Hotels (3724)")]
        MCC_3724,

        [EnumMember(Value = "3725")]
        [Description("SeaPines Plantation (3725)")]
        MCC_3725,

        [EnumMember(Value = "3726")]
        [Description("Rio Suites (3726)")]
        MCC_3726,

        [EnumMember(Value = "3727")]
        [Description("Broadmoor Hotel (3727)")]
        MCC_3727,

        [EnumMember(Value = "3728")]
        [Description("Bally's Hotel and Casino (3728)")]
        MCC_3728,

        [EnumMember(Value = "3729")]
        [Description("John Ascuaga's Nugget (3729)")]
        MCC_3729,

        [EnumMember(Value = "3730")]
        [Description("MGM Grand Hotel (3730)")]
        MCC_3730,

        [EnumMember(Value = "3731")]
        [Description("Harrah's Hotels and Casinos (3731)")]
        MCC_3731,

        [EnumMember(Value = "3732")]
        [Description("Opryland Hotel (3732)")]
        MCC_3732,

        [EnumMember(Value = "3734")]
        [Description("Harvey/Bristol Hotels (3734)")]
        MCC_3734,

        [EnumMember(Value = "3735")]
        [Description("Master Economy Inns (3735)")]
        MCC_3735,

        [EnumMember(Value = "3736")]
        [Description("Colorado Belle/Edgewater Resort (3736)")]
        MCC_3736,

        [EnumMember(Value = "3737")]
        [Description("Riviera Hotel and Casino (3737)")]
        MCC_3737,

        [EnumMember(Value = "3738")]
        [Description("Tropicana Resort & Casino (3738)")]
        MCC_3738,

        [EnumMember(Value = "3739")]
        [Description("Woodside Hotels & Resorts (3739)")]
        MCC_3739,

        [EnumMember(Value = "3740")]
        [Description("Towneplace Suites (3740)")]
        MCC_3740,

        [EnumMember(Value = "3741")]
        [Description("Millennium Hotel (3741)")]
        MCC_3741,

        [EnumMember(Value = "3744")]
        [Description("Carefree Resorts (3744)")]
        MCC_3744,

        [EnumMember(Value = "3745")]
        [Description("St. Regis Hotel (3745)")]
        MCC_3745,

        [EnumMember(Value = "3746")]
        [Description("The Eliot Hotel (3746)")]
        MCC_3746,

        [EnumMember(Value = "3747")]
        [Description("ClubCorp/ClubResorts\u00A0 (3747)")]
        MCC_3747,

        [EnumMember(Value = "3748")]
        [Description("Wellesley Inns (3748)")]
        MCC_3748,

        [EnumMember(Value = "3749")]
        [Description("The Beverly Hills Hotel\u00A0 (3749)")]
        MCC_3749,

        [EnumMember(Value = "3750")]
        [Description("Crown Plaza Hotels (3750)")]
        MCC_3750,

        [EnumMember(Value = "3751")]
        [Description("Homewood Suites (3751)")]
        MCC_3751,

        [EnumMember(Value = "3752")]
        [Description("Peabody Hotels (3752)")]
        MCC_3752,

        [EnumMember(Value = "3753")]
        [Description("Greenbriar Resorts\u00A0 (3753)")]
        MCC_3753,

        [EnumMember(Value = "3754")]
        [Description("Amelia Island Plantation (3754)")]
        MCC_3754,

        [EnumMember(Value = "3755")]
        [Description("The Homestead (3755)")]
        MCC_3755,

        [EnumMember(Value = "3757")]
        [Description("Canyon Ranch (3757)")]
        MCC_3757,

        [EnumMember(Value = "3758")]
        [Description("Kahala Mandarion Oriental Hotel (3758)")]
        MCC_3758,

        [EnumMember(Value = "3759")]
        [Description("The Orchid at Mauna Lani\u00A0 (3759)")]
        MCC_3759,

        [EnumMember(Value = "3760")]
        [Description("Halekulani Hotel/Waikiki Parc\u00A0 (3760)")]
        MCC_3760,

        [EnumMember(Value = "3761")]
        [Description("Primadonna Hotel and Casino\u00A0 (3761)")]
        MCC_3761,

        [EnumMember(Value = "3762")]
        [Description("Whisky Pete's Hotel and Casino\u00A0 (3762)")]
        MCC_3762,

        [EnumMember(Value = "3763")]
        [Description("Chateau Elan Winery and Resort\u00A0 (3763)")]
        MCC_3763,

        [EnumMember(Value = "3764")]
        [Description("Beau Rivage Hotel and Casino\u00A0 (3764)")]
        MCC_3764,

        [EnumMember(Value = "3765")]
        [Description("Bellagio (3765)")]
        MCC_3765,

        [EnumMember(Value = "3766")]
        [Description("Fremont Hotel and Casino\u00A0 (3766)")]
        MCC_3766,

        [EnumMember(Value = "3767")]
        [Description("Main Street Hotel and Casino\u00A0 (3767)")]
        MCC_3767,

        [EnumMember(Value = "3768")]
        [Description("Silver Star Hotel and Casino\u00A0 (3768)")]
        MCC_3768,

        [EnumMember(Value = "3769")]
        [Description("Stratosphere Hotel and Casino (3769)")]
        MCC_3769,

        [EnumMember(Value = "3770")]
        [Description("SpringHill Suites (3770)")]
        MCC_3770,

        [EnumMember(Value = "3771")]
        [Description("Caesar's Resort (3771)")]
        MCC_3771,

        [EnumMember(Value = "3772")]
        [Description("Nemacolin Woodlands (3772)")]
        MCC_3772,

        [EnumMember(Value = "3773")]
        [Description("The Venetian Resort Hotel and Casino\u00A0 (3773)")]
        MCC_3773,

        [EnumMember(Value = "3774")]
        [Description("New York-New York Hotel and Casino (3774)")]
        MCC_3774,

        [EnumMember(Value = "3775")]
        [Description("Sands Resort (3775)")]
        MCC_3775,

        [EnumMember(Value = "3776")]
        [Description("Nevele Grande Resort and Country Club (3776)")]
        MCC_3776,

        [EnumMember(Value = "3777")]
        [Description("Mandalay Bay Resort (3777)")]
        MCC_3777,

        [EnumMember(Value = "3778")]
        [Description("Four Points Hotels (3778)")]
        MCC_3778,

        [EnumMember(Value = "3779")]
        [Description("W Hotels (3779)")]
        MCC_3779,

        [EnumMember(Value = "3780")]
        [Description("Disney Resorts (3780)")]
        MCC_3780,

        [EnumMember(Value = "3781")]
        [Description("Patricia Grand Resort Hotels (3781)")]
        MCC_3781,

        [EnumMember(Value = "3782")]
        [Description("Rosen Hotels & Resort (3782)")]
        MCC_3782,

        [EnumMember(Value = "3783")]
        [Description("Town and Country Resort and Convention Center (3783)")]
        MCC_3783,

        [EnumMember(Value = "3784")]
        [Description("First Hospitality Hotel (3784)")]
        MCC_3784,

        [EnumMember(Value = "3785")]
        [Description("Outrigger Hotels and Resorts (3785)")]
        MCC_3785,

        [EnumMember(Value = "3786")]
        [Description("Ohana Hotel of Hawaii (3786)")]
        MCC_3786,

        [EnumMember(Value = "3787")]
        [Description("Caribe Royale Resort Suites & Villas (3787)")]
        MCC_3787,

        [EnumMember(Value = "3788")]
        [Description("Ala Moana Hotel / Ala Moana Hotels (3788)")]
        MCC_3788,

        [EnumMember(Value = "3789")]
        [Description("Smugglers' Notch Resort (3789)")]
        MCC_3789,

        [EnumMember(Value = "3790")]
        [Description("Raffles Hotels (3790)")]
        MCC_3790,

        [EnumMember(Value = "3791")]
        [Description("Staybridge Suites (3791)")]
        MCC_3791,

        [EnumMember(Value = "3792")]
        [Description("Claridge Casino Hotel (3792)")]
        MCC_3792,

        [EnumMember(Value = "3793")]
        [Description("The Flamingo Hotels (3793)")]
        MCC_3793,

        [EnumMember(Value = "3794")]
        [Description("Grand Casino Hotels (3794)")]
        MCC_3794,

        [EnumMember(Value = "3795")]
        [Description("Paris Las Vegas Hotel (3795)")]
        MCC_3795,

        [EnumMember(Value = "3796")]
        [Description("Peppermill Hotel Casino (3796)")]
        MCC_3796,

        [EnumMember(Value = "3797")]
        [Description("Atlantic City Hilton (3797)")]
        MCC_3797,

        [EnumMember(Value = "3798")]
        [Description("Embassy Vacation Resort (3798)")]
        MCC_3798,

        [EnumMember(Value = "3799")]
        [Description("Hale Koa Hotel (3799)")]
        MCC_3799,

        [EnumMember(Value = "3800")]
        [Description("Homestead (3800)")]
        MCC_3800,

        [EnumMember(Value = "3801")]
        [Description("Wilderness Hotel and Golf Resort (3801)")]
        MCC_3801,

        [EnumMember(Value = "3802")]
        [Description("The Palace Hotel (3802)")]
        MCC_3802,

        /// <summary>
        /// The list jumps from 3802 to 3807 here, leaving 3803 to 3806 without members. The ordinal
        /// is 553, so MCC_3802 sits at 552 and the ordinals stay consecutive across the missing
        /// codes.
        /// </summary>
        [EnumMember(Value = "3807")]
        [Description("Element (3807)")]
        MCC_3807,

        [EnumMember(Value = "3808")]
        [Description("LXR\u00A0 (3808)")]
        MCC_3808,

        [EnumMember(Value = "3810")]
        [Description("La Costa Resort (3810)")]
        MCC_3810,

        [EnumMember(Value = "3811")]
        [Description("Premier Travel Inn (3811)")]
        MCC_3811,

        [EnumMember(Value = "3812")]
        [Description("Hyatt Place (3812)")]
        MCC_3812,

        [EnumMember(Value = "3813")]
        [Description("Hotel Indigo (3813)")]
        MCC_3813,

        [EnumMember(Value = "3814")]
        [Description("The Roosevelt Hotel NY (3814)")]
        MCC_3814,

        [EnumMember(Value = "3815")]
        [Description("Holiday Inn Nickelodeon (3815)")]
        MCC_3815,

        [EnumMember(Value = "3816")]
        [Description("Home2 Suites  (3816)")]
        MCC_3816,

        [EnumMember(Value = "3817")]
        [Description("Affinia (3817)")]
        MCC_3817,

        [EnumMember(Value = "3818")]
        [Description("Mainstay Suites (3818)")]
        MCC_3818,

        [EnumMember(Value = "3819")]
        [Description("Oxford Suites (3819)")]
        MCC_3819,

        [EnumMember(Value = "3820")]
        [Description("Jumeirah Essex House (3820)")]
        MCC_3820,

        [EnumMember(Value = "3821")]
        [Description("Caribe Royale (3821)")]
        MCC_3821,

        [EnumMember(Value = "3822")]
        [Description("Crossland (3822)")]
        MCC_3822,

        [EnumMember(Value = "3823")]
        [Description("Grand Sierra Resort (3823)")]
        MCC_3823,

        [EnumMember(Value = "3824")]
        [Description("Aria (3824)")]
        MCC_3824,

        [EnumMember(Value = "3825")]
        [Description("Vdara (3825)")]
        MCC_3825,

        [EnumMember(Value = "3826")]
        [Description("Autograph\u00A0 (3826)")]
        MCC_3826,

        [EnumMember(Value = "3827")]
        [Description("Galt House (3827)")]
        MCC_3827,

        [EnumMember(Value = "3828")]
        [Description("Cosmopolitan of Las Vegas (3828)")]
        MCC_3828,

        [EnumMember(Value = "3829")]
        [Description("Country Inn by Carlson (3829)")]
        MCC_3829,

        [EnumMember(Value = "3830")]
        [Description("Park Plaza Hotel (3830)")]
        MCC_3830,

        /// <summary>
        /// This is the last member of the 3501 to 3831 block at ordinal 576. The block holds 320
        /// members, ordinals 257 through 576.
        /// </summary>
        [EnumMember(Value = "3831")]
        [Description("Waldorf (3831)")]
        MCC_3831,

        /// <summary>
        /// General category codes start here at ordinal 577, after the per-merchant blocks. From
        /// here the list holds broad categories rather than single named merchants. A merchant
        /// therefore has exactly one of these values per field, and this type offers no way to mark
        /// a value as specific or general apart from its number.
        /// </summary>
        [EnumMember(Value = "4011")]
        [Description("Railroads (4011)")]
        MCC_4011,

        [EnumMember(Value = "4111")]
        [Description("Local and Suburban Commuter Passenger Transportation, including Ferries (4111)")]
        MCC_4111,

        [EnumMember(Value = "4112")]
        [Description("Passenger Rail (train) (4112)")]
        MCC_4112,

        [EnumMember(Value = "4119")]
        [Description("Ambulance Services (4119)")]
        MCC_4119,

        [EnumMember(Value = "4121")]
        [Description("Taxicabs and Limousines (4121)")]
        MCC_4121,

        [EnumMember(Value = "4131")]
        [Description("Bus Lines, includes Charters/Tour Buses (4131)")]
        MCC_4131,

        [EnumMember(Value = "4214")]
        [Description("Motor Freight Carriers and Trucking-Local and Long Distance, Moving & Storage Companies, and Local Delivery (4214)")]
        MCC_4214,

        /// <summary>
        /// The label ends with U+00A0 and an ordinary space before the code, like many entries in
        /// the earlier blocks. The ordinal is 584. Sorting labels alphabetically with an ordinal
        /// string comparer puts U+00A0 after all ASCII characters, so such labels can sort
        /// differently from ones that use a plain space.
        /// </summary>
        [EnumMember(Value = "4215")]
        [Description("Courier Services-Air and Ground, and Freight Forwarders\u00A0 (4215)")]
        MCC_4215,

        [EnumMember(Value = "4225")]
        [Description("Public Warehousing-Farm products, Refrigerated Goods, Household Goods, and Storage (4225)")]
        MCC_4225,

        [EnumMember(Value = "4411")]
        [Description("Steamship and Cruise Lines (4411)")]
        MCC_4411,

        [EnumMember(Value = "4457")]
        [Description("Boat Rentals and Leasing (4457)")]
        MCC_4457,

        [EnumMember(Value = "4468")]
        [Description("Marinas, Marine Service, and Supplies (4468)")]
        MCC_4468,

        /// <summary>
        /// This general air-carrier code has ordinal 589, far from the per-carrier members at 14 to
        /// 205. A check for air travel based on one ordinal range misses it, and a check on this
        /// member misses the per-carrier block. Callers have to test both if they want both.
        /// </summary>
        [EnumMember(Value = "4511")]
        [Description("Airlines and Air Carriers (4511)")]
        MCC_4511,

        [EnumMember(Value = "4582")]
        [Description("Airports, Flying Fields, and Airport Terminals\u00A0 (4582)")]
        MCC_4582,

        [EnumMember(Value = "4722")]
        [Description("Travel Agencies (4722)")]
        MCC_4722,

        /// <summary>
        /// The ordinal is 592. "(Germany Only)" in the label is text only; nothing in this type
        /// restricts where the value may be used. Any limit on use by region would have to come
        /// from code outside this enum.
        /// </summary>
        [EnumMember(Value = "4723")]
        [Description("Package Tour Operators (Germany Only) (4723)")]
        MCC_4723,

        [EnumMember(Value = "4761")]
        [Description("Telemarketing of Travel Related Services and Vitamins (4761)")]
        MCC_4761,

        [EnumMember(Value = "4784")]
        [Description("Bridge and Road Fees, Tolls (4784)")]
        MCC_4784,

        [EnumMember(Value = "4789")]
        [Description("Transportation Services-not elsewhere classified (4789)")]
        MCC_4789,

        [EnumMember(Value = "4812")]
        [Description("Telecommunication Equipment and Telephone Sales\u00A0 (4812)")]
        MCC_4812,

        [EnumMember(Value = "4813")]
        [Description("Special Telecom Merchant (4813)")]
        MCC_4813,

        /// <summary>
        /// This is one of the longest labels in the list, with a non-breaking space before the
        /// code. A UI that shows Description unclipped has to allow for labels of this length.
        /// Truncating them cuts off the trailing "(4814)" code. The ordinal is 598.
        /// </summary>
        [EnumMember(Value = "4814")]
        [Description("Telecommunication Services, Including Local and Long Distance Calls, Credit Card Calls, Call Through Use of Magnetic-Strip-Reading Telephones, and Fax Services\u00A0 (4814)")]
        MCC_4814,

        [EnumMember(Value = "4815")]
        [Description("Monthly Summary Telephone Charges (4815)")]
        MCC_4815,

        /// <summary>
        /// The ordinal is 600. The label contains commas and the word "e-mail", so splitting a
        /// description on commas or hyphens to find parts breaks it into pieces. Only the final
        /// parenthesized group has a fixed form.
        /// </summary>
        [EnumMember(Value = "4816")]
        [Description("Computer Network/Information Services and other Online Services such as electronic bulletin board, e-mail, web site hosting services, or Internet access (4816)")]
        MCC_4816,

        [EnumMember(Value = "4821")]
        [Description("Telegraph Services (4821)")]
        MCC_4821,

        /// <summary>
        /// This is the first of several entries labelled "Quasi Cash"; the others are 6012, 6050,
        /// 6051 and 9754, spread across the list. The label is the only thing grouping them, so a
        /// filter for that kind must test the Description text or list the members. Ordinal 602
        /// sits nowhere near the others.
        /// </summary>
        [EnumMember(Value = "4829")]
        [Description("Quasi Cash - Money Transfer (4829)")]
        MCC_4829,

        [EnumMember(Value = "4899")]
        [Description("Cable, Satellite, and Other Pay Television and Radio Services (4899)")]
        MCC_4899,

        [EnumMember(Value = "4900")]
        [Description("Utilities-Electric, Gas, Water, and Sanitary (4900)")]
        MCC_4900,

        /// <summary>
        /// The wholesale 5xxx entries start here at ordinal 605, and most carry the "(Business to
        /// Business MCC)" suffix in the label. The 5045, 5047, 5111 and 5122 entries nearby do not.
        /// Testing for that kind of code by the label suffix gives a different set than testing by
        /// number range.
        /// </summary>
        [EnumMember(Value = "5013")]
        [Description("Motor Vehicle Supplies and New Parts (Business to Business MCC) (5013)")]
        MCC_5013,

        [EnumMember(Value = "5021")]
        [Description("Office Furniture (Business to Business MCC) (5021)")]
        MCC_5021,

        [EnumMember(Value = "5039")]
        [Description("Construction Materials Not Elsewhere Classified (Business to Business MCC) (5039)")]
        MCC_5039,

        [EnumMember(Value = "5044")]
        [Description("Photographic, Photocopy, Microfilm Equipment and Supplies (Business to Business MCC) (5044)")]
        MCC_5044,

        /// <summary>
        /// The ordinal is 606. This label has no "Business to Business" suffix while its neighbours
        /// do. The EnumMember string stays just "5045", so the JSON form is the same four-digit
        /// pattern either way.
        /// </summary>
        [EnumMember(Value = "5045")]
        [Description("Computers, Computer Peripheral Equipment, and Software\u00A0 (5045)")]
        MCC_5045,

        [EnumMember(Value = "5046")]
        [Description("Commercial Equipment Not Elsewhere Classified (Business to Business MCC) (5046)")]
        MCC_5046,

        [EnumMember(Value = "5047")]
        [Description("Dental/Laboratory/Medical/Ophthalmic Hospital Equipment and Supplies (5047)")]
        MCC_5047,

        [EnumMember(Value = "5051")]
        [Description("Metal Service Centers and Offices (Business to Business MCC) (5051)")]
        MCC_5051,

        [EnumMember(Value = "5065")]
        [Description("Electrical Parts and Equipment (Business to Business MCC)\u00A0 (5065)")]
        MCC_5065,

        [EnumMember(Value = "5072")]
        [Description("Hardware, Plumbing, Heat Equipment and Supplies (Business to Business MCC) (5072)")]
        MCC_5072,

        [EnumMember(Value = "5074")]
        [Description("Plumbing and Heating Equipment and Supplies (Business to Business MCC) (5074)")]
        MCC_5074,

        [EnumMember(Value = "5085")]
        [Description("Industrial Supplies Not Elsewhere Classified (Business to Business MCC) (5085)")]
        MCC_5085,

        [EnumMember(Value = "5094")]
        [Description("Precious Stones, Metals, Watches and Jewelry (Business to Business MCC) (5094)")]
        MCC_5094,

        [EnumMember(Value = "5099")]
        [Description("Durable Goods Not Elsewhere Classified (Business to Business MCC) (5099)")]
        MCC_5099,

        [EnumMember(Value = "5111")]
        [Description("Stationery, Office Supplies, and Printing and Writing Paper (5111)")]
        MCC_5111,

        [EnumMember(Value = "5122")]
        [Description("Drugs, Drug Proprietary's, and Druggists' Sundries (5122)")]
        MCC_5122,

        [EnumMember(Value = "5131")]
        [Description("Piece Goods, Notions and Other Dry Goods (Business to Business MCC) (5131)")]
        MCC_5131,

        [EnumMember(Value = "5137")]
        [Description("Men's, Women's and Children's Uniforms (Business to Business MCC) (5137)")]
        MCC_5137,

        [EnumMember(Value = "5139")]
        [Description("Commercial Footwear (Business to Business MCC) (5139)")]
        MCC_5139,

        [EnumMember(Value = "5169")]
        [Description("Chemicals and Allied Products Not Elsewhere Classified (Business to Business MCC) (5169)")]
        MCC_5169,

        [EnumMember(Value = "5172")]
        [Description("Petroleum and Products (Business to Business MCC) (5172)")]
        MCC_5172,

        [EnumMember(Value = "5192")]
        [Description("Books, Periodicals and Newspapers (Business to Business MCC) (5192)")]
        MCC_5192,

        [EnumMember(Value = "5193")]
        [Description("Florist Suppliers, Nursery Stock & Flowers (Business to Business MCC) (5193)")]
        MCC_5193,

        [EnumMember(Value = "5198")]
        [Description("Paints, Varnishes and Supplies (Business to Business MCC) (5198)")]
        MCC_5198,

        [EnumMember(Value = "5199")]
        [Description("Non-durable Goods Not Elsewhere Classified (Business to Business MCC) (5199)")]
        MCC_5199,

        [EnumMember(Value = "5200")]
        [Description("Home Supply Warehouse (5200)")]
        MCC_5200,

        [EnumMember(Value = "5211")]
        [Description("Lumber & Building Materials Stores (5211)")]
        MCC_5211,

        [EnumMember(Value = "5231")]
        [Description("Glass, Paint, and Wallpaper Stores (5231)")]
        MCC_5231,

        [EnumMember(Value = "5251")]
        [Description("Hardware Stores, Equipment Utilities Regulated (5251)")]
        MCC_5251,

        [EnumMember(Value = "5261")]
        [Description("Nurseries and Lawn and Garden Supply Stores\u00A0 (5261)")]
        MCC_5261,

        [EnumMember(Value = "5271")]
        [Description("Mobile Home Dealer (5271)")]
        MCC_5271,

        /// <summary>
        /// Retail store categories begin around here at ordinal 636. The members continue one per
        /// code, so a new code added to the 53xx range belongs between its neighbours. Adding it
        /// there shifts the ordinal of every member below it, including all later 5xxx through 9xxx
        /// entries.
        /// </summary>
        [EnumMember(Value = "5300")]
        [Description("Wholesale Club with or without membership fee\u00A0 (5300)")]
        MCC_5300,

        [EnumMember(Value = "5309")]
        [Description("Duty Free Stores (5309)")]
        MCC_5309,

        [EnumMember(Value = "5310")]
        [Description("Discount Store (5310)")]
        MCC_5310,

        [EnumMember(Value = "5311")]
        [Description("Department Stores (5311)")]
        MCC_5311,

        [EnumMember(Value = "5331")]
        [Description("Variety Stores (5331)")]
        MCC_5331,

        [EnumMember(Value = "5399")]
        [Description("Miscellaneous General Merchandise (5399)")]
        MCC_5399,

        [EnumMember(Value = "5411")]
        [Description("Grocery Stores and Supermarkets (5411)")]
        MCC_5411,

        [EnumMember(Value = "5422")]
        [Description("Freezer & Locker Meat Provisions (5422)")]
        MCC_5422,

        [EnumMember(Value = "5441")]
        [Description("Candy, Nut, and Confectionary Stores (5441)")]
        MCC_5441,

        [EnumMember(Value = "5451")]
        [Description("Dairy Product Stores (5451)")]
        MCC_5451,

        [EnumMember(Value = "5462")]
        [Description("Bakeries (5462)")]
        MCC_5462,

        [EnumMember(Value = "5499")]
        [Description("Miscellaneous Food Stores-Convenience Stores and Specialty Markets (5499)")]
        MCC_5499,

        /// <summary>
        /// The ordinal is 648. The 5511 and 5521 labels differ only in "(New and Used)" against
        /// "(Used)". They share the pattern "Sales, Service, Repairs, Parts, and Leasing", so a
        /// search on that text returns both members.
        /// </summary>
        [EnumMember(Value = "5511")]
        [Description("Car and Truck Dealers (New and Used)- Sales, Service, Repairs, Parts, and Leasing (5511)")]
        MCC_5511,

        [EnumMember(Value = "5521")]
        [Description("Car and Truck Dealers (Used)- Sales, Service, Repairs, Parts, and Leasing (5521)")]
        MCC_5521,

        [EnumMember(Value = "5532")]
        [Description("Automotive Tire Stores (5532)")]
        MCC_5532,

        [EnumMember(Value = "5531")]
        [Description("Auto and Home Supply Stores (5531)")]
        MCC_5531,

        [EnumMember(Value = "5533")]
        [Description("Automotive Parts and Accessories Stores (5533)")]
        MCC_5533,

        [EnumMember(Value = "5541")]
        [Description("Service Stations (with or without Ancillary Services) (5541)")]
        MCC_5541,

        /// <summary>
        /// The ordinal is 654. The member before it is 5541, with a different label, though both
        /// are fuel-related by description. A mapping keyed on MCCCode treats them as unrelated
        /// keys, so rules for one do not cover the other unless both are listed.
        /// </summary>
        [EnumMember(Value = "5542")]
        [Description("Automated Fuel Dispensers (5542)")]
        MCC_5542,

        [EnumMember(Value = "5551")]
        [Description("Boat Dealers (5551)")]
        MCC_5551,

        [EnumMember(Value = "5561")]
        [Description("Camper, Recreational and Utility Trailer Dealers (5561)")]
        MCC_5561,

        [EnumMember(Value = "5571")]
        [Description("Motorcycle Dealers (5571)")]
        MCC_5571,

        [EnumMember(Value = "5592")]
        [Description("Motor Home Dealers (5592)")]
        MCC_5592,

        [EnumMember(Value = "5598")]
        [Description("Snowmobile Dealers (5598)")]
        MCC_5598,

        [EnumMember(Value = "5599")]
        [Description("Miscellaneous Automotive, Aircraft, and Farm Equipment Dealers --Not Elsewhere Classified (5599)")]
        MCC_5599,

        [EnumMember(Value = "5611")]
        [Description("Men's & Boys' Clothing and Accessory Stores\u00A0 (5611)")]
        MCC_5611,

        [EnumMember(Value = "5621")]
        [Description("Women's Ready-to-Wear Stores (5621)")]
        MCC_5621,

        [EnumMember(Value = "5631")]
        [Description("Women's Accessory and Specialty Stores (5631)")]
        MCC_5631,

        [EnumMember(Value = "5641")]
        [Description("Children's and Infants' Wear Stores (5641)")]
        MCC_5641,

        [EnumMember(Value = "5651")]
        [Description("Family Clothing Stores (5651)")]
        MCC_5651,

        [EnumMember(Value = "5655")]
        [Description("Sports and Riding Apparel Stores (5655)")]
        MCC_5655,

        [EnumMember(Value = "5661")]
        [Description("Shoe Stores (5661)")]
        MCC_5661,

        [EnumMember(Value = "5681")]
        [Description("Furriers & Fur Shops (5681)")]
        MCC_5681,

        [EnumMember(Value = "5691")]
        [Description("Men's and Women's Clothing Stores (5691)")]
        MCC_5691,

        [EnumMember(Value = "5697")]
        [Description("Tailors, Seamstresses, Mending, Alterations\u00A0 (5697)")]
        MCC_5697,

        [EnumMember(Value = "5698")]
        [Description("Wig & Toupee Shops (5698)")]
        MCC_5698,

        [EnumMember(Value = "5699")]
        [Description("Miscellaneous Apparel and Accessory Stores (5699)")]
        MCC_5699,

        [EnumMember(Value = "5712")]
        [Description("Furniture, Home Furnishings, and Equipment Stores, except Appliances (5712)")]
        MCC_5712,

        [EnumMember(Value = "5713")]
        [Description("Floor coverings, Rugs (5713)")]
        MCC_5713,

        [EnumMember(Value = "5714")]
        [Description("Drapery, Window Covering, and Upholstery Stores (5714)")]
        MCC_5714,

        [EnumMember(Value = "5718")]
        [Description("Fireplaces, Fireplace Screens and Accessories Stores\u00A0 (5718)")]
        MCC_5718,

        [EnumMember(Value = "5719")]
        [Description("Miscellaneous Home Furnishing Specialty Stores (5719)")]
        MCC_5719,

        [EnumMember(Value = "5722")]
        [Description("Household Appliance Stores (5722)")]
        MCC_5722,

        [EnumMember(Value = "5732")]
        [Description("Electronics Stores (5732)")]
        MCC_5732,

        [EnumMember(Value = "5733")]
        [Description("Music Stores-Musical Instruments, Pianos, and Sheet Music (5733)")]
        MCC_5733,

        [EnumMember(Value = "5734")]
        [Description("Computer Software Stores (5734)")]
        MCC_5734,

        [EnumMember(Value = "5735")]
        [Description("Record Stores (5735)")]
        MCC_5735,

        [EnumMember(Value = "5811")]
        [Description("Caterers - Prepare & Delivery (5811)")]
        MCC_5811,

    [EnumMember(Value = "5812")]
    [Description("Eating Places and Restaurants (5812)")]
    MCC_5812,

        [EnumMember(Value = "5813")]
        [Description("Drinking Places (Alcoholic Beverages) - Bars, Taverns, Nightclubs, Cocktail Lounges, and Discotheques (5813)")]
        MCC_5813,

        [EnumMember(Value = "5814")]
        [Description("Quick Payment Service-Fast Food Restaurants (5814)")]
        MCC_5814,

        /// <summary>
        /// The ordinal is 687. This label and the next three have three ordinary spaces before the
        /// code, and this one and the next two use an en dash. Collapsing runs of whitespace before
        /// comparing labels makes them match a single-space form. The code in the final parentheses
        /// is still unaffected.
        /// </summary>
        [EnumMember(Value = "5815")]
        [Description("Digital Goods – Media, Books, Movies, Music   (5815)")]
        MCC_5815,

        [EnumMember(Value = "5816")]
        [Description("Digital Goods – Games   (5816)")]
        MCC_5816,

        [EnumMember(Value = "5817")]
        [Description("Digital Goods – Applications (Excludes Games)   (5817)")]
        MCC_5817,

        [EnumMember(Value = "5818")]
        [Description("Large Digital Goods Merchant   (5818)")]
        MCC_5818,

        /// <summary>
        /// The ordinal is 691. Since ordinals follow declaration order, the underlying value here
        /// is below that of the 5815 to 5818 entries just above it only by position. No ordering of
        /// MCCCode values says anything about codes unless the declarations are kept in code order
        /// in that stretch.
        /// </summary>
        [EnumMember(Value = "5912")]
        [Description("Drug Stores and Pharmacies (5912)")]
        MCC_5912,

        [EnumMember(Value = "5921")]
        [Description("Package Stores--Beer, Wine, and Liquor (5921)")]
        MCC_5921,

        [EnumMember(Value = "5931")]
        [Description("Used Merchandise and Secondhand Stores (5931)")]
        MCC_5931,

        [EnumMember(Value = "5932")]
        [Description("Antique Shop (5932)")]
        MCC_5932,

        [EnumMember(Value = "5933")]
        [Description("Pawn Shop (5933)")]
        MCC_5933,

        [EnumMember(Value = "5935")]
        [Description("Wrecking and Salvage Yards (5935)")]
        MCC_5935,

        [EnumMember(Value = "5937")]
        [Description("Antique Reproduction Stores (5937)")]
        MCC_5937,

        [EnumMember(Value = "5940")]
        [Description("Bicycle Shop-Sales and Services (5940)")]
        MCC_5940,

        [EnumMember(Value = "5941")]
        [Description("Sporting Goods Stores (5941)")]
        MCC_5941,

        [EnumMember(Value = "5942")]
        [Description("Book Stores (5942)")]
        MCC_5942,

        [EnumMember(Value = "5943")]
        [Description("Stationery, Office and School Supply Stores (5943)")]
        MCC_5943,

        [EnumMember(Value = "5944")]
        [Description("Jewelry, Watch, Clock, and Silverware Stores (5944)")]
        MCC_5944,

        [EnumMember(Value = "5945")]
        [Description("Hobby, Toy and Game Stores (5945)")]
        MCC_5945,

        [EnumMember(Value = "5946")]
        [Description("Camera and Photographic Supply Stores (5946)")]
        MCC_5946,

        [EnumMember(Value = "5947")]
        [Description("Gift, Card, Novelty, and Souvenir Stores (5947)")]
        MCC_5947,

        [EnumMember(Value = "5948")]
        [Description("Luggage and Leather Goods Stores (5948)")]
        MCC_5948,

        [EnumMember(Value = "5949")]
        [Description("Sewing, Needlework, Fabric, and Piece Good Stores\u00A0 (5949)")]
        MCC_5949,

        [EnumMember(Value = "5950")]
        [Description("Glassware and Crystal Stores (5950)")]
        MCC_5950,

        [EnumMember(Value = "5960")]
        [Description("Direct Marketing Insurance Services (5960)")]
        MCC_5960,

        [EnumMember(Value = "5961")]
        [Description("Mail Order (5961)")]
        MCC_5961,

        /// <summary>
        /// The direct-marketing entries 5960 to 5969 sit here, with this one at ordinal 711. They
        /// are consecutive codes and consecutive ordinals, so MCCCode.MCC_5960 through
        /// MCCCode.MCC_5969 is an ordinal range of ten members with no gaps. That holds only while
        /// nothing is inserted between them.
        /// </summary>
        [EnumMember(Value = "5962")]
        [Description("Direct Marketing -- Travel Related Arrangement Services (5962)")]
        MCC_5962,

        [EnumMember(Value = "5963")]
        [Description("Direct Selling Establishments/Door to Door Sales\u00A0 (5963)")]
        MCC_5963,

        [EnumMember(Value = "5964")]
        [Description("Catalog Merchant (5964)")]
        MCC_5964,

        [EnumMember(Value = "5965")]
        [Description("Combined Catalog and Retail Merchant (5965)")]
        MCC_5965,

        [EnumMember(Value = "5966")]
        [Description("Outbound Telemarketing Merchant (5966)")]
        MCC_5966,

        [EnumMember(Value = "5967")]
        [Description("Direct Marketing -- Inbound Telemarketing Merchants (5967)")]
        MCC_5967,

        /// <summary>
        /// The ordinal is 714. Parsing the label back to a member is not possible through
        /// Enum.Parse, which only knows member names and numbers. A reverse map from Description
        /// text to member has to be built from the attributes, and labels must stay unique for it
        /// to work.
        /// </summary>
        [EnumMember(Value = "5968")]
        [Description("Continuity/Subscription Merchants (5968)")]
        MCC_5968,

        [EnumMember(Value = "5969")]
        [Description("Direct Marketing/Direct Marketers--Not Elsewhere Classified (5969)")]
        MCC_5969,

        [EnumMember(Value = "5970")]
        [Description("Artist Supply and Craft Stores (5970)")]
        MCC_5970,

        [EnumMember(Value = "5971")]
        [Description("Art Dealers and Galleries (5971)")]
        MCC_5971,

        [EnumMember(Value = "5972")]
        [Description("Stamp and Coin Stores (5972)")]
        MCC_5972,

        [EnumMember(Value = "5973")]
        [Description("Religious Goods Stores (5973)")]
        MCC_5973,

        [EnumMember(Value = "5975")]
        [Description("Hearing Aids--Sales, Service, and Supplies (5975)")]
        MCC_5975,

        [EnumMember(Value = "5976")]
        [Description("Orthopedic Goods and Prosthetic Devices (5976)")]
        MCC_5976,

        [EnumMember(Value = "5977")]
        [Description("Cosmetic Stores (5977)")]
        MCC_5977,

        [EnumMember(Value = "5978")]
        [Description("Typewriter Stores--Sales, Service, and Rentals (5978)")]
        MCC_5978,

        [EnumMember(Value = "5983")]
        [Description("Fuel Dealers--Fuel Oil, Wood, Coal, and Liquefied Petroleum (5983)")]
        MCC_5983,

        [EnumMember(Value = "5992")]
        [Description("Florists (5992)")]
        MCC_5992,

        [EnumMember(Value = "5993")]
        [Description("Cigar Stores & Stands (5993)")]
        MCC_5993,

        [EnumMember(Value = "5994")]
        [Description("News Dealers & Newsstands (5994)")]
        MCC_5994,

        [EnumMember(Value = "5995")]
        [Description("Pet Shops, Pet Food, and Supplies (5995)")]
        MCC_5995,

        [EnumMember(Value = "5996")]
        [Description("Swimming Pools--Sales, Supplies, and Services (5996)")]
        MCC_5996,

        [EnumMember(Value = "5997")]
        [Description("Electric Razor Stores Sales & Services (5997)")]
        MCC_5997,

        [EnumMember(Value = "5998")]
        [Description("Tent and Awning Stores (5998)")]
        MCC_5998,

        [EnumMember(Value = "5999")]
        [Description("Miscellaneous & Specialty Retail Stores (5999)")]
        MCC_5999,

        /// <summary>
        /// Financial-institution codes start here at ordinal 736. 6010 and 6011 have labels that
        /// differ only in "Manual" and "Automated", and both carry a non-breaking space before the
        /// code. A lookup by exact label text has to use these strings as written.
        /// </summary>
        [EnumMember(Value = "6010")]
        [Description("Financial Institutions--Manual Cash Disbursements\u00A0 (6010)")]
        MCC_6010,

        [EnumMember(Value = "6011")]
        [Description("Financial Institutions--Automated Cash Disbursements\u00A0 (6011)")]
        MCC_6011,

        [EnumMember(Value = "6012")]
        [Description("Quasi Cash - Financial Institution - Merchandise and Services (6012)")]
        MCC_6012,

        [EnumMember(Value = "6050")]
        [Description("Quasi Cash - Member Financial Institution (6050)")]
        MCC_6050,

        /// <summary>
        /// The ordinal is 740. The label begins with a network name, unlike most entries. The
        /// EnumMember value is still only the four digits, so JSON payloads never carry that
        /// prefix.
        /// </summary>
        [EnumMember(Value = "6051")]
        [Description("MasterCard - Quasi Cash-Merchant (6051)")]
        MCC_6051,

        [EnumMember(Value = "6211")]
        [Description("Securities - Brokers and Dealers (6211)")]
        MCC_6211,

        [EnumMember(Value = "6300")]
        [Description("Insurance Sales and Underwriting (6300)")]
        MCC_6300,

        [EnumMember(Value = "6381")]
        [Description("Insurance - Premiums (6381)")]
        MCC_6381,

        [EnumMember(Value = "6399")]
        [Description("Insurance - Not Elsewhere Classified (6399)")]
        MCC_6399,

        [EnumMember(Value = "6513")]
        [Description("Real Estate Agents and Managers - Rentals; Property Management (6513)")]
        MCC_6513,

        [EnumMember(Value = "6529")]
        [Description("Remote Stored Value Load - Member Financial Institution (6529)")]
        MCC_6529,

        [EnumMember(Value = "6530")]
        [Description("Remote Stored Value Load - Merchant (6530)")]
        MCC_6530,

        /// <summary>
        /// The 6529 to 6540 run holds payment and transfer entries; this one has ordinal 748. Codes
        /// 6539 is absent, so the run ends at MCC_6538 (755) and MCC_6540 (756) with consecutive
        /// ordinals.
        /// </summary>
        [EnumMember(Value = "6531")]
        [Description("Payment Service Provider (6531)")]
        MCC_6531,

        [EnumMember(Value = "6532")]
        [Description("Payment Transaction - Member (6532)")]
        MCC_6532,

        [EnumMember(Value = "6533")]
        [Description("Payment Transaction - Merchant (6533)")]
        MCC_6533,

        [EnumMember(Value = "6534")]
        [Description("Money Transfer - Member Financial Institution (6534)")]
        MCC_6534,

        [EnumMember(Value = "6535")]
        [Description("Value Purchase - Member Financial Institution (6535)")]
        MCC_6535,

        [EnumMember(Value = "6536")]
        [Description("MoneySend Intracountry (6536)")]
        MCC_6536,

        [EnumMember(Value = "6537")]
        [Description("MoneySend Intercountry (6537)")]
        MCC_6537,

        [EnumMember(Value = "6538")]
        [Description("MoneySend Funding  (6538)")]
        MCC_6538,

        /// <summary>
        /// The ordinal is 756. The label contains parentheses, "(Excluding MoneySend)", ahead of
        /// the code, so it is another case where only the last group is the number.
        /// </summary>
        [EnumMember(Value = "6540")]
        [Description("POI Funding Transactions (Excluding MoneySend) (6540)")]
        MCC_6540,

        /// <summary>
        /// This general lodging code has ordinal 757. The per-merchant lodging members sit at 257
        /// to 576. A rule applied to hotel stays has to match this member and that block
        /// separately, for the same reason as the air-carrier split earlier.
        /// </summary>
        [EnumMember(Value = "7011")]
        [Description("Lodging - Hotels, Motels, and Resorts (7011)")]
        MCC_7011,

        [EnumMember(Value = "7012")]
        [Description("Timeshares (7012)")]
        MCC_7012,

        [EnumMember(Value = "7032")]
        [Description("Sporting and Recreational Camps\u00A0 (7032)")]
        MCC_7032,

        [EnumMember(Value = "7033")]
        [Description("Trailer Parks and Campgrounds (7033)")]
        MCC_7033,

        [EnumMember(Value = "7210")]
        [Description("Laundry, Cleaning, and Garment Services (7210)")]
        MCC_7210,

        [EnumMember(Value = "7211")]
        [Description("Laundry Services - Family and Commercial (7211)")]
        MCC_7211,

        [EnumMember(Value = "7216")]
        [Description("Dry Cleaners (7216)")]
        MCC_7216,

        [EnumMember(Value = "7217")]
        [Description("Carpet and Upholstery Cleaning (7217)")]
        MCC_7217,

        [EnumMember(Value = "7221")]
        [Description("Photographic Studios (7221)")]
        MCC_7221,

        [EnumMember(Value = "7230")]
        [Description("Beauty and Barber Shops (7230)")]
        MCC_7230,

        [EnumMember(Value = "7251")]
        [Description("Shoe Repair Shops, Shoe Shine Parlors, and Hat Cleaning Shops (7251)")]
        MCC_7251,

        [EnumMember(Value = "7261")]
        [Description("Funeral Services and Crematories (7261)")]
        MCC_7261,

        [EnumMember(Value = "7273")]
        [Description("Dating Services (7273)")]
        MCC_7273,

        [EnumMember(Value = "7276")]
        [Description("Tax Preparation Services (7276)")]
        MCC_7276,

        [EnumMember(Value = "7277")]
        [Description("Counseling Services - Debt, Marriage, and Personal (7277)")]
        MCC_7277,

        [EnumMember(Value = "7278")]
        [Description("Buying and Shopping Services and Clubs (7278)")]
        MCC_7278,

        [EnumMember(Value = "7296")]
        [Description("Clothing Rental - Costumes, Uniforms and Formal Wear\u00A0 (7296)")]
        MCC_7296,

        [EnumMember(Value = "7297")]
        [Description("Massage Parlors (7297)")]
        MCC_7297,

        [EnumMember(Value = "7298")]
        [Description("Health and Beauty Spas (7298)")]
        MCC_7298,

        [EnumMember(Value = "7299")]
        [Description("Miscellaneous Personal Services - Not Elsewhere Classified (7299)")]
        MCC_7299,

        [EnumMember(Value = "7311")]
        [Description("Advertising Services (7311)")]
        MCC_7311,

        [EnumMember(Value = "7321")]
        [Description("Consumer Credit Reporting Agencies (7321)")]
        MCC_7321,

        [EnumMember(Value = "7332")]
        [Description("Blueprinting and Photocopying Services (7332)")]
        MCC_7332,

        [EnumMember(Value = "7333")]
        [Description("Commercial Photography, Art, and Graphics (7333)")]
        MCC_7333,

        [EnumMember(Value = "7338")]
        [Description("Quick Copy, Reproduction Service (7338)")]
        MCC_7338,

        [EnumMember(Value = "7339")]
        [Description("Stenographic Service (7339)")]
        MCC_7339,

        [EnumMember(Value = "7342")]
        [Description("Exterminating and Disinfecting Services (7342)")]
        MCC_7342,

        [EnumMember(Value = "7349")]
        [Description("Cleaning, Maintenance & Janitorial Services (7349)")]
        MCC_7349,

        [EnumMember(Value = "7361")]
        [Description("Employment Agencies and Temporary Help Services (7361)")]
        MCC_7361,

        [EnumMember(Value = "7372")]
        [Description("Computer Programming, Data Processing, and Integrated Systems Design Services (7372)")]
        MCC_7372,

        /// <summary>
        /// The ordinal is 784. This label and 7379 carry the "(Business to Business MCC)" suffix,
        /// with a non-breaking space before the code in this one. That shows the suffix is not
        /// limited to the 5xxx wholesale range.
        /// </summary>
        [EnumMember(Value = "7375")]
        [Description("Information Retrieval Services (Business to Business MCC)\u00A0 (7375)")]
        MCC_7375,

        [EnumMember(Value = "7379")]
        [Description("Computer Maintenance, Repair and Services (Business to Business MCC) (7379)")]
        MCC_7379,

        [EnumMember(Value = "7392")]
        [Description("Management, Consulting, and Public Relations Services (7392)")]
        MCC_7392,

        [EnumMember(Value = "7393")]
        [Description("Detective Agencies, Protective Agencies, and Security Services, including Armored Cars and Guard Dogs (7393)")]
        MCC_7393,

        [EnumMember(Value = "7394")]
        [Description("Equipment, Tool, Furniture, and Appliance Rental and Leasing\u00A0 (7394)")]
        MCC_7394,

        [EnumMember(Value = "7395")]
        [Description("Photofinishing Laboratories and Photo Developing (7395)")]
        MCC_7395,

        [EnumMember(Value = "7399")]
        [Description("Business Services (7399)")]
        MCC_7399,

        [EnumMember(Value = "7511")]
        [Description("Truck Stops (7511)")]
        MCC_7511,

        /// <summary>
        /// The ordinal is 795. This general car-rental code stands apart from the 3351 to 3441
        /// per-company members at 206 to 256. Treating car rental as one kind of spend needs both
        /// this member and that block.
        /// </summary>
        [EnumMember(Value = "7512")]
        [Description("Automobile Rental Agency (7512)")]
        MCC_7512,

        [EnumMember(Value = "7513")]
        [Description("Truck and Utility Trailer Rentals (7513)")]
        MCC_7513,

        [EnumMember(Value = "7519")]
        [Description("Motor Home and Recreational Vehicle Rentals (7519)")]
        MCC_7519,

        [EnumMember(Value = "7523")]
        [Description("Parking Lots and Garages (7523)")]
        MCC_7523,

        [EnumMember(Value = "7524")]
        [Description("Express Payment Service Mechants - Parking Lots and Garages (7524)")]
        MCC_7524,

        [EnumMember(Value = "7531")]
        [Description("Automotive Top & Body Shops (7531)")]
        MCC_7531,

        [EnumMember(Value = "7534")]
        [Description("Tire Retreading & Repair (7534)")]
        MCC_7534,

        [EnumMember(Value = "7535")]
        [Description("Automotive Paint Shops (7535)")]
        MCC_7535,

        [EnumMember(Value = "7538")]
        [Description("Automotive Service Shops (Non-Dealer) (7538)")]
        MCC_7538,

        [EnumMember(Value = "7542")]
        [Description("Car Washes (7542)")]
        MCC_7542,

        [EnumMember(Value = "7549")]
        [Description("Towing Services (7549)")]
        MCC_7549,

        [EnumMember(Value = "7622")]
        [Description("Electronic Repair Shops (7622)")]
        MCC_7622,

        [EnumMember(Value = "7623")]
        [Description("Air Conditioning and Refrigeration Repair Shops\u00A0 (7623)")]
        MCC_7623,

        [EnumMember(Value = "7629")]
        [Description("Electrical and Small Appliance Repair Shops\u00A0 (7629)")]
        MCC_7629,

        [EnumMember(Value = "7631")]
        [Description("Watch, Clock, and Jewelry Repair Shops (7631)")]
        MCC_7631,

        [EnumMember(Value = "7641")]
        [Description("Furniture - Reupholster, Repair, and Refinishing (7641)")]
        MCC_7641,

        [EnumMember(Value = "7692")]
        [Description("Welding Services (7692)")]
        MCC_7692,

        [EnumMember(Value = "7699")]
        [Description("Miscellaneous Repair Shops and Related Services (7699)")]
        MCC_7699,

        /// <summary>
        /// The ordinal is 813. The code sits alone between 7699 and 7800, with nothing declared for
        /// the numbers around it. Its JSON value "7778" is written and read like any other, so a
        /// payload containing it round-trips through the converter.
        /// </summary>
        [EnumMember(Value = "7778")]
        [Description("Citishare Cash Advance (7778)")]
        MCC_7778,

        /// <summary>
        /// The 7800 to 7802 entries each have three spaces before the code, and this one has
        /// ordinal 814. A label comparison that trims only the ends does not remove these inner
        /// spaces.
        /// </summary>
        [EnumMember(Value = "7800")]
        [Description("Government-Owned Lotteries   (7800)")]
        MCC_7800,

        [EnumMember(Value = "7801")]
        [Description("Government-Licensed Casinos (Online Gambling)   (7801)")]
        MCC_7801,

        [EnumMember(Value = "7802")]
        [Description("Government-Licensed Horse/Dog Racing   (7802)")]
        MCC_7802,

        [EnumMember(Value = "7829")]
        [Description("Motion Picture & Video Tape Production and Distribution (Business to Business MCC) (7829)")]
        MCC_7829,

        [EnumMember(Value = "7832")]
        [Description("Motion Picture Theater (7832)")]
        MCC_7832,

        [EnumMember(Value = "7841")]
        [Description("DVD/Video Tape Rental Stores (7841)")]
        MCC_7841,

        [EnumMember(Value = "7911")]
        [Description("Dance Halls, Studios & Schools (7911)")]
        MCC_7911,

        [EnumMember(Value = "7922")]
        [Description("Theatrical Producers (except Motion Pictures) and Ticket Agencies (7922)")]
        MCC_7922,

        [EnumMember(Value = "7929")]
        [Description("Bands, Orchestras & Misc Entertainment (7929)")]
        MCC_7929,

        [EnumMember(Value = "7932")]
        [Description("Billiards & Pool Establishments (7932)")]
        MCC_7932,

        [EnumMember(Value = "7933")]
        [Description("Bowling Alleys (7933)")]
        MCC_7933,

        [EnumMember(Value = "7941")]
        [Description("Commercial Sports, Professional Sports Clubs, Athletic Fields, and Sports Promoters (7941)")]
        MCC_7941,

        [EnumMember(Value = "7991")]
        [Description("Tourist Attractions and Exhibits (7991)")]
        MCC_7991,

        [EnumMember(Value = "7992")]
        [Description("Public Golf Courses (7992)")]
        MCC_7992,

        [EnumMember(Value = "7993")]
        [Description("Video Amusement Game Supply (7993)")]
        MCC_7993,

        [EnumMember(Value = "7994")]
        [Description("Video Game Arcades and Establishments (7994)")]
        MCC_7994,

        /// <summary>
        /// The ordinal is 830. This label contains "Off- Track" with a space after the hyphen, so a
        /// search for "Off-Track" does not find this member by text. Looking it up by its code or
        /// member name avoids that.
        /// </summary>
        [EnumMember(Value = "7995")]
        [Description("Betting, including Lottery Tickets, Casino Gaming Chips, Off- Track Betting, and Wagers at Race Track (7995)")]
        MCC_7995,

        [EnumMember(Value = "7996")]
        [Description("Amusement Parks, Circuses, Carnivals, and Fortune Tellers\u00A0 (7996)")]
        MCC_7996,

        [EnumMember(Value = "7997")]
        [Description("Membership Clubs (Sports, Recreation, Athletic), Country Clubs, and Private Golf Courses (7997)")]
        MCC_7997,

        [EnumMember(Value = "7998")]
        [Description("Aquarium, Seaquarium, Dolphinariums (7998)")]
        MCC_7998,

        [EnumMember(Value = "7999")]
        [Description("Recreation Services - Not Elsewhere Classified (7999)")]
        MCC_7999,

        /// <summary>
        /// Medical codes start here at ordinal 835, with a non-breaking space before the code in
        /// this label. The 80xx entries run to 8099 at ordinal 845, a contiguous range of eleven
        /// members that an ordinal comparison can select while the declarations stay together.
        /// </summary>
        [EnumMember(Value = "8011")]
        [Description("Doctors and Physicians - Not Elsewhere Classified\u00A0 (8011)")]
        MCC_8011,

        [EnumMember(Value = "8021")]
        [Description("Dentists and Orthodontists (8021)")]
        MCC_8021,

        [EnumMember(Value = "8031")]
        [Description("Osteopathic Physicians (8031)")]
        MCC_8031,

        [EnumMember(Value = "8041")]
        [Description("Chiropractors (8041)")]
        MCC_8041,

        [EnumMember(Value = "8042")]
        [Description("Optometrists and Ophthalmologists (8042)")]
        MCC_8042,

        [EnumMember(Value = "8043")]
        [Description("Opticians, Optical Goods and Eyeglasses (8043)")]
        MCC_8043,

        [EnumMember(Value = "8049")]
        [Description("Podiatrists and Chiropodists (8049)")]
        MCC_8049,

        [EnumMember(Value = "8050")]
        [Description("Nursing and Personal Care Facilities (8050)")]
        MCC_8050,

        [EnumMember(Value = "8062")]
        [Description("Hospitals (8062)")]
        MCC_8062,

        [EnumMember(Value = "8071")]
        [Description("Medical and Dental Laboratories (8071)")]
        MCC_8071,

        /// <summary>
        /// The ordinal is 845. This is the last entry in the 80xx group. Its label ends the group
        /// before the 8111 legal-services member.
        /// </summary>
        [EnumMember(Value = "8099")]
        [Description("Medical Services Health Practitioners - No Elsewhere Classified (8099)")]
        MCC_8099,

        [EnumMember(Value = "8111")]
        [Description("Legal Services and Attorneys (8111)")]
        MCC_8111,

        [EnumMember(Value = "8211")]
        [Description("Elementary and Secondary Schools (8211)")]
        MCC_8211,

        [EnumMember(Value = "8220")]
        [Description("Colleges, Universities, Professional Schools, and Junior Colleges (8220)")]
        MCC_8220,

        [EnumMember(Value = "8241")]
        [Description("Correspondence Schools (8241)")]
        MCC_8241,

        [EnumMember(Value = "8244")]
        [Description("Business and Secretarial Schools (8244)")]
        MCC_8244,

        [EnumMember(Value = "8249")]
        [Description("Trade and Vocational Schools (8249)")]
        MCC_8249,

        [EnumMember(Value = "8299")]
        [Description("Schools and Educational Services - Not Elsewhere Classified (8299)")]
        MCC_8299,

        [EnumMember(Value = "8351")]
        [Description("Child Care Services (8351)")]
        MCC_8351,

        [EnumMember(Value = "8398")]
        [Description("Charitable and Social Service Organizations (8398)")]
        MCC_8398,

        [EnumMember(Value = "8641")]
        [Description("Civic, Social, and Fraternal Associations (8641)")]
        MCC_8641,

        [EnumMember(Value = "8651")]
        [Description("Political Organizations (8651)")]
        MCC_8651,

        [EnumMember(Value = "8661")]
        [Description("Religious Organizations (8661)")]
        MCC_8661,

        [EnumMember(Value = "8675")]
        [Description("Automobile Associations (8675)")]
        MCC_8675,

        [EnumMember(Value = "8699")]
        [Description("Membership Organizations - Not Elsewhere Classified (8699)")]
        MCC_8699,

        [EnumMember(Value = "8734")]
        [Description("Testing Laboratories (Not Medical) - (Business to Business MCC) (8734)")]
        MCC_8734,

        [EnumMember(Value = "8911")]
        [Description("Architectural, Engineering, and Surveying Services (8911)")]
        MCC_8911,

        [EnumMember(Value = "8931")]
        [Description("Accounting, Auditing, and Bookkeeping Services\u00A0 (8931)")]
        MCC_8931,

        [EnumMember(Value = "8999")]
        [Description("Professional Services - Not Elsewhere Classified (8999)")]
        MCC_8999,

        /// <summary>
        /// Government payment codes start here at ordinal 864, with 9211, 9222, 9223, 9311 and 9399
        /// in sequence. Since each is a separate member, a rule for government payments must list
        /// all of them or test a range of ordinals from 864 to 868.
        /// </summary>
        [EnumMember(Value = "9211")]
        [Description("Court Costs, including Alimony and Child Support (9211)")]
        MCC_9211,

        [EnumMember(Value = "9222")]
        [Description("Fines (9222)")]
        MCC_9222,

        [EnumMember(Value = "9223")]
        [Description("Bail & Bond Payments (9223)")]
        MCC_9223,

        [EnumMember(Value = "9311")]
        [Description("Tax Payments (9311)")]
        MCC_9311,

        [EnumMember(Value = "9399")]
        [Description("Government Services - Not Elsewhere Classified\u00A0 (9399)")]
        MCC_9399,

        /// <summary>
        /// The ordinal is 869. The codes jump from 9405 to 9700 after this group. An integer cast
        /// of any code here, such as (MCCCode)9401, gives an undefined value, because the largest
        /// ordinal in the type is 879.
        /// </summary>
        [EnumMember(Value = "9401")]
        [Description("i-Purchasing (9401)")]
        MCC_9401,

        [EnumMember(Value = "9402")]
        [Description("Postal Services (9402)")]
        MCC_9402,

        [EnumMember(Value = "9405")]
        [Description("U.S. Fed Government Agencies (9405)")]
        MCC_9405,

        [EnumMember(Value = "9700")]
        [Description("Automated Referral Service (9700)")]
        MCC_9700,

        [EnumMember(Value = "9701")]
        [Description("Visa Credential Server (9701)")]
        MCC_9701,

        [EnumMember(Value = "9702")]
        [Description("GCAS Emergency Services (9702)")]
        MCC_9702,

        /// <summary>
        /// The 9751 to 9754 entries have ordinals 875 to 878. The first two labels share the suffix
        /// "Electronic Hot File". Grouping them by label therefore needs that text match, since
        /// nothing else in the type marks them as related.
        /// </summary>
        [EnumMember(Value = "9751")]
        [Description("U.K. Supermarkets, Electronic Hot File (9751)")]
        MCC_9751,

        [EnumMember(Value = "9752")]
        [Description("U.K. Petrol Stations, Electronic Hot File (9752)")]
        MCC_9752,

        [EnumMember(Value = "9753")]
        [Description("Consumer Electronics/Furniture Store (9753)")]
        MCC_9753,

        /// <summary>
        /// The ordinal is 878. Like the 4829 entry earlier, this label starts with "Quasi Cash", so
        /// a text filter on that phrase picks it up with the others spread through the list.
        /// </summary>
        [EnumMember(Value = "9754")]
        [Description("Quasi Cash - Gambling-Horse Racing, Dog Racing, State Lotteries (9754)")]
        MCC_9754,

        /// <summary>
        /// This is the last member, with ordinal 879, so the type holds 880 members in total.
        /// Adding a code at the end keeps every existing ordinal, while adding one earlier shifts
        /// all members after it. Any integer form of these values stored outside this type depends
        /// on that order.
        /// </summary>
        [EnumMember(Value = "9950")]
        [Description("Intra-Company Purchases (9950)")]
        MCC_9950,
    }
}
