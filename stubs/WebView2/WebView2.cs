// Stand-in for the WebView2 WinForms control: a browser engine cannot run here, so the control paints
// its background colour only. EnsureCoreWebView2Async behaves as the real one towards the app: the call
// returns at once, and CoreWebView2InitializationCompleted (IsSuccess = true) is raised later on the UI
// thread (posted to the thread's SynchronizationContext; with none, raised at once), after which
// CoreWebView2 is set. The page itself is kept in CoreWebView2 (LastHtml, HostObjects, InvokeHost, ...).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    /// <summary>Properties for creating the environment; the app only ever assigns null.</summary>
    public class CoreWebView2CreationProperties { }

    public class WebView2 : Control, ISupportInitialize
    {
        double zoom = 1.0;
        Color bg = Color.White;
        bool inInit;
        TaskCompletionSource<bool> initTcs;
        bool initPending;

        public WebView2()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        [Browsable(false)] public CoreWebView2 CoreWebView2 { get; private set; }
        public CoreWebView2CreationProperties CreationProperties { get; set; }
        public bool AllowExternalDrop { get; set; } = true;

        public Color DefaultBackgroundColor
        {
            get => bg;
            set { bg = value; Invalidate(); }
        }

        /// <summary>Before initialisation the value is kept; afterwards a change raises ZoomFactorChanged
        /// (the real controller does so when the zoom changes).</summary>
        public double ZoomFactor
        {
            get => zoom;
            set
            {
                if (value <= 0) throw new ArgumentOutOfRangeException(nameof(value));
                bool changed = value != zoom;
                zoom = value;
                if (changed && CoreWebView2 != null) ZoomFactorChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler<EventArgs> ZoomFactorChanged;
        public event EventHandler<CoreWebView2InitializationCompletedEventArgs> CoreWebView2InitializationCompleted;

        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null, CoreWebView2ControllerOptions controllerOptions = null)
        {
            if (initTcs != null) return initTcs.Task;
            initTcs = new TaskCompletionSource<bool>();
            if (inInit) initPending = true;      // started at EndInit, as the real control does
            else StartInit();
            return initTcs.Task;
        }

        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment)
            => EnsureCoreWebView2Async(environment, null);

        void StartInit()
        {
            SynchronizationContext ctx = SynchronizationContext.Current;
            if (ctx != null) ctx.Post(_ => CompleteInit(), null);
            else CompleteInit();
        }

        void CompleteInit()
        {
            if (IsDisposed) { initTcs.TrySetCanceled(); return; }
            CoreWebView2 = new CoreWebView2();
            try { CoreWebView2InitializationCompleted?.Invoke(this, new CoreWebView2InitializationCompletedEventArgs(true)); }
            finally { initTcs.TrySetResult(true); }
        }

        void ISupportInitialize.BeginInit() { inInit = true; }

        void ISupportInitialize.EndInit()
        {
            inInit = false;
            if (initPending) { initPending = false; StartInit(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (var b = new SolidBrush(bg.A == 0 ? BackColor : bg)) e.Graphics.FillRectangle(b, ClientRectangle);
            base.OnPaint(e);
        }
    }
}
