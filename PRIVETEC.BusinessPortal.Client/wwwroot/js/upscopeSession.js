// Called from UpscopeInterop.Connect as "UpscopeSession.connect" with the signed-in user's id, full
// name and email: identifies the co-browsing session as that user.
window.UpscopeSession = {
    connect: function (id, fullName, email) {
        Upscope("updateConnection", {
            uniqueId: id,
            identities: [fullName, email]
        });
    }
};
