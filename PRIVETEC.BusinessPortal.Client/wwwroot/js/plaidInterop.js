// Called from BankAccountsTable as "PlaidInterop.intializeLink" (the spelling matches
// PlaidJSDefinitions.START_LINK_CONNECTION): opens Plaid Link with the link token and, on success,
// calls the named [JSInvokable] method back with the public token and the link metadata.
window.PlaidInterop = {
    intializeLink: function (dotNetReference, callbackMethod, linkToken) {
        const handler = Plaid.create({
            token: linkToken,
            onSuccess: function (publicToken, metadata) {
                dotNetReference.invokeMethodAsync(callbackMethod, publicToken, metadata);
            }
        });
        handler.open();
    }
};
