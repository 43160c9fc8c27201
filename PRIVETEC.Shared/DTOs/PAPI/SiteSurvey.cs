/*
 * LocationType starts null and is left out of JSON while null. RequiredIf ties it to
 * SiteSurveyConducted being true, which the constructor sets to false.
 */
using System.Text.Json.Serialization;
using PRIVETEC.Shared.Enums.PAPI;
using PRIVETEC.Shared.Validators;

namespace PRIVETEC.Shared.DTOs.PAPI;

public class SiteSurvey
{
    public SiteSurvey()
    {
        SiteSurveyConducted = false;
        LocationType = null;
    }

    public bool SiteSurveyConducted { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull), RequiredIf(nameof(SiteSurveyConducted), true)]
    public LocationType? LocationType { get; set; }
}
