// Stand-in for Calendly's pop-up widget, which can't be had here: initPopupWidget({ url }) shows a panel
// naming the scheduling page and lets the user pick a time; Schedule posts the "calendly.event_scheduled"
// message to the window, as Calendly's widget does.
window.Calendly = {
    initPopupWidget: function (options) {
        StandInPanel.open("Schedule a call (Calendly stand-in): " + options.url, [
            { name: "time", label: "Time", value: new Date(Date.now() + 86400000).toISOString().slice(0, 16) }
        ], [
            {
                text: "Schedule", onClick: function (values) {
                    window.postMessage({ event: "calendly.event_scheduled", payload: { url: options.url, time: values.time } }, "*");
                }
            },
            { text: "Close", onClick: function () { } }
        ]);
    }
};
