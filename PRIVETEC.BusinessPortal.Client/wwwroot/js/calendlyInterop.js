// Called as "CalendlyInterop.schedule" (CalendlyJSDefinitions.SCHEDULE_CALL) with a Calendly
// scheduling name: opens that scheduling page in Calendly's pop-up.
window.CalendlyInterop = {
    schedule: function (calendlyUrl) {
        Calendly.initPopupWidget({ url: "https://calendly.com/" + calendlyUrl });
    }
};
