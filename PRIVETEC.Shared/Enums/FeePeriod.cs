/*
 * Fee billing periods with labels; Single is 0 and the default.
 */
using System.ComponentModel;

namespace PRIVETEC.Shared.Enums;

public enum FeePeriod
{
    [Description("Single")]
    Single,
    
    [Description("Monthly")]
    Monthly,
    
    [Description("Quarterly")]
    Quarterly,
    
    [Description("Annual")]
    Annual,
}
