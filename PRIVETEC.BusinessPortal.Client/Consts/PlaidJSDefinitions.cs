/*
 * String constants naming the Plaid JavaScript function that starts a link, and the two success
 * callback names.
 */
namespace PRIVETEC.BusinessPortal.Client.Consts
{
    public static class PlaidJSDefinitions
    {
        #region - JsInvokable Definitions -

        const string PLAID_CLASS = "PlaidInterop";

        public const string LINK_SUCCESS_CALLBACK_CREATE = "PlaidOnSuccessCallbackEdit";
        public const string LINK_SUCCESS_CALLBACK_UPDATE = "PlaidOnSuccessCallbackUpdate";

        /// <summary>
        /// Joined at compile time into "PlaidInterop.intializeLink", which must match the
        /// JavaScript function name letter for letter.
        /// </summary>
        public const string START_LINK_CONNECTION = PLAID_CLASS + "." + "intializeLink";

        #endregion - JsInvokable Definitions - 
    }
}
