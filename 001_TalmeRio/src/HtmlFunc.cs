namespace TalmeRio
{
    /// <summary>
    /// 網頁共用片段: the shared pieces of the pages the screens build for their WebView2 views.
    /// A page is GetHtml, then its own &lt;head&gt; (whose &lt;style&gt; may hold GetBodySetCSS),
    /// its body, and one &lt;script&gt; holding the page's own functions followed by GetScriptBind
    /// and GetScriptImgBn. Page script reaches the program through the host object that the screen
    /// registers as "HtmlCall" (window.chrome.webview.hostObjects.HtmlCall).
    /// </summary>
    public static class HtmlFunc
    {
        /// <summary>
        /// Start of every page: the HTML5 doctype and the html element (Traditional Chinese).
        /// The caller adds head and body and closes with &lt;/body&gt;&lt;/html&gt;.
        /// </summary>
        public static string GetHtml()
        {
            return "<!DOCTYPE html><html lang=\"zh-Hant\">";
        }

        /// <summary>
        /// CSS rules (inside the page's &lt;style&gt;) for &lt;body class=bodyset&gt;: grey page, no
        /// margin, always a vertical scroll bar, and the program's flat grey scroll bar.
        /// </summary>
        public static string GetBodySetCSS()
        {
            return ".bodyset{overflow-y:scroll;background-color:#e8e8e8;margin:0;"
                + "font-family:'微軟正黑體','Microsoft JhengHei','WenQuanYi Micro Hei',sans-serif;}"
                + ScrollBarCss();
        }

        /// <summary>
        /// Same as GetBodySetCSS with a white page, for the lists shown in white pop-up panels.
        /// </summary>
        public static string GetBodySetCSSForWhileBack()
        {
            return ".bodyset{overflow-y:scroll;background-color:#ffffff;margin:0;"
                + "font-family:'微軟正黑體','Microsoft JhengHei','WenQuanYi Micro Hei',sans-serif;}"
                + ScrollBarCss();
        }

        /// <summary>
        /// Script (inside the page's &lt;script&gt;) that binds the page to the program:
        /// <para>trHost() gives the HtmlCall host object (null outside WebView2), and
        /// trCall(name, args...) calls one of its methods and returns its promise;</para>
        /// <para>the page behaves like part of the program rather than a browser: no context
        /// menu, no reload (F5, Ctrl+R), back/forward, print, save, open or zoom keys, no Ctrl+wheel
        /// zoom and no dragging of images. Ctrl+F (find) is kept: the screens' search button sends
        /// it.</para>
        /// </summary>
        public static string GetScriptBind()
        {
            return "function trHost(){try{return window.chrome.webview.hostObjects.HtmlCall;}catch(e){return null;}}"
                + "function trCall(name){var h=trHost();if(h==null){return Promise.resolve(null);}"
                + "var a=Array.prototype.slice.call(arguments,1);return h[name].apply(h,a);}"
                + "document.addEventListener('contextmenu',function(e){e.preventDefault();});"
                + "document.addEventListener('keydown',function(e){var k=e.key;"
                + "if(k==='F5'||k==='BrowserBack'||k==='BrowserForward'||k==='BrowserRefresh'"
                + "||(e.altKey&&(k==='ArrowLeft'||k==='ArrowRight'||k==='Home'))"
                + "||(e.ctrlKey&&['r','R','p','P','s','S','o','O','n','N','+','-','=','0'].indexOf(k)>=0))"
                + "{e.preventDefault();}});"
                + "document.addEventListener('wheel',function(e){if(e.ctrlKey){e.preventDefault();}},{passive:false});"
                + "document.addEventListener('dragstart',function(e){e.preventDefault();});";
        }

        /// <summary>
        /// Script (inside the page's &lt;script&gt;, after the page's functions, at the end of the
        /// body) that makes the page's image buttons behave like ImgBn. A page image button has
        /// onmouseover="cf.call(this)" / onmouseout="rf.call(this)", the page's functions swapping
        /// its src to the _2 (over) and _1 (normal) images, and usually a third function of the
        /// same name with d instead of c (df, dfy, dfp ...) that shows the _3 (pressed) image.
        /// This script gives every such image a hand cursor and, where the d-function exists,
        /// shows the pressed image while the mouse button is down and the over image when it is
        /// released.
        /// </summary>
        public static string GetScriptImgBn()
        {
            return "(function(){var imgs=document.getElementsByTagName('img');"
                + "for(var i=0;i<imgs.length;i++){(function(im){"
                + "var ov=im.getAttribute('onmouseover');if(!ov){return;}"
                + "var m=/([A-Za-z_$][\\w$]*)\\.call\\(this\\)/.exec(ov);if(!m){return;}"
                + "im.style.cursor='pointer';"
                + "var over=window[m[1]];var down=window['d'+m[1].substring(1)];"
                + "if(typeof over!=='function'||typeof down!=='function'){return;}"
                + "im.addEventListener('mousedown',function(){down.call(im);});"
                + "im.addEventListener('mouseup',function(){over.call(im);});"
                + "})(imgs[i]);}})();";
        }

        private static string ScrollBarCss()
        {
            return "::-webkit-scrollbar{background-color:#bebebe;width:10px}"
                + "::-webkit-scrollbar-thumb{background-color:#7d7d7d;}";
        }
    }
}
