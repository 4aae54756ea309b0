/*
 * Collects a slash-separated text entry in a borderless top-most popup and hands it back through a
 * callback. Show stores the callback and a tag, builds the controls once through Init (guarded by
 * isInit, which Load also checks), sets the title and starting text, then shows the form. Each
 * button reports its index to BnAcc. Index 4 removes duplicate entries with AccCheck, passes the
 * tag and result to SeatEvent, then hides the form. Index 5 only hides it. Losing focus also hides
 * the form, so the same instance is reused.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormKeySeat : Form
    {
        /// <summary>
        /// Six image buttons, but BnAcc acts only on indices 4 and 5.
        /// </summary>
        ImgBn[] bns;
        TextBox[] txs;
        /// <summary>
        /// Called as (typeTag, cleaned text) when the confirm button is pressed.
        /// </summary>
        public delegate void SeatDelegate(string t, string v);
        public SeatDelegate SeatEvent;
        public FormKeySeat()
        {
            InitializeComponent();
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
        }
        bool isInit = false;
        /// <summary>
        /// The calls run in this order: every button is registered with ResBox, then ImgBnRun gets
        /// the archive name, then ImgBnInit runs, and only after that is the text box added.
        /// </summary>
        void Init()
        {
            bns = new ImgBn[6];
            bns[0] = new ImgBn("remark_a14", new Size(36, 36), new Point(363, 283));
            bns[1] = new ImgBn("remark_a15", new Size(72, 36), new Point(401, 283));
            bns[2] = new ImgBn("remark_a11", new Size(72, 36), new Point(475, 283));
            bns[3] = new ImgBn("remark_a12", new Size(36, 36), new Point(549, 283));
            bns[4] = new ImgBn("hint_a1", new Size(130, 40), new Point(172, 335));
            bns[5] = new ImgBn("hint_a2", new Size(130, 40), new Point(322, 335));
            for (int i = 0; i < 6; i++)
            {
                // The index is passed as a string tag, and BnAcc turns it back into a number with
                // Convert.ToInt32.
                bns[i].SetEvent(BnAcc, i.ToString());
                ResBox.ImgBnAdd(ref bns[i]);
                Controls.Add(bns[i]);
            }

            ResBox.ImgBnRun("3k.zip");
            ResBox.ImgBnInit();

            txs = new TextBox[1];
            txs[0] = ToolUI.MakeTextBox(new Size(566, 232), new Point(15, 60), Color.FromArgb(255, 45, 45, 45),
                Color.FromArgb(255, 226, 226, 226), 14f, 1, false, true, 0, 1000, 0, 0);
            Controls.Add(txs[0]);
            // Lowercase letters pass the KeyPress filter and are then shown in upper case.
            txs[0].CharacterCasing = CharacterCasing.Upper;
            txs[0].KeyPress += FormKeySeat_KeyPress;
        }
        /// <summary>
        /// Lets through letters, digits, backspace, '.' and '/'. Setting Handled to true discards
        /// any other typed character.
        /// </summary>
        private void FormKeySeat_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= 'A' && e.KeyChar <= 'Z') ||
                (e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '\b' || e.KeyChar == '.'
                || e.KeyChar == '/')
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        void BnAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 4:
                    // Example: "A1/B2//A1" becomes "A1/B2" after the first pass, and the second
                    // pass leaves it as it is.
                    string vv = AccCheck(AccCheck(txs[0].Text));
                    SeatEvent?.Invoke(typeTag, vv);
                    Hide();
                    break;
                case 5:
                    Hide();
                    break;

            }
        }

        /// <summary>
        /// Splits on '/', drops empty pieces, keeps the first copy of each piece in its original
        /// order, and joins them again with '/'. Empty input returns "", and so does input made
        /// only of slashes, such as "//". The comparison is case-sensitive.
        /// </summary>
        string AccCheck(string dat)
        {
            string retstr = "";
            string[] ps = dat.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            List<string> targetArr = new List<string>();
            if (dat.Length <= 0) return "";
            if (ps.Length != 0)
            {
                for (int i = 0; i < ps.Length; i++)
                {
                    if (!targetArr.Contains(ps[i]))
                    {
                        targetArr.Add(ps[i]);
                    }
                }
                foreach (string t1 in targetArr)
                {
                    if (retstr == "")
                    {
                        retstr = t1;
                    }
                    else
                    {
                        retstr = retstr + "/" + t1;
                    }
                }
            }
            return retstr;

        }
        /// <summary>
        /// The tag given to Show, passed back as the first argument of SeatEvent.
        /// </summary>
        string typeTag = "";
        /// <summary>
        /// Each call replaces the previous callback and tag, so only the most recent caller gets
        /// the result.
        /// </summary>
        public void Show(string t, string v, string tagV, SeatDelegate func)
        {
            SeatEvent = func;
            typeTag = tagV;

            if (!isInit)
            {
                Init();
                isInit = true;
            }
            
            labelTitle.Text = t;
            txs[0].Text = v;
            base.Show();
        }

        /// <summary>
        /// Because Load checks the same flag, showing the form without the custom Show still builds
        /// the controls, and never builds them twice.
        /// </summary>
        private void FormKeySeat_Load(object sender, EventArgs e)
        {
            if (!isInit)
            {
                Init();
                isInit = true;
            }
        }

        /// <summary>
        /// Hides the form rather than closing it, so the controls and isInit stay valid for the
        /// next Show.
        /// </summary>
        private void FormKeySeat_Deactivate(object sender, EventArgs e)
        {
            this.Hide();
        }
    }
}
