// Stand-in for the Upscope co-browsing SDK, which can't be had here: Upscope(command, options) keeps
// the last options given for each command, so the connection's identity can be read back.
window.Upscope = function (command, options) {
    window.Upscope.calls[command] = options;
};
window.Upscope.calls = {};
