/*
 * Evaluates a text formula with decimal arithmetic. Rounding rules are registered by index, and a
 * formula picks one wherever it writes "n(". Each Calculate call builds a new Parser that walks
 * the formula with one shared cursor. Factors are evaluated as they are read, and the rule lookup
 * goes back to the owning Nuke. Rules and formula are kept apart, so rules registered once still
 * hold after Config changes the formula. Any failure is logged and the result becomes 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace TalmeRio
{
    /// <summary>
    /// 無條捨去/四捨五入 計算器: GlobalState.NukeConfig 先以 SetRoundingRule 登記編號對應的捨入規則,
    /// 再以 Config 指定公式 (GlobalFunc.GetNuke 產生), Calculate 代入變數求值。
    /// 公式語法: 數字後緊接 "(" 表示以該編號的規則捨入括號內結果, 例如 "1(B*0(N-h)*R)-G-g";
    /// 單一字母為變數 (B 基本費, R 折扣率, N 月數 ...), 其餘數字為常數, 支援 + - * / 與括號。
    /// 規則名稱: none 不處理, r0/r1/r2 四捨五入到整數/1位/2位小數, ri2 四捨五入到十位,
    /// cut 無條件捨去到整數, ceil 無條件進位到整數, c10/c100 無條件捨去到十位/百位
    /// (與 GlobalFunc.GetHouseBase 的 1..8 同序)。
    /// </summary>
    public class Nuke
    {
        /// <summary>
        /// Maps an index to a rule name. Registering an index again replaces its rule.
        /// </summary>
        private readonly Dictionary<int, string> rules = new Dictionary<int, string>();
        private string formula = "";

        public string Formula
        {
            get { return formula; }
        }

        /// <summary>
        /// 登記捨入規則, idx 為公式中 "n(" 的 n。
        /// </summary>
        public void SetRoundingRule(int idx, string rule)
        {
            // Trimming and lowercasing let " R0 " match "r0". A name not known to ApplyRule falls
            // through to its default and leaves the value unchanged.
            rules[idx] = (rule ?? "none").Trim().ToLowerInvariant();
        }

        /// <summary>
        /// 指定計算公式; 空白公式的結果為 0。
        /// </summary>
        public void Config(string arp)
        {
            // Only stored here; syntax errors show up at Calculate time.
            formula = arp ?? "";
        }

        /// <summary>
        /// 代入變數計算公式。未提供的變數視為 0; 公式錯誤記錄後回傳 0。
        /// </summary>
        public double Calculate(Dictionary<string, double> vars)
        {
            if (string.IsNullOrWhiteSpace(formula)) return 0;
            try
            {
                // A new parser starts at position 0 on each call. A null variable map becomes
                // empty, so every variable then reads as 0.
                var p = new Parser(formula, vars ?? new Dictionary<string, double>(), this);
                decimal v = p.ParseAll();
                return (double)v;
            }
            catch (Exception e)
            {
                // Parse errors and decimal overflow both end here, so a failed formula looks like
                // a real result of 0.
                ErrorFunc.LogError("[Nuke] " + formula + " " + e.Message, 901);
                return 0;
            }
        }

        /// <summary>
        /// 以編號 idx 的規則處理數值; 未登記的編號不處理。
        /// </summary>
        public decimal ApplyRule(int idx, decimal v)
        {
            string rule;
            // An index never registered is treated as "none".
            if (!rules.TryGetValue(idx, out rule)) rule = "none";
            return ApplyRule(rule, v);
        }

        public static decimal ApplyRule(string rule, decimal v)
        {
            switch (rule)
            {
                case "r0":
                    // AwayFromZero rounds halves outward: 2.5 gives 3 and -2.5 gives -3, where the
                    // default banker's rounding would give 2 for 2.5.
                    return Math.Round(v, 0, MidpointRounding.AwayFromZero);
                case "r1":
                    return Math.Round(v, 1, MidpointRounding.AwayFromZero);
                case "r2":
                    return Math.Round(v, 2, MidpointRounding.AwayFromZero);
                case "ri2":
                    // Rounds to the nearest ten by scaling: 1234 → 123.4 → 123 → 1230, and 1235 →
                    // 123.5 → 124 → 1240.
                    return Math.Round(v / 10m, 0, MidpointRounding.AwayFromZero) * 10m;
                case "cut":
                    // Truncate moves toward zero, so -3.7 gives -3.
                    return Math.Truncate(v);
                case "ceil":
                    // Ceiling moves up: 3.2 gives 4 and -3.7 gives -3.
                    return Math.Ceiling(v);
                case "c10":
                    // Drops the ones digit: 1299 → 129.9 → 129 → 1290. With c100, 1299 becomes
                    // 1200. Negatives also move toward zero.
                    return Math.Truncate(v / 10m) * 10m;
                case "c100":
                    return Math.Truncate(v / 100m) * 100m;
                default:
                    // Also covers "none" and any unknown name.
                    return v;
            }
        }

        /// <summary>
        /// 遞迴下降解析: expr := term (('+'|'-') term)*, term := factor (('*'|'/') factor)*,
        /// factor := '-' factor | '(' expr ')' | 規則編號 '(' expr ')' | 數字 | 變數。
        /// 以 decimal 計算, 避免 0.9*1000 之類的二進位誤差影響進位與捨去。
        /// </summary>
        private sealed class Parser
        {
            private readonly string s;
            private readonly Dictionary<string, double> vars;
            private readonly Nuke owner;
            /// <summary>
            /// One cursor shared by all the parse methods; each method moves it past exactly what
            /// it consumes.
            /// </summary>
            private int pos;

            public Parser(string s, Dictionary<string, double> vars, Nuke owner)
            {
                this.s = s;
                this.vars = vars;
                this.owner = owner;
            }

            public decimal ParseAll()
            {
                decimal v = ParseExpr();
                SkipSpace();
                // Anything left over is an error: "B)" fails at the ')'.
                if (pos < s.Length) throw new FormatException("多餘字元 '" + s[pos] + "' 於位置 " + pos);
                return v;
            }

            private void SkipSpace()
            {
                while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++;
            }

            private decimal ParseExpr()
            {
                // Evaluating left to right makes "10-3-2" equal 5, not 9.
                decimal v = ParseTerm();
                while (true)
                {
                    SkipSpace();
                    if (pos >= s.Length) return v;
                    char c = s[pos];
                    if (c == '+')
                    {
                        pos++;
                        v += ParseTerm();
                    }
                    else if (c == '-')
                    {
                        pos++;
                        v -= ParseTerm();
                    }
                    else
                    {
                        // Any other character, such as a closing ')', is left for the caller.
                        return v;
                    }
                }
            }

            private decimal ParseTerm()
            {
                decimal v = ParseFactor();
                while (true)
                {
                    SkipSpace();
                    if (pos >= s.Length) return v;
                    char c = s[pos];
                    if (c == '*')
                    {
                        pos++;
                        v *= ParseFactor();
                    }
                    else if (c == '/')
                    {
                        pos++;
                        decimal d = ParseFactor();
                        // Division by zero gives 0 instead of throwing, so "B/N" with N missing
                        // gives 0.
                        v = d == 0 ? 0 : v / d;
                    }
                    else
                    {
                        return v;
                    }
                }
            }

            private decimal ParseFactor()
            {
                SkipSpace();
                if (pos >= s.Length) throw new FormatException("公式不完整");
                char c = s[pos];
                if (c == '-')
                {
                    pos++;
                    // The recursion lets signs stack: "--3" is 3.
                    return -ParseFactor();
                }
                if (c == '+')
                {
                    pos++;
                    return ParseFactor();
                }
                if (c == '(')
                {
                    pos++;
                    decimal v = ParseExpr();
                    Expect(')');
                    return v;
                }
                if (char.IsDigit(c) || c == '.')
                {
                    int start = pos;
                    while (pos < s.Length && (char.IsDigit(s[pos]) || s[pos] == '.')) pos++;
                    string num = s.Substring(start, pos - start);
                    // 數字緊接左括號: 以該編號的規則捨入括號內的結果
                    if (pos < s.Length && s[pos] == '(' && num.IndexOf('.') < 0)
                    {
                        int idx = int.Parse(num, CultureInfo.InvariantCulture);
                        pos++;
                        decimal inner = ParseExpr();
                        Expect(')');
                        return owner.ApplyRule(idx, inner);
                    }
                    // NumberStyles.Float accepts a leading dot, so ".5" is 0.5.
                    return decimal.Parse(num, NumberStyles.Float, CultureInfo.InvariantCulture);
                }
                if (char.IsLetter(c))
                {
                    int start = pos;
                    while (pos < s.Length && char.IsLetter(s[pos])) pos++;
                    string name = s.Substring(start, pos - start);
                    double dv;
                    // An exact match comes first, so a multi-letter key in the map wins over the
                    // letter-by-letter product.
                    if (vars.TryGetValue(name, out dv)) return ToDecimal(dv);
                    // 多字母但字典只有單字母時, 視為相乘 (例 "jp" = j*p)
                    if (name.Length > 1)
                    {
                        decimal prod = 1;
                        foreach (char ch in name)
                        {
                            double one;
                            // With j=2 and p=5, "jp" is 10. If any letter is missing, the whole
                            // product is 0.
                            prod *= vars.TryGetValue(ch.ToString(), out one) ? ToDecimal(one) : 0;
                        }
                        return prod;
                    }
                    // A missing single-letter variable counts as 0.
                    return 0;
                }
                throw new FormatException("無法辨識的字元 '" + c + "' 於位置 " + pos);
            }

            private void Expect(char c)
            {
                SkipSpace();
                if (pos >= s.Length || s[pos] != c) throw new FormatException("缺少 '" + c + "'");
                pos++;
            }

            private static decimal ToDecimal(double d)
            {
                // The cast below would throw on NaN or infinity, so those become 0.
                if (double.IsNaN(d) || double.IsInfinity(d)) return 0;
                // Values outside the decimal range also become 0 instead of throwing
                // OverflowException.
                if (d > (double)decimal.MaxValue || d < (double)decimal.MinValue) return 0;
                return (decimal)d;
            }
        }
    }
}
