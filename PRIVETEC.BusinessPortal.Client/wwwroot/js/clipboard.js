// Called from ClipboardInterop.CopyToClipboard as "clipboard.copyToClipboard".
window.clipboard = {
    copyToClipboard: function (text) {
        return navigator.clipboard.writeText(text);
    }
};
