// Replacement for the maker's admin web site (GlobalFunc.SiteRoot), written for this project from the
// program's calls (GlobalFunc.SiteCall/SiteDbList/SiteLoadDb/SiteUploadDB, HtmlCall.ForSiteCall*):
//   login.php (also the bare root and index.php)  the sign-in; it gives a token (a JWT, HS256) and, in
//                                                 the program's window, hands it to the program
//                                                 (HtmlCall.ForSiteCall2("listfirst", token)).
//   show.php?sns=&rn=                             the list page: the program's own copies (sns) and the
//                                                 databases uploaded here, with their times; its buttons
//                                                 call HtmlCall.ForSiteCall/2/3 (list, open, up, lastdb,
//                                                 rdb). Signed out, it is the sign-in.
//   dnDb.php?idx=&jwt=&rn=                        one stored database (403/404 with "code#msg" otherwise).
//   upDb.php?sn=&jwt=&rn=                         a multipart upload (WebClient.UploadFile); the reply is
//                                                 "code#msg": 1 stored, below 0 refused.
//   logout.php                                    forgets the sign-in cookie.
// The databases are kept in a folder: db/<idx>.db and uploads.tsv (idx, sn, time, size, user).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace TalmeRio.AdminSite
{
    /// <summary>A database uploaded to the site.</summary>
    public sealed class StoredDb
    {
        public int Idx;
        public string Sn;
        public DateTime Time;
        public long Size;
        public string User;
    }

    public sealed class SiteServer : IDisposable
    {
        public const long MaxUpload = 200L * 1024 * 1024;
        public static readonly TimeSpan TokenLife = TimeSpan.FromHours(8);
        const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

        readonly int port;
        readonly string dataDir;
        readonly string user;
        readonly string password;
        readonly byte[] secret = new byte[32];
        readonly object gate = new object();
        readonly List<StoredDb> dbs = new List<StoredDb>();
        HttpListener listener;
        Thread worker;

        public SiteServer(int port, string dataDir, string user, string password)
        {
            this.port = port;
            this.dataDir = Path.GetFullPath(dataDir);
            this.user = user;
            this.password = password;
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) rng.GetBytes(secret);
        }

        /// <summary>The address to give the program as its SiteRoot.</summary>
        public string Root => "http://127.0.0.1:" + port.ToString(CultureInfo.InvariantCulture) + "/ma/";

        /// <summary>The stored databases, oldest first.</summary>
        public List<StoredDb> Databases
        {
            get { lock (gate) return dbs.ToList(); }
        }

        public string DbFile(int idx) => Path.Combine(dataDir, "db", idx.ToString(CultureInfo.InvariantCulture) + ".db");
        string IndexFile => Path.Combine(dataDir, "uploads.tsv");

        public void Start()
        {
            Directory.CreateDirectory(Path.Combine(dataDir, "db"));
            LoadIndex();
            HttpListener l = new HttpListener();
            l.Prefixes.Add("http://127.0.0.1:" + port.ToString(CultureInfo.InvariantCulture) + "/");
            l.Start();
            listener = l;
            worker = new Thread(() => Loop(l)) { IsBackground = true, Name = "AdminSite" };
            worker.Start();
        }

        public void Stop()
        {
            HttpListener l = listener;
            listener = null;
            if (l == null) return;
            try { l.Stop(); l.Close(); } catch (Exception) { }
            if (worker != null && worker != Thread.CurrentThread) worker.Join(5000);
            worker = null;
        }

        public void Dispose() => Stop();

        void LoadIndex()
        {
            lock (gate)
            {
                dbs.Clear();
                if (!File.Exists(IndexFile)) return;
                foreach (string line in File.ReadAllLines(IndexFile, Encoding.UTF8))
                {
                    string[] p = line.Split('\t');
                    if (p.Length < 5 || !int.TryParse(p[0], out int idx)) continue;
                    DateTime.TryParseExact(p[2], TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime t);
                    long.TryParse(p[3], out long size);
                    dbs.Add(new StoredDb { Idx = idx, Sn = p[1], Time = t, Size = size, User = p[4] });
                }
            }
        }

        void Loop(HttpListener l)
        {
            while (l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = l.GetContext(); }
                catch (Exception) { break; }
                try { Handle(ctx); }
                catch (Exception e)
                {
                    try { Reply(ctx.Response, 500, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("-9#" + e.Message)); }
                    catch (Exception) { }
                }
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            HttpListenerRequest rq = ctx.Request;
            HttpListenerResponse rs = ctx.Response;
            string raw = rq.RawUrl ?? "/";
            int qi = raw.IndexOf('?');
            string path = (qi < 0 ? raw : raw.Substring(0, qi)).ToLowerInvariant();
            Dictionary<string, string> q = ParseQuery(qi < 0 ? "" : raw.Substring(qi + 1));
            // the body is read first, whatever the reply (a client still sending gets its answer)
            byte[] body = ReadBody(rq);
            switch (path)
            {
                case "/ma":
                case "/ma/":
                case "/ma/index.php":
                case "/ma/login.php":
                    if (rq.HttpMethod == "POST") SignIn(rs, ParseQuery(Encoding.UTF8.GetString(body ?? new byte[0])));
                    else Html(rs, SignInPage(""));
                    break;
                case "/ma/logout.php":
                    rs.AppendHeader("Set-Cookie", "jwt=; Path=/ma/; Max-Age=0");
                    Html(rs, SignInPage("已登出"));
                    break;
                case "/ma/show.php":
                    string who = CheckToken(TokenOf(rq, q));
                    Html(rs, who == null ? SignInPage("") : ListPage(who, Get(q, "sns")));
                    break;
                case "/ma/dndb.php":
                    Download(rq, rs, q);
                    break;
                case "/ma/updb.php":
                    Upload(rq, rs, q, body);
                    break;
                default:
                    Reply(rs, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("-404#查無此頁"));
                    break;
            }
        }

        // ---- sign-in and token -------------------------------------------------------------

        void SignIn(HttpListenerResponse rs, Dictionary<string, string> f)
        {
            string u = Get(f, "user");
            if (!(SameText(u, user) && SameText(Get(f, "pw"), password)))
            {
                Html(rs, SignInPage("帳號或密碼錯誤!!"));
                return;
            }
            string t = IssueToken(u);
            rs.AppendHeader("Set-Cookie", "jwt=" + t + "; Path=/ma/; HttpOnly");
            StringBuilder s = Head("登入");
            s.Append("<p>登入成功: ").Append(H(u)).Append("</p>");
            s.Append("<p><a href='show.php'>社區資料庫</a></p>");
            // In the program's window the token goes to the program, which then opens the list.
            s.Append("<script>var jwt='").Append(Js(t)).Append("';");
            s.Append("if(window.chrome&&window.chrome.webview&&window.chrome.webview.hostObjects){window.chrome.webview.hostObjects.HtmlCall.ForSiteCall2('listfirst',jwt);}");
            s.Append("else{location.href='show.php';}</script></body></html>");
            Html(rs, s.ToString());
        }

        /// <summary>A token for the user, valid for TokenLife.</summary>
        public string IssueToken(string who)
        {
            long exp = DateTimeOffset.UtcNow.Add(TokenLife).ToUnixTimeSeconds();
            string head = B64(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}"));
            string body = B64(Encoding.UTF8.GetBytes("{\"sub\":\"" + JsonText(who) + "\",\"exp\":" + exp.ToString(CultureInfo.InvariantCulture) + "}"));
            return head + "." + body + "." + B64(Sign(head + "." + body));
        }

        /// <summary>The user a token of this site names, or null (none, malformed, forged or expired).</summary>
        public string CheckToken(string token)
        {
            if (string.IsNullOrEmpty(token)) return null;
            string[] p = token.Split('.');
            if (p.Length != 3) return null;
            try
            {
                byte[] want = Sign(p[0] + "." + p[1]);
                byte[] got = UnB64(p[2]);
                if (want.Length != got.Length) return null;
                int diff = 0;
                for (int i = 0; i < want.Length; i++) diff |= want[i] ^ got[i];
                if (diff != 0) return null;
                Match m = Regex.Match(Encoding.UTF8.GetString(UnB64(p[1])), "^\\{\"sub\":\"((?:[^\"\\\\]|\\\\.)*)\",\"exp\":(\\d+)\\}$");
                if (!m.Success) return null;
                if (long.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) < DateTimeOffset.UtcNow.ToUnixTimeSeconds()) return null;
                return Regex.Unescape(m.Groups[1].Value);
            }
            catch (FormatException)
            {
                return null;
            }
        }

        static string TokenOf(HttpListenerRequest rq, Dictionary<string, string> q)
        {
            string t = Get(q, "jwt");
            if (t.Length > 0) return t;
            foreach (string c in (rq.Headers["Cookie"] ?? "").Split(';'))
            {
                string[] kv = c.Trim().Split(new[] { '=' }, 2);
                if (kv.Length == 2 && kv[0] == "jwt") return kv[1];
            }
            return "";
        }

        byte[] Sign(string s)
        {
            using (HMACSHA256 h = new HMACSHA256(secret)) return h.ComputeHash(Encoding.ASCII.GetBytes(s));
        }

        static bool SameText(string a, string b)
        {
            byte[] x = Encoding.UTF8.GetBytes(a ?? ""), y = Encoding.UTF8.GetBytes(b ?? "");
            int diff = x.Length ^ y.Length;
            for (int i = 0; i < Math.Min(x.Length, y.Length); i++) diff |= x[i] ^ y[i];
            return diff == 0;
        }

        static string B64(byte[] b) => Convert.ToBase64String(b).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        static byte[] UnB64(string s)
        {
            s = s.Replace('-', '+').Replace('_', '/');
            return Convert.FromBase64String(s + new string('=', (4 - s.Length % 4) % 4));
        }

        static string JsonText(string s)
        {
            StringBuilder b = new StringBuilder();
            foreach (char c in s)
            {
                if (c == '"' || c == '\\') b.Append('\\').Append(c);
                else if (c < ' ') b.Append("\\u").Append(((int)c).ToString("x4"));
                else b.Append(c);
            }
            return b.ToString();
        }

        // ---- databases ---------------------------------------------------------------------

        static bool ValidSn(string sn) => Regex.IsMatch(sn, "^[A-Z0-9_-]{1,40}$");

        void Upload(HttpListenerRequest rq, HttpListenerResponse rs, Dictionary<string, string> q, byte[] body)
        {
            string who = CheckToken(TokenOf(rq, q));
            if (who == null) { Text(rs, "-1#登入逾時，請重新登入!!"); return; }
            string sn = Get(q, "sn").Trim().ToUpperInvariant();
            if (!ValidSn(sn)) { Text(rs, "-2#序號錯誤!!"); return; }
            if (body == null) { Text(rs, "-4#檔案過大!!"); return; }
            byte[] file = FilePart(rq.ContentType, body);
            if (file == null || file.Length == 0) { Text(rs, "-3#沒有收到資料庫檔案!!"); return; }
            StoredDb d;
            lock (gate)
            {
                int idx = dbs.Count == 0 ? 1 : dbs.Max(x => x.Idx) + 1;
                d = new StoredDb { Idx = idx, Sn = sn, Time = DateTime.Now, Size = file.Length, User = who };
                File.WriteAllBytes(DbFile(idx), file);
                File.AppendAllText(IndexFile, idx.ToString(CultureInfo.InvariantCulture) + "\t" + sn + "\t" + d.Time.ToString(TimeFormat, CultureInfo.InvariantCulture)
                    + "\t" + d.Size.ToString(CultureInfo.InvariantCulture) + "\t" + who.Replace('\t', ' ').Replace('\n', ' ') + "\n", new UTF8Encoding(false));
                dbs.Add(d);
            }
            Text(rs, "1#上傳完成: " + sn + " " + d.Time.ToString(TimeFormat, CultureInfo.InvariantCulture));
        }

        void Download(HttpListenerRequest rq, HttpListenerResponse rs, Dictionary<string, string> q)
        {
            if (CheckToken(TokenOf(rq, q)) == null)
            {
                Reply(rs, 403, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("-1#登入逾時，請重新登入!!"));
                return;
            }
            StoredDb d = null;
            if (int.TryParse(Get(q, "idx"), NumberStyles.None, CultureInfo.InvariantCulture, out int idx))
            {
                lock (gate) d = dbs.FirstOrDefault(x => x.Idx == idx);
            }
            if (d == null || !File.Exists(DbFile(d.Idx)))
            {
                Reply(rs, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("-2#查無此資料庫!!"));
                return;
            }
            rs.AppendHeader("Content-Disposition", "attachment; filename=efast.db");
            Reply(rs, 200, "application/octet-stream", File.ReadAllBytes(DbFile(d.Idx)));
        }

        /// <summary>The body, or null when it is larger than MaxUpload.</summary>
        static byte[] ReadBody(HttpListenerRequest rq)
        {
            if (!rq.HasEntityBody) return new byte[0];
            using (MemoryStream ms = new MemoryStream())
            {
                byte[] buf = new byte[81920];
                int n;
                bool tooBig = false;
                while ((n = rq.InputStream.Read(buf, 0, buf.Length)) > 0)
                {
                    if (ms.Length + n > MaxUpload) tooBig = true;
                    if (!tooBig) ms.Write(buf, 0, n);
                }
                return tooBig ? null : ms.ToArray();
            }
        }

        /// <summary>The content of the multipart part named "file" (or the first file part), or null.</summary>
        public static byte[] FilePart(string contentType, byte[] body)
        {
            int bi = (contentType ?? "").IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (bi < 0) return null;
            string boundary = contentType.Substring(bi + 9).Split(';')[0].Trim().Trim('"');
            byte[] delim = Encoding.ASCII.GetBytes("--" + boundary);
            byte[] next = Encoding.ASCII.GetBytes("\r\n--" + boundary);
            byte[] blank = Encoding.ASCII.GetBytes("\r\n\r\n");
            int pos = Find(body, delim, 0);
            while (pos >= 0)
            {
                int hs = pos + delim.Length;
                if (hs + 2 > body.Length || (body[hs] == '-' && body[hs + 1] == '-')) return null;
                hs += 2;
                int he = Find(body, blank, hs);
                if (he < 0) return null;
                string heads = Encoding.UTF8.GetString(body, hs, he - hs);
                int ds = he + blank.Length;
                int de = Find(body, next, ds);
                if (de < 0) return null;
                if (heads.IndexOf("name=\"file\"", StringComparison.OrdinalIgnoreCase) >= 0 || heads.IndexOf("filename=", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    byte[] r = new byte[de - ds];
                    Buffer.BlockCopy(body, ds, r, 0, r.Length);
                    return r;
                }
                pos = de + 2;
            }
            return null;
        }

        static int Find(byte[] a, byte[] x, int from)
        {
            for (int i = from; i <= a.Length - x.Length; i++)
            {
                if (a[i] != x[0]) continue;
                int j = 1;
                while (j < x.Length && a[i + j] == x[j]) j++;
                if (j == x.Length) return i;
            }
            return -1;
        }

        // ---- pages -------------------------------------------------------------------------

        static StringBuilder Head(string title)
        {
            StringBuilder s = new StringBuilder();
            s.Append("<!DOCTYPE html><html><head><meta charset='utf-8'><title>管理網站 - ").Append(H(title)).Append("</title>");
            s.Append("<style>body{font-family:sans-serif;background:#e8e8e8;margin:16px}table{border-collapse:collapse;width:100%;margin-bottom:16px}");
            s.Append("td,th{border:1px solid #bdbcbc;padding:4px 8px;text-align:left}th{background:#cac9c9}tr:hover td{background:#f6f6f6}.msg{color:#c00}</style></head><body>");
            return s;
        }

        static string SignInPage(string msg)
        {
            StringBuilder s = Head("登入");
            s.Append("<h1>管理網站登入</h1>");
            if (msg.Length > 0) s.Append("<p class=msg>").Append(H(msg)).Append("</p>");
            s.Append("<form method='post' action='login.php'><p>帳號 <input name='user'></p><p>密碼 <input name='pw' type='password'></p>");
            s.Append("<p><button type='submit'>登入</button></p></form></body></html>");
            return s.ToString();
        }

        string ListPage(string who, string sns)
        {
            StringBuilder s = Head("社區資料庫");
            s.Append("<h1>社區資料庫</h1><p>管理者: ").Append(H(who));
            s.Append(" <button onclick=\"sc1('list')\">重新整理</button> <a href='logout.php'>登出</a></p>");

            // the program's own copies: "SN,yyyy-MM-dd HH:mm:ss" (or "SN,0" without a file), joined by '#'
            s.Append("<h2>本機資料庫</h2><table><tr><th>序號</th><th>本機時間</th><th>選項</th></tr>");
            int n = 0;
            foreach (string e in sns.Split(new[] { '#' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] p = e.Split(new[] { ',' }, 2);
                string sn = p[0], t = p.Length > 1 ? p[1] : "0";
                bool has = t != "0";
                s.Append("<tr><td>").Append(H(sn)).Append("</td><td>").Append(has ? H(t) : "未下載").Append("</td><td>");
                if (has)
                {
                    s.Append("<button onclick=\"sc2('open','").Append(H(Js(sn))).Append("')\">開啟</button> ");
                    s.Append("<button onclick=\"sc3('up','").Append(H(Js(sn))).Append("','')\">上傳</button>");
                }
                s.Append("</td></tr>");
                n++;
            }
            if (n == 0) s.Append("<tr><td colspan=3>沒有本機資料庫</td></tr>");
            s.Append("</table>");

            s.Append("<h2>網站上的資料庫</h2><table><tr><th>序號</th><th>上傳時間</th><th>大小</th><th>上傳者</th><th>選項</th></tr>");
            List<StoredDb> all = Databases;
            if (all.Count == 0) s.Append("<tr><td colspan=5>尚無上傳的資料庫</td></tr>");
            foreach (IGrouping<string, StoredDb> g in all.GroupBy(x => x.Sn).OrderBy(x => x.Key, StringComparer.Ordinal))
            {
                bool first = true;
                foreach (StoredDb d in g.OrderByDescending(x => x.Idx))
                {
                    string idx = d.Idx.ToString(CultureInfo.InvariantCulture);
                    s.Append("<tr><td>").Append(H(d.Sn)).Append("</td><td>").Append(d.Time.ToString(TimeFormat, CultureInfo.InvariantCulture));
                    s.Append("</td><td>").Append(d.Size.ToString("N0", CultureInfo.InvariantCulture)).Append("</td><td>").Append(H(d.User)).Append("</td><td>");
                    s.Append("<button onclick=\"sc3('").Append(first ? "lastdb" : "rdb").Append("','").Append(idx).Append("','").Append(H(Js(d.Sn))).Append("')\">");
                    s.Append(first ? "下載最新" : "下載此版").Append("</button></td></tr>");
                    first = false;
                }
            }
            s.Append("</table>");
            s.Append("<script>function hobj(){return window.chrome.webview.hostObjects.HtmlCall;}");
            s.Append("async function sc1(a){await hobj().ForSiteCall(a);}");
            s.Append("async function sc2(a,b){await hobj().ForSiteCall2(a,b);}");
            s.Append("async function sc3(a,b,c){await hobj().ForSiteCall3(a,b,c);}</script></body></html>");
            return s.ToString();
        }

        // ---- helpers -----------------------------------------------------------------------

        /// <summary>Text for HTML: the five markup characters escaped, the rest (Chinese too) as it is.</summary>
        static string H(string s) => (s ?? "").Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");

        /// <summary>Text for a single-quoted script string: letters and digits kept, the rest as \uXXXX.</summary>
        static string Js(string s)
        {
            StringBuilder b = new StringBuilder();
            foreach (char c in s ?? "")
            {
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '.' || c == '_' || c == '-') b.Append(c);
                else b.Append("\\u").Append(((int)c).ToString("x4"));
            }
            return b.ToString();
        }

        static string Get(Dictionary<string, string> d, string k) => d.TryGetValue(k, out string v) ? v : "";

        static Dictionary<string, string> ParseQuery(string q)
        {
            Dictionary<string, string> d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string part in q.Split('&'))
            {
                if (part.Length == 0) continue;
                string[] kv = part.Split(new[] { '=' }, 2);
                d[Unescape(kv[0])] = kv.Length > 1 ? Unescape(kv[1]) : "";
            }
            return d;
        }

        static string Unescape(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));

        static void Html(HttpListenerResponse rs, string html) => Reply(rs, 200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(html));

        static void Text(HttpListenerResponse rs, string text) => Reply(rs, 200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text));

        static void Reply(HttpListenerResponse rs, int status, string type, byte[] body)
        {
            rs.StatusCode = status;
            rs.ContentType = type;
            rs.AddHeader("Cache-Control", "no-store");
            rs.ContentLength64 = body.Length;
            rs.OutputStream.Write(body, 0, body.Length);
            rs.OutputStream.Close();
            rs.Close();
        }
    }
}
