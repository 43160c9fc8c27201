/*
 * Maps a payroll processing period to its padding in days: four-day gives 4 and two-day gives 2. A
 * null period, or any value the switch does not list, falls back to the four-day padding of 4.
 */
#nullable enable
using PRIVETEC.Shared.Enums.Check;

namespace PRIVETEC.Shared.Consts.Check;

public static class PayrollGuides
{
    public const int FOURDAY_PROCESSING_PADDING = 4;
    public const int TWODAY_PROCESSING_PADDING = 2;
    public const int ONBOARDING_PADDING = 5;

    public static int GetProcessingPeriodDays(CheckProcessingPeriod? processingPeriod)
    {
        if (processingPeriod is not null)
        {
            switch (processingPeriod)
            {
                case CheckProcessingPeriod.FourDay:
                    return FOURDAY_PROCESSING_PADDING;
                case CheckProcessingPeriod.TwoDay:
                    return TWODAY_PROCESSING_PADDING;
            }
        }

        return FOURDAY_PROCESSING_PADDING;
    }
}
