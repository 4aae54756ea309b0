/*
 * Builds and drives four overlay panels on Form711 (B1 to B4) and normalizes house-number input
 * when a text box loses focus. Each Init method starts with ResBox.Clear(), creates ImgBn buttons,
 * registers each through ImgBnAdd, then calls ImgBnRun with a zip name and ImgBnInit before the
 * buttons are styled and placed on the panel. Each button is bound with SetEvent to a BnAcc method
 * and an index string, and that method parses the index in a switch. A panel is closed by moving
 * it to x=10000 rather than removing it, and other cases call save, area or fast-input routines
 * defined elsewhere in the partial class. The input fields are TextBoxPro objects whose inner
 * txtBox is added to the panel, with key filters, Enter handling and upper casing set per field.
 */
using Newtonsoft.Json;
using SkiaSharp;
using Sunny.UI;
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Data.SqlTypes;
namespace TalmeRio
{
    public partial class Form711
    {
        #region 通用/回车/删除

        /// <summary>
        /// Casts sender to UITextBox, so it only works when attached to UITextBox controls; any
        /// other sender type throws InvalidCastException.
        /// </summary>
        private void Form711SmTxtBox_Leave(object sender, EventArgs e)
        {
            // An empty box is left as is, so clearing a field never triggers a lookup.
            if (((UITextBox)sender).Text == "") return;
            // Whatever GetSMHouseNo returns for the typed text and the configured maximum length
            // overwrites the user's input.
            string strRes = SqlFunc.GetSMHouseNo(((UITextBox)sender).Text, GlobalState.cfgHouseNoMaxLen);
            ((UITextBox)sender).Text = strRes;

        }
        #endregion

        #region B1房屋基本信息
        /// <summary>
        /// Click dispatcher for the B1 panel: t is the index string given to SetEvent and arp is
        /// not read here. A non-numeric t makes Convert.ToInt32 throw FormatException, and numbers
        /// outside 0 to 24 match no case and do nothing.
        /// </summary>
        private void BnAccB1(string t, string arp)
        {

            switch (Convert.ToInt32(t))
            {
                case 0:
                    // Hides the panel by moving it far off-screen; its child controls and their
                    // text stay in place for the next time it is shown.
                    panelB1.Location = new Point(10000, 0);
                    break;
                case 1:
                    // Cases 1 to 20 all call AreaSet with t minus one and 0, for example t "7"
                    // reaches case 7 and calls AreaSet(6, 0).
                    AreaSet(0, 0);
                    break;
                case 2:
                    AreaSet(1, 0);
                    break;
                case 3:
                    AreaSet(2, 0);
                    break;
                case 4:
                    AreaSet(3, 0);
                    break;
                case 5:
                    AreaSet(4, 0);
                    break;
                case 6:
                    AreaSet(5, 0);
                    break;
                case 7:
                    AreaSet(6, 0);
                    break;
                case 8:
                    AreaSet(7, 0);
                    break;
                case 9:
                    AreaSet(8, 0);
                    break;
                case 10:
                    AreaSet(9, 0);
                    break;
                case 11:
                    AreaSet(10, 0);
                    break;
                case 12:
                    AreaSet(11, 0);
                    break;
                case 13:
                    AreaSet(12, 0);
                    break;
                case 14:
                    AreaSet(13, 0);
                    break;
                case 15:
                    AreaSet(14, 0);
                    break;
                case 16:
                    AreaSet(15, 0);
                    break;
                case 17:
                    AreaSet(16, 0);
                    break;
                case 18:
                    AreaSet(17, 0);
                    break;
                case 19:
                    AreaSet(18, 0);
                    break;
                case 20:
                    AreaSet(19, 0);
                    break;
                case 21:
                    // Cases 21 and 22 choose B1FastInput mode 0 or 1.
                    B1FastInput(0);
                    break;
                case 22:
                    B1FastInput(1);
                    break;
                case 23:
                    // Case 23 calls Save1Next and leaves the panel where it is.
                    Save1Next();
                    break;
                case 24:
                    // Case 24 closes the panel only when Save1 returns a positive number; zero or
                    // a negative result keeps it open so the user can correct input.
                    int rollres = Save1();
                    if (rollres > 0) panelB1.Location = new Point(10000, 0);
                    break;
            }
        }
        #endregion

        #region B2快速录入
        /// <summary>
        /// 图片初始化
        /// </summary>
        private void InitB2()
        {
            // Panel B2 has two buttons: index 0 closes it and index 1 runs the fast save.
            bnsB2 = new ImgBn[2];

            // Cleared before adding, so only this panel's buttons are in ResBox when ImgBnRun and
            // ImgBnInit are called.
            ResBox.Clear();
            bnsB2[0] = new ImgBn("public_b1", new Size(50, 28), new Point(211, 1));
            bnsB2[1] = new ImgBn("public_b5", new Size(160, 50), new Point(Form711_TXB162, 150));
            // The string passed here is exactly what BnAccB2 receives as t and parses, so it must
            // match a case in that switch.
            bnsB2[0].SetEvent(BnAccB2, 0.ToString());
            ResBox.ImgBnAdd(ref bnsB2[0]);
            bnsB2[1].SetEvent(BnAccB2, 1.ToString());
            ResBox.ImgBnAdd(ref bnsB2[1]);

            // Runs after both buttons are added, using the 21b2.zip resource.
            ResBox.ImgBnRun("21b2.zip");
            ResBox.ImgBnInit();
            for (int i = 0; i < bnsB2.Length; i++)
            {
                // Transparency is applied after ImgBnInit, so whatever ImgBnInit sets for
                // BackColor is replaced.
                bnsB2[i].BackColor = Color.Transparent;
            }
            panelB2.Controls.Add(bnsB2[0]);
            panelB2.Controls.Add(bnsB2[1]);
            txsB2 = new TextBoxPro[1];
            // Single input box; its x and y come from the Form711_TXB166 and Form711_TXB164 fields
            // rather than literals.
            txsB2[0] = ToolUI.MakeTextBoxPro(new Size(150, 44), new Point(Form711_TXB166, Form711_TXB164), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 5, 0, 0);
            panelB2.Controls.Add(txsB2[0].txtBox);
            // Initialised with NumKeyPress.
            txsB2[0].Init(0, "", KeyPressType.NumKeyPress, true, false);
        }
        /// <summary>
        /// 功能事件
        /// </summary>
        /// <param name="t"></param>
        /// <param name="arp"></param>
        private void BnAccB2(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0:
                    // Closes the panel by moving it off-screen, the same way B1 does.
                    panelB2.Location = new Point(10000, 0);
                    break;
                case 1:
                    // Saving does not move the panel, so it stays open after B1FastSave.
                    B1FastSave();
                    break;
            }
        }
        #endregion

        #region B3入户登记/修改

        /// <summary>
        /// 图片初始化
        /// </summary>

        private void InitB3()
        {
            // Four buttons: 0 closes, 1 saves, and 2 and 3 both use the hhod_b1 image.
            bnsB3 = new ImgBn[4];

            ResBox.Clear();
            bnsB3[0] = new ImgBn("public_b1", new Size(50, 28), new Point(1243, 1));
            bnsB3[1] = new ImgBn("public_b7", new Size(Form711_TXB1130, Form711_TXB174), new Point(1143, 49));
            bnsB3[2] = new ImgBn("hhod_b1", new Size(40, 38), new Point(969, 461));
            // The y of this button is Form711_TXB1130 + 33; the same field also sets the width of
            // bnsB3[1] and the y of txsB3[0], so changing it moves and resizes several controls at
            // once.
            bnsB3[3] = new ImgBn("hhod_b1", new Size(40, 38), new Point(969, Form711_TXB1130 + 33));
            bnsB3[0].SetEvent(BnAccB3, 0.ToString());
            ResBox.ImgBnAdd(ref bnsB3[0]);
            bnsB3[1].SetEvent(BnAccB3, 1.ToString());
            ResBox.ImgBnAdd(ref bnsB3[1]);
            bnsB3[2].SetEvent(BnAccB3, 2.ToString());
            ResBox.ImgBnAdd(ref bnsB3[2]);
            bnsB3[3].SetEvent(BnAccB3, 3.ToString());
            ResBox.ImgBnAdd(ref bnsB3[3]);
            // B3 loads 21b3.zip, the same archive InitB4 uses.
            ResBox.ImgBnRun("21b3.zip");
            ResBox.ImgBnInit();
            for (int i = 0; i < bnsB3.Length; i++)
            {
                bnsB3[i].BackColor = Color.Transparent;
            }
            // Only buttons 2 and 3 get SetOnOff; BnAccB3 has no case for index 2 or 3, so their
            // clicks do nothing in that switch.
            bnsB3[2].SetOnOff();
            bnsB3[3].SetOnOff();
            panelB3.Controls.Add(bnsB3[0]);
            panelB3.Controls.Add(bnsB3[1]);
            panelB3.Controls.Add(bnsB3[2]);
            panelB3.Controls.Add(bnsB3[3]);
            // Eleven boxes: indices 0 to 7 form a column at x=747 about 60 px apart (398, 460, 520
            // and so on), and indices 8 to 10 form a row at y=817 running right to left from
            // x=1034 to 732, 151 px apart, with a bluish background.
            txsB3 = new TextBoxPro[11];
            txsB3[0] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB190, 44), new Point(747, Form711_TXB1130 + 30), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 4, 1, 0);
            txsB3[1] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB190, 44), new Point(747, 398), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 4, 2, 0);
            txsB3[2] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB190, 44), new Point(747, 460), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 4, 3, 0);
            txsB3[3] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB190, 44), new Point(747, 520), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 4, 4, 0);
            txsB3[4] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB190, 44), new Point(747, 580), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 4, 5, 0);
            txsB3[5] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB190, 44), new Point(747, 640), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 4, 6, 0);
            txsB3[6] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB190, 44), new Point(747, 700), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 4, 7, 0);
            txsB3[7] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB190, 44), new Point(747, 760), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 4, 8, 0);
            txsB3[8] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB176, 46), new Point(1034, 817), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 212, 226, 240), 14, 1, false, false, 2, 4, 9, 0);
            txsB3[9] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB176, 46), new Point(883, 817), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 212, 226, 240), 14, 1, false, false, 2, 4, 9, 0);
            txsB3[10] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB176, 46), new Point(732, 817), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 212, 226, 240), 14, 1, false, false, 2, 4, 9, 0);
            // Enter handling is attached only to boxes 0 to 7; the three boxes in the bottom row
            // do not get Form711_EnterKeyDown.
            txsB3[0].txtBox.KeyDown += Form711_EnterKeyDown;
            txsB3[1].txtBox.KeyDown += Form711_EnterKeyDown;
            txsB3[2].txtBox.KeyDown += Form711_EnterKeyDown;
            txsB3[3].txtBox.KeyDown += Form711_EnterKeyDown;
            txsB3[4].txtBox.KeyDown += Form711_EnterKeyDown;
            txsB3[5].txtBox.KeyDown += Form711_EnterKeyDown;
            txsB3[6].txtBox.KeyDown += Form711_EnterKeyDown;
            txsB3[7].txtBox.KeyDown += Form711_EnterKeyDown;
            panelB3.Controls.Add(txsB3[0].txtBox);
            panelB3.Controls.Add(txsB3[1].txtBox);
            panelB3.Controls.Add(txsB3[2].txtBox);
            panelB3.Controls.Add(txsB3[3].txtBox);
            panelB3.Controls.Add(txsB3[4].txtBox);
            panelB3.Controls.Add(txsB3[5].txtBox);
            panelB3.Controls.Add(txsB3[6].txtBox);
            panelB3.Controls.Add(txsB3[7].txtBox);
            panelB3.Controls.Add(txsB3[8].txtBox);
            panelB3.Controls.Add(txsB3[9].txtBox);
            panelB3.Controls.Add(txsB3[10].txtBox);

            // Box 0 takes NumKeyPress; boxes 1 to 10 take EngNumMinusKeyPress.
            txsB3[0].Init(0, "", KeyPressType.NumKeyPress, true, false);
            txsB3[1].Init(0, "", KeyPressType.EngNumMinusKeyPress, false, false);
            txsB3[2].Init(0, "", KeyPressType.EngNumMinusKeyPress, false, false);
            txsB3[3].Init(0, "", KeyPressType.EngNumMinusKeyPress, false, false);
            txsB3[4].Init(0, "", KeyPressType.EngNumMinusKeyPress, false, false);
            txsB3[5].Init(0, "", KeyPressType.EngNumMinusKeyPress, false, false);
            txsB3[6].Init(0, "", KeyPressType.EngNumMinusKeyPress, false, false);
            txsB3[7].Init(0, "", KeyPressType.EngNumMinusKeyPress, false, false);
            txsB3[8].Init(0, "", KeyPressType.EngNumMinusKeyPress, false, false);
            txsB3[9].Init(0, "", KeyPressType.EngNumMinusKeyPress, false, false);
            txsB3[10].Init(0, "", KeyPressType.EngNumMinusKeyPress, false, false);
            // Upper casing is set on boxes 1 to 8, so box 0 (numeric) and boxes 9 and 10 keep the
            // default casing.
            txsB3[1].txtBox.CharacterCasing = CharacterCasing.Upper;
            txsB3[2].txtBox.CharacterCasing = CharacterCasing.Upper;
            txsB3[3].txtBox.CharacterCasing = CharacterCasing.Upper;
            txsB3[4].txtBox.CharacterCasing = CharacterCasing.Upper;
            txsB3[5].txtBox.CharacterCasing = CharacterCasing.Upper;
            txsB3[6].txtBox.CharacterCasing = CharacterCasing.Upper;
            txsB3[7].txtBox.CharacterCasing = CharacterCasing.Upper;
            txsB3[8].txtBox.CharacterCasing = CharacterCasing.Upper;
        }

        /// <summary>
        /// 功能事件
        /// </summary>
        /// <param name="t"></param>
        /// <param name="arp"></param>
        private void BnAccB3(string t, string arp)
        {
            // Same parsing rules as BnAccB1: non-numeric t throws, and indices 2 and 3 from the
            // toggle buttons match no case.
            switch (Convert.ToInt32(t))
            {
                case 0:
                    // Closes B3 by moving it off-screen; its boxes keep their text.
                    panelB3.Location = new Point(10000, 0);
                    break;
                case 1:
                    // Save3 runs without closing the panel, whatever it does with the entered
                    // values.
                    Save3();
                    break;
            }
        }

        #endregion

        #region B4人员登记/修改
        /// <summary>
        /// 图片初始化
        /// </summary>
        private void InitB4()
        {
            // B4 reuses the first two B3 buttons exactly: the same images, sizes, positions and
            // archive, with index 0 closing and index 1 saving.
            bnsB4 = new ImgBn[2];

            ResBox.Clear();
            bnsB4[0] = new ImgBn("public_b1", new Size(50, 28), new Point(1243, 1));
            bnsB4[1] = new ImgBn("public_b7", new Size(Form711_TXB1130, Form711_TXB174), new Point(1143, 49));
            bnsB4[0].SetEvent(BnAccB4, 0.ToString());
            ResBox.ImgBnAdd(ref bnsB4[0]);
            bnsB4[1].SetEvent(BnAccB4, 1.ToString());
            ResBox.ImgBnAdd(ref bnsB4[1]);
            ResBox.ImgBnRun("21b3.zip");
            ResBox.ImgBnInit();
            for (int i = 0; i < bnsB4.Length; i++)
            {
                bnsB4[i].BackColor = Color.Transparent;
            }
            panelB4.Controls.Add(bnsB4[0]);
            panelB4.Controls.Add(bnsB4[1]);
            // Eight boxes in one column at x=747; after the box at y=400 the next is at 520, a 120
            // px step where the others are 60 px apart.
            txsB4 = new TextBoxPro[8];
            txsB4[0] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB190, 44), new Point(747, Form711_TXB1130 + 30), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 4, 1, 0);
            txsB4[1] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB190, 44), new Point(747, 400), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 4, 2, 0);
            txsB4[2] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB190, 44), new Point(747, 520), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 4, 3, 0);
            txsB4[3] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB190, 44), new Point(747, 580), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 4, 4, 0);
            txsB4[4] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB190, 44), new Point(747, 640), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 4, 5, 0);
            txsB4[5] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB190, 44), new Point(747, 700), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 4, 6, 0);
            txsB4[6] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB190, 44), new Point(747, 760), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 4, 7, 0);
            // The last box has the bluish background, gets no Enter handler and is filled with
            // NumKeyPress below.
            txsB4[7] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB190, 44), new Point(747, 820), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 212, 226, 240), 14, 1, false, false, 2, 4, 8, 0);
            txsB4[0].txtBox.KeyDown += Form711_EnterKeyDown;
            txsB4[1].txtBox.KeyDown += Form711_EnterKeyDown;
            txsB4[2].txtBox.KeyDown += Form711_EnterKeyDown;
            txsB4[3].txtBox.KeyDown += Form711_EnterKeyDown;
            txsB4[4].txtBox.KeyDown += Form711_EnterKeyDown;
            txsB4[5].txtBox.KeyDown += Form711_EnterKeyDown;
            txsB4[6].txtBox.KeyDown += Form711_EnterKeyDown;
            panelB4.Controls.Add(txsB4[0].txtBox);
            panelB4.Controls.Add(txsB4[1].txtBox);
            panelB4.Controls.Add(txsB4[2].txtBox);
            panelB4.Controls.Add(txsB4[3].txtBox);
            panelB4.Controls.Add(txsB4[4].txtBox);
            panelB4.Controls.Add(txsB4[5].txtBox);
            panelB4.Controls.Add(txsB4[6].txtBox);
            panelB4.Controls.Add(txsB4[7].txtBox);
            // Boxes 0 and 7 are numeric, and boxes 1 to 6 take EngNumMinusKeyPress.
            txsB4[0].Init(0, "", KeyPressType.NumKeyPress, true, false);
            txsB4[1].Init(0, "", KeyPressType.EngNumMinusKeyPress, false, false);
            txsB4[2].Init(0, "", KeyPressType.EngNumMinusKeyPress, false, false);
            txsB4[3].Init(0, "", KeyPressType.EngNumMinusKeyPress, false, false);
            txsB4[4].Init(0, "", KeyPressType.EngNumMinusKeyPress, false, false);
            txsB4[5].Init(0, "", KeyPressType.EngNumMinusKeyPress, false, false);
            txsB4[6].Init(0, "", KeyPressType.EngNumMinusKeyPress, false, false);
            txsB4[7].Init(0, "", KeyPressType.NumKeyPress, false, false);
            // Upper casing covers boxes 1 to 6 only; the numeric boxes 0 and 7 are left alone.
            txsB4[1].txtBox.CharacterCasing = CharacterCasing.Upper;
            txsB4[2].txtBox.CharacterCasing = CharacterCasing.Upper;
            txsB4[3].txtBox.CharacterCasing = CharacterCasing.Upper;
            txsB4[4].txtBox.CharacterCasing = CharacterCasing.Upper;
            txsB4[5].txtBox.CharacterCasing = CharacterCasing.Upper;
            txsB4[6].txtBox.CharacterCasing = CharacterCasing.Upper;
        }
        /// <summary>
        /// 功能事件
        /// </summary>
        /// <param name="t"></param>
        /// <param name="arp"></param>
        private void BnAccB4(string t, string arp)
        {
            // Same parse and dispatch pattern as the B3 switch, with two cases.
            switch (Convert.ToInt32(t))
            {
                case 0:
                    // Closes B4 by moving it to x=10000.
                    panelB4.Location = new Point(10000, 0);
                    break;
                case 1:
                    // Saves through Save4; the panel stays where it is after the call.
                    Save4();
                    break;
            }
        }
        #endregion

    }
}
