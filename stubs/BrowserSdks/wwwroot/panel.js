// Shared by the browser SDK stand-ins in this folder (Plaid Link, Calendly, Converge Lightbox, Check
// onboarding): a plain modal panel with a title, some input fields and buttons. These SDKs can't be had
// here; each stand-in shows such a panel and calls back the way the real SDK would. A button with keepOpen
// leaves the panel open, and show(text) puts a message in it.
window.StandInPanel = {
    open: function (title, fields, buttons) {
        const overlay = document.createElement("div");
        overlay.className = "standin-sdk-overlay";
        overlay.style.cssText = "position:fixed;inset:0;background:rgba(0,0,0,.4);z-index:20000;display:flex;align-items:center;justify-content:center";
        const panel = document.createElement("div");
        panel.className = "standin-sdk-panel";
        panel.style.cssText = "background:#fff;color:#222;padding:24px;min-width:320px;border-radius:8px;font-family:sans-serif";
        const heading = document.createElement("h3");
        heading.textContent = title;
        panel.appendChild(heading);
        const inputs = {};
        (fields || []).forEach(function (field) {
            const label = document.createElement("label");
            label.style.cssText = "display:block;margin:8px 0";
            label.textContent = field.label + " ";
            const input = document.createElement("input");
            input.name = field.name;
            input.value = field.value || "";
            label.appendChild(input);
            panel.appendChild(label);
            inputs[field.name] = input;
        });
        const message = document.createElement("p");
        message.className = "standin-sdk-message";
        message.style.cssText = "color:#b00020;margin:8px 0";
        panel.appendChild(message);
        const close = function () { overlay.remove(); };
        (buttons || []).forEach(function (button) {
            const element = document.createElement("button");
            element.textContent = button.text;
            element.style.cssText = "margin:12px 8px 0 0";
            element.onclick = function () {
                const values = {};
                Object.keys(inputs).forEach(function (name) { values[name] = inputs[name].value; });
                if (!button.keepOpen) close();
                button.onClick(values);
            };
            panel.appendChild(element);
        });
        overlay.appendChild(panel);
        document.body.appendChild(overlay);
        return { close: close, show: function (text) { message.textContent = text; } };
    }
};
