// Stand-in for the Converge Lightbox payment window, which can't be had here. PayWithConverge.open(
// { ssl_txn_auth_token }, callbacks) shows a panel that takes a card; Pay sends the card and the session
// token to the payment gateway stand-in served by the API stand-in (stubs/PortalApi, route
// converge/process), which records the transaction and answers with the gateway's response; that
// response goes to onApproval, onDeclined or onError as the real window does. A decline is shown in the
// panel, which stays open for another card.
window.PayWithConverge = {
    gatewayUrl: "https://localhost:5001/converge/process",
    open: function (paymentFields, callbacks) {
        const panel = StandInPanel.open("Card payment (Converge Lightbox stand-in)", [
            { name: "ssl_card_number", label: "Card number", value: "" },
            { name: "ssl_exp_date", label: "Expiry (MMYY)", value: "" },
            { name: "ssl_cvv2cvc2", label: "CVV", value: "" }
        ], [
            {
                text: "Pay", keepOpen: true, onClick: function (values) {
                    values.ssl_txn_auth_token = paymentFields.ssl_txn_auth_token;
                    fetch(PayWithConverge.gatewayUrl, {
                        method: "POST",
                        headers: { "Content-Type": "application/json" },
                        body: JSON.stringify(values)
                    }).then(function (response) { return response.json(); })
                        .then(function (result) {
                            if (result.ssl_result_message === "APPROVAL") { panel.close(); callbacks.onApproval(result); return; }
                            panel.show([result.ssl_result_message, result.ssl_token_response].filter(Boolean).join(": ") + ". Try another card.");
                            callbacks.onDeclined(result);
                        })
                        .catch(function (error) { panel.close(); callbacks.onError(error); });
                }
            },
            { text: "Cancel", onClick: function () { callbacks.onCancelled(); } }
        ]);
    }
};
