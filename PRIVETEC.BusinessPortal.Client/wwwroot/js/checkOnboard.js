// Called from the *OnboardJsInterop classes: "CheckOnboard.onboard" opens a Check Onboard link,
// "CheckOnboard.component" a Check Component link; when the window closes, the class's
// [JSInvokable("OnboardClosed")] method is called back.
window.CheckOnboard = {
    onboard: function (dotNetReference, url) {
        const handler = Check.create({
            link: url,
            onClose: function () {
                dotNetReference.invokeMethodAsync("OnboardClosed");
            }
        });
        handler.open();
    },
    component: function (dotNetReference, url) {
        const handler = CheckComponent.create({
            link: url,
            onClose: function () {
                dotNetReference.invokeMethodAsync("OnboardClosed");
            }
        });
        handler.open();
    }
};
