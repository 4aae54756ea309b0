// Stand-in for Microsoft.Web.WebView2.Core: no browser engine runs here. CoreWebView2 keeps what the
// app hands it (page HTML, host objects, virtual host folders, scripts) so a test or a try can read the
// page and call a host object as the page's script would (InvokeHost).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Microsoft.Web.WebView2.Core
{
    public enum CoreWebView2HostResourceAccessKind { Deny = 0, Allow = 1, DenyCors = 2 }

    /// <summary>The browser environment; nothing is created here.</summary>
    public class CoreWebView2Environment
    {
        internal CoreWebView2Environment() { }

        public static Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder = null, string userDataFolder = null)
            => Task.FromResult(new CoreWebView2Environment());
    }

    /// <summary>Controller options (profile name etc. in the real library); nothing here.</summary>
    public class CoreWebView2ControllerOptions
    {
        internal CoreWebView2ControllerOptions() { }
    }

    public class CoreWebView2InitializationCompletedEventArgs : EventArgs
    {
        internal CoreWebView2InitializationCompletedEventArgs(bool ok) { IsSuccess = ok; }
        public bool IsSuccess { get; }
    }

    public class CoreWebView2
    {
        readonly Dictionary<string, object> hostObjects = new Dictionary<string, object>();
        readonly Dictionary<string, string> folders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        internal CoreWebView2() { }

        public void NavigateToString(string htmlContent)
        {
            if (htmlContent == null) throw new ArgumentNullException(nameof(htmlContent));
            LastHtml = htmlContent;
            Source = "about:blank";
            NavigationCount++;
            ScrollPosition = "top";
        }

        /// <summary>The page at uri; nothing is fetched here, the address is kept (Source).</summary>
        public void Navigate(string uri)
        {
            if (uri == null) throw new ArgumentNullException(nameof(uri));
            Source = uri;
            NavigationCount++;
            ScrollPosition = "top";
        }

        /// <summary>The address of the last Navigate ("about:blank" after NavigateToString, as the real one).</summary>
        public string Source { get; private set; } = "about:blank";

        public void AddHostObjectToScript(string name, object rawObject)
        {
            if (name == null) throw new ArgumentNullException(nameof(name));
            hostObjects[name] = rawObject;
        }

        public void SetVirtualHostNameToFolderMapping(string hostName, string folderPath, CoreWebView2HostResourceAccessKind accessKind)
        {
            if (accessKind == CoreWebView2HostResourceAccessKind.Deny) folders.Remove(hostName);
            else folders[hostName] = folderPath;
        }

        /// <summary>No script engine: the script is kept, the two scroll calls the app makes are
        /// recorded in ScrollPosition, and the result is "null" as for a script without a value.</summary>
        public Task<string> ExecuteScriptAsync(string javaScript)
        {
            LastScript = javaScript;
            string s = (javaScript ?? "").Replace(" ", "");
            if (s.Contains("window.scrollTo(0,0)")) ScrollPosition = "top";
            else if (s.Contains("window.scrollTo(0,document.body.scrollHeight)")) ScrollPosition = "bottom";
            return Task.FromResult("null");
        }

        /// <summary>The real one opens the browser's print dialog; here it is only counted.</summary>
        public void ShowPrintUI() { PrintUICount++; }

        // ---- for tests and tries (not in the real library) ----

        /// <summary>The HTML of the last NavigateToString, or null.</summary>
        public string LastHtml { get; private set; }
        public int NavigationCount { get; private set; }
        /// <summary>The last script passed to ExecuteScriptAsync, or null.</summary>
        public string LastScript { get; private set; }
        /// <summary>"top" after a navigation or window.scrollTo(0,0); "bottom" after scrolling to scrollHeight.</summary>
        public string ScrollPosition { get; private set; }
        public int PrintUICount { get; private set; }
        /// <summary>Objects given to AddHostObjectToScript, by name (window.chrome.webview.hostObjects.NAME).</summary>
        public IReadOnlyDictionary<string, object> HostObjects => hostObjects;
        /// <summary>Virtual host name → local folder, from SetVirtualHostNameToFolderMapping.</summary>
        public IReadOnlyDictionary<string, string> VirtualHostFolders => folders;

        /// <summary>Calls window.chrome.webview.hostObjects.objectName.method(args) as the page's script
        /// would: the public instance method with that name and argument count, each argument converted to
        /// the parameter's type (a script passes numbers and strings). Returns the method's result.</summary>
        public object InvokeHost(string objectName, string method, params object[] args)
        {
            args = args ?? new object[0];
            if (!hostObjects.TryGetValue(objectName, out object target) || target == null)
                throw new InvalidOperationException("no host object '" + objectName + "'");
            MethodInfo mi = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
            if (mi == null)
                throw new MissingMethodException(target.GetType().Name, method);
            ParameterInfo[] ps = mi.GetParameters();
            object[] conv = new object[args.Length];
            for (int i = 0; i < args.Length; i++) conv[i] = ConvertArg(args[i], ps[i].ParameterType);
            try { return mi.Invoke(target, conv); }
            catch (TargetInvocationException e) when (e.InnerException != null) { throw e.InnerException; }
        }

        static object ConvertArg(object v, Type t)
        {
            if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(v)) return v;
            if (t == typeof(string)) return Convert.ToString(v, CultureInfo.InvariantCulture);
            if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt32(v, CultureInfo.InvariantCulture));
            if (t == typeof(bool) && v is string sb) return sb == "1" || sb.Equals("true", StringComparison.OrdinalIgnoreCase);
            return Convert.ChangeType(v, Nullable.GetUnderlyingType(t) ?? t, CultureInfo.InvariantCulture);
        }
    }
}
