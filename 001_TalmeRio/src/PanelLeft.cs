using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
    /// <summary>
    /// 左側條: the list of filters down the left side of the list screens (the web view starts at
    /// x 460). Each entry is an ImgBn labelled with its title; the entries form a radio group,
    /// so the chosen filter stays selected. A click calls the screen's handler with the entry key
    /// as text and the title; clicking the chosen entry again runs it again (refresh).
    /// <para>Screens rebuild it on every refresh: Dispose the old one, new PanelLeft, ShowLeftInfo,
    /// add it to Controls, and optionally SetOptd to mark the starting entry.</para>
    /// </summary>
    public class PanelLeft : Panel
    {
        private const int PanelWidth = 460;
        private const int PanelHeight = 900;
        private const int EntryX = 20;
        private const int EntryTop = 20;
        private const int EntryWidth = 420;
        private const int EntryHeight = 50;
        private const int EntryGap = 8;

        private static readonly Color entryLabelColor = Color.FromArgb(255, 61, 93, 101);

        private readonly Dictionary<int, ImgBn> entries = new Dictionary<int, ImgBn>();

        public PanelLeft()
        {
            Location = new Point(0, 0);
            Size = new Size(PanelWidth, PanelHeight);
            BackColor = Color.FromArgb(255, 202, 201, 201);
            DoubleBuffered = true;
        }

        /// <summary>
        /// Builds one entry per item, top to bottom in the dictionary's order (not key order).
        /// A click on an entry calls method(key.ToString(), title). Calling it again replaces the
        /// entries.
        /// </summary>
        public void ShowLeftInfo(Dictionary<int, string> infos, TwoStringDelegate method)
        {
            foreach (ImgBn old in entries.Values)
            {
                Controls.Remove(old);
                old.Dispose();
            }
            entries.Clear();
            if (infos == null || infos.Count == 0)
            {
                return;
            }

            // Entries shrink to fit when there are many (up to 22 on the household screen).
            int n = infos.Count;
            int h = EntryHeight;
            int room = PanelHeight - 2 * EntryTop;
            if (n * (h + EntryGap) > room)
            {
                h = Math.Max(24, room / n - 4);
            }
            int gap = n * (h + EntryGap) > room ? 4 : EntryGap;
            int labelSize = h >= 40 ? 16 : (h >= 30 ? 14 : 12);

            List<ImgBn> group = new List<ImgBn>();
            int y = EntryTop;
            foreach (KeyValuePair<int, string> kv in infos)
            {
                ImgBn bn = new ImgBn("", new Size(EntryWidth, h), new Point(EntryX, y));
                bn.BackColor = Color.Transparent;
                bn.SetLabel(kv.Value, entryLabelColor, labelSize);
                bn.SetCanLock();
                bn.SetUnLock();
                bn.SetEvent(method, kv.Key.ToString());
                bn.Init();
                entries[kv.Key] = bn;
                group.Add(bn);
                Controls.Add(bn);
                y += h + gap;
            }
            foreach (ImgBn a in group)
            {
                foreach (ImgBn b in group)
                {
                    a.AddXOR(b);
                }
            }
        }

        /// <summary>
        /// Marks the entry with this key as chosen (the others not), without calling the handler.
        /// An unknown key changes nothing.
        /// </summary>
        public void SetOptd(int key)
        {
            ImgBn bn;
            if (entries.TryGetValue(key, out bn))
            {
                bn.SetOpted();
            }
        }
    }
}
