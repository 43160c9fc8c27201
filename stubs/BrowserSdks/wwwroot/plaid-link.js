// Stand-in for Plaid Link, which can't be had here. Plaid.create({ token, onSuccess, onExit }) returns a
// handler whose open() shows a panel asking for a bank and an account; Continue calls onSuccess with a
// public token and the link metadata (institution and the chosen account), as Plaid Link does.
window.Plaid = {
    create: function (config) {
        return {
            open: function () {
                StandInPanel.open("Link a bank account (Plaid stand-in)", [
                    { name: "institution", label: "Bank", value: "First Platypus Bank" },
                    { name: "account", label: "Account name", value: "Plaid Checking" },
                    { name: "mask", label: "Last 4 digits", value: "0000" }
                ], [
                    {
                        text: "Continue", onClick: function (values) {
                            const id = crypto.randomUUID();
                            config.onSuccess("public-standin-" + config.token + "-" + id, {
                                institution: { name: values.institution, institution_id: "ins_" + values.institution.length },
                                accounts: [{ id: id, name: values.account, mask: values.mask, type: "depository", subtype: "checking" }],
                                link_session_id: id
                            });
                        }
                    },
                    { text: "Exit", onClick: function () { if (config.onExit) config.onExit(null, {}); } }
                ]);
            }
        };
    }
};
