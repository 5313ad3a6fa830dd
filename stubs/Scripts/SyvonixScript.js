// Stand-in for the survey runtime SyvonixScript.js, outside code that the skin preview page
// loads. It only shows a skin: it loads SKINS/<skinName>/<skinName>.js and .css from
// pathOfScripts and applies the skin to the page's inputs marked iscustomctrl (radio = single,
// checkbox = multiple): the Radio/Check state images when useImage, the
// "<skin>-single-on"-style classes on the label when useClass, over and press when enabled.
var SyvonixScript = {
    pathOfScripts: '',
    skinName: '',
    languageId: 0,
    skinsCollection: {},

    skinPath: function () {
        return SyvonixScript.pathOfScripts + 'SKINS/' + SyvonixScript.skinName + '/';
    },

    load: function (version) {
        var path = SyvonixScript.skinPath() + SyvonixScript.skinName;
        var css = document.createElement('link');
        css.rel = 'stylesheet';
        css.type = 'text/css';
        css.href = path + '.css';
        document.getElementsByTagName('head')[0].appendChild(css);
        var js = document.createElement('script');
        js.src = path + '.js';
        js.onload = function () {
            if (document.readyState == 'loading') document.addEventListener('DOMContentLoaded', SyvonixScript.apply);
            else SyvonixScript.apply();
        };
        document.getElementsByTagName('head')[0].appendChild(js);
    },

    apply: function () {
        var skin = SyvonixScript.skinsCollection[SyvonixScript.skinName];
        if (!skin) return;
        var inputs = document.getElementsByTagName('input');
        var controls = [];
        for (var i = 0; i < inputs.length; i++) {
            if (inputs[i].getAttribute('iscustomctrl') == '1') controls.push(SyvonixScript.control(inputs[i], skin, controls));
        }
    },

    // Wraps one input: its item of the skin, its state image and its label.
    control: function (input, skin, controls) {
        var single = input.type == 'radio';
        var ctrl = {
            input: input,
            item: single ? skin.single : skin.multiple,
            kind: single ? 'single' : 'multiple',
            prefix: single ? 'Radio' : 'Check',
            label: input.nextElementSibling,
            image: null
        };
        if (ctrl.item.useImage) {
            ctrl.image = document.createElement('img');
            ctrl.image.style.cursor = 'pointer';
            input.parentNode.insertBefore(ctrl.image, input);
            input.style.display = 'none';
            ctrl.image.onclick = function () { input.click(); };
        }
        var target = ctrl.image || input;
        target.onmouseover = function () { SyvonixScript.show(ctrl, 'Over', ctrl.item.useImageOver, ctrl.item.useClassOver); };
        target.onmouseout = function () { SyvonixScript.show(ctrl); };
        target.onmousedown = function () { SyvonixScript.show(ctrl, 'Press', ctrl.item.useImagePress, ctrl.item.useClassPress); };
        input.addEventListener('change', function () {
            for (var i = 0; i < controls.length; i++) SyvonixScript.show(controls[i]);
        });
        SyvonixScript.show(ctrl);
        return ctrl;
    },

    // Shows the on/off state, or the given over/press state where the skin enables it.
    show: function (ctrl, state, useImage, useClass) {
        var base = ctrl.input.checked ? 'On' : 'Off';
        var image = useImage ? state : base;
        var cls = useClass ? state : base;
        if (ctrl.image) ctrl.image.src = SyvonixScript.skinPath() + ctrl.prefix + image + '.png';
        if (ctrl.item.useClass && ctrl.label) ctrl.label.className = SyvonixScript.skinName + '-' + ctrl.kind + '-' + cls.toLowerCase();
    }
};
