/*
 * String constants for Calendly: the JavaScript interop function that schedules a call, and a
 * Calendly path value.
 */
namespace PRIVETEC.BusinessPortal.Client.Consts
{
    public static class CalendlyJSDefinitions
    {
        #region - JsInvokable Definitions -

        const string _CALENDLY_CLASS = "CalendlyInterop";

        /// <summary>
        /// Joined at compile time into "CalendlyInterop.schedule".
        /// </summary>
        public const string SCHEDULE_CALL = _CALENDLY_CLASS + "." + "schedule";

        #endregion - JsInvokable Definitions - 

        #region - Calendly Url -

        public const string CALENDLY_URL = "sample-advisor";

        #endregion - Calendly Url -
    }
}
