// Called from the Lightbox*Interop classes with their DotNetObjectReference, the request and the
// session token: opens the Converge Lightbox payment window with the token and, on approval, calls
// the class's [JSInvokable] method back with the gateway's response.
window.LightboxInterop = {
    open: function (dotNetReference, token, approvedMethod) {
        PayWithConverge.open({ ssl_txn_auth_token: token }, {
            onError: function (error) {
                console.log("Lightbox error", error);
            },
            onCancelled: function () {
            },
            onDeclined: function (response) {
                console.log("Lightbox declined", response);
            },
            onApproval: function (response) {
                dotNetReference.invokeMethodAsync(approvedMethod, response);
            }
        });
    },
    // LightboxCreditCardSaleInterop and LightboxPreauthorizationInterop
    openPayment: function (dotNetReference, request, token) {
        LightboxInterop.open(dotNetReference, token, "OnTxnApproved");
    },
    // LightboxRecurringPaymentInterop
    openRecurring: function (dotNetReference, request, token) {
        LightboxInterop.open(dotNetReference, token, "OnRecurringApproved");
    },
    // LightboxInstallmentPaymentInterop
    openInstallment: function (dotNetReference, request, token) {
        LightboxInterop.open(dotNetReference, token, "OnInstallmentApproved");
    },
    // LightboxInvoiceInterop
    openInvoice: function (dotNetReference, request, token) {
        LightboxInterop.open(dotNetReference, token, "OnInvoiceApproved");
    },
    // LightboxStoredCardInterop
    openCardToken: function (dotNetReference, request, token) {
        LightboxInterop.open(dotNetReference, token, "OnCardTokenApproved");
    }
};
