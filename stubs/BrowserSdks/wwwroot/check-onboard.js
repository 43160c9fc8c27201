// Stand-in for the Check onboarding and Check component SDKs, which can't be had here: create({ link,
// onClose }) returns a handler whose open() shows a panel naming the link; Done calls onClose, as the
// SDK does when its window closes. Done first posts to the link (the API stand-in's component page), which
// records that link's onboarding steps as done, as the provider does when its component is completed.
(function () {
    function create(kind) {
        return function (config) {
            return {
                open: function () {
                    StandInPanel.open(kind + " (Check stand-in): " + config.link, [], [
                        { text: "Done", onClick: function () {
                            fetch(config.link, { method: "POST" }).catch(function () { }).then(function () { if (config.onClose) config.onClose(); });
                        } }
                    ]);
                }
            };
        };
    }
    window.Check = { create: create("Onboarding") };
    window.CheckComponent = { create: create("Component") };
})();
