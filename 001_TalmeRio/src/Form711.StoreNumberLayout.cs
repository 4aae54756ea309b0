/*
 * Builds panelB1 for Form711: a left-hand column of twenty image buttons linked to each other
 * through AddXOR, five other image buttons, and a grid of 140 text boxes. InitB1 fills two form
 * fields, bnsB1 for the buttons and txsB1 for the text boxes. It registers every button with
 * ResBox before calling ResBox.ImgBnRun and ResBox.ImgBnInit, and only then adds the controls to
 * panelB1. Every button click goes to one handler, BnAccB1, tagged with the button's array index
 * as text. Many positions, sizes, colours and array slots come from the form's Form711_TXB
 * constants, so one constant often controls both layout and indexing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class Form711 : Form
    {
        /// <summary>
        /// Runs its work in a fixed order: buttons are created, registered with ResBox, run and
        /// initialised, given transparent backgrounds and linked, then put on the panel; after that
        /// the text boxes are created, subscribed to events, put on the panel and given their Init
        /// settings, and one button is hidden. bnsB1, txsB1, ResBox and panelB1 must already be
        /// usable fields of the form. Both arrays are allocated fresh on each call. Nothing here
        /// removes earlier controls from panelB1, so a repeated call would add a new set of
        /// controls alongside any already there.
        /// </summary>
        private void InitB1()
        {
            // Twenty-five slots in four groups: slot 0 is a small button at the top right, slots 1
            // to 20 are the left-hand column, slots 21 and 22 sit under the grid, and slots 23 and
            // 24 sit on the right. The slot number is also the text passed to BnAccB1 below, so
            // moving a button to another slot changes the value the handler receives for it.
            bnsB1 = new ImgBn[25];
            // ResBox is emptied before any button of this method is registered, so the ImgBnAdd,
            // ImgBnRun and ImgBnInit calls below run against a ResBox holding only these 25
            // buttons.
            ResBox.Clear();
            // Each ImgBn gets a name string, a size and a location on panelB1. Slot 0 is 50 by 28
            // pixels at x 1243, y 1. The name strings differ by group: public_b1 here, hhod_b6 for
            // all twenty column buttons, bill_a3 for slots 21 and 22, and task_b6 and public_b7
            // for slots 23 and 24.
            bnsB1[0] = new ImgBn("public_b1", new Size(50, 28), new Point(1243, 1));
            // The twenty column buttons are all 191 by 40 pixels at x 15. Their literal y values
            // step by 42, so each 40-pixel button leaves a 2-pixel gap below it: slot 4 is at 43 +
            // 3 × 42 = 169, and slot 20 at 43 + 19 × 42 = 841.
            bnsB1[1] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 43));
            // Slots 2 and 3 take their y from Form711_TXB185 and Form711_TXB1127. Both constants
            // are also used below as txsB1 indexes, so changing either one moves a button and also
            // changes which text box slot is filled.
            bnsB1[2] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, Form711_TXB185));
            bnsB1[3] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, Form711_TXB1127));
            // From here the y values are literal and keep the 42-pixel step: 169, 211, 253 and so
            // on.
            bnsB1[4] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 169));
            bnsB1[5] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 211));
            bnsB1[6] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 253));
            bnsB1[7] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 295));
            bnsB1[8] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 337));
            bnsB1[9] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 379));
            bnsB1[10] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 421));
            bnsB1[11] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 463));
            bnsB1[12] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 505));
            bnsB1[13] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 547));
            bnsB1[14] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 589));
            bnsB1[15] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 631));
            bnsB1[16] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 673));
            bnsB1[17] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 715));
            bnsB1[18] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 757));
            bnsB1[19] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 799));
            // Last column button: it starts at 841 and, with its height of 40, ends at 881.
            bnsB1[20] = new ImgBn("hhod_b6", new Size(191, 40), new Point(15, 841));
            // Slots 21 and 22 are 30 pixels high and share their width constant, Form711_TXB1118,
            // with the grid's column boxes. Their x values, 756 and 879, are the left edges of the
            // second and third grid columns. At y 844 they start just below the grid's bottom row,
            // which starts at 804 or 805 and is 34 pixels high, so it ends at 838 or 839.
            bnsB1[21] = new ImgBn("bill_a3", new Size(Form711_TXB1118, 30), new Point(756, 844));
            bnsB1[22] = new ImgBn("bill_a3", new Size(Form711_TXB1118, 30), new Point(879, 844));
            // Slots 23 and 24 are sized by Form711_TXB1130 and Form711_TXB174, which are also
            // txsB1 indexes later; Form711_TXB174 is passed as a number to one of the column boxes
            // as well. Both buttons sit at x 1143, with tops 84 pixels apart, at y 58 and 142.
            bnsB1[23] = new ImgBn("task_b6", new Size(Form711_TXB1130, Form711_TXB174), new Point(1143, 58));
            bnsB1[24] = new ImgBn("public_b7", new Size(Form711_TXB1130, Form711_TXB174), new Point(1143, 142));

            // Every button is bound to the same BnAccB1 handler through a TwoStringDelegate,
            // together with its own index as a string, "0" through "24". That string is the only
            // value in this call that differs between buttons.
            bnsB1[0].SetEvent(new TwoStringDelegate(this.BnAccB1), 0.ToString());
            // The button is passed by ref, so ImgBnAdd is able to assign a different ImgBn into
            // this array slot. All later code reads bnsB1[i] again rather than a local copy, so it
            // always uses whatever the slot holds after registration.
            ResBox.ImgBnAdd(ref bnsB1[0]);
            // The twenty column buttons are bound and registered in slot order, one pair of calls
            // per button, the same way as slot 0.
            bnsB1[1].SetEvent(new TwoStringDelegate(this.BnAccB1), 1.ToString());
            ResBox.ImgBnAdd(ref bnsB1[1]);
            bnsB1[2].SetEvent(new TwoStringDelegate(this.BnAccB1), 2.ToString());
            ResBox.ImgBnAdd(ref bnsB1[2]);
            bnsB1[3].SetEvent(new TwoStringDelegate(this.BnAccB1), 3.ToString());
            ResBox.ImgBnAdd(ref bnsB1[3]);
            bnsB1[4].SetEvent(new TwoStringDelegate(this.BnAccB1), 4.ToString());
            ResBox.ImgBnAdd(ref bnsB1[4]);
            bnsB1[5].SetEvent(new TwoStringDelegate(this.BnAccB1), 5.ToString());
            ResBox.ImgBnAdd(ref bnsB1[5]);
            bnsB1[6].SetEvent(new TwoStringDelegate(this.BnAccB1), 6.ToString());
            ResBox.ImgBnAdd(ref bnsB1[6]);
            bnsB1[7].SetEvent(new TwoStringDelegate(this.BnAccB1), 7.ToString());
            ResBox.ImgBnAdd(ref bnsB1[7]);
            bnsB1[8].SetEvent(new TwoStringDelegate(this.BnAccB1), 8.ToString());
            ResBox.ImgBnAdd(ref bnsB1[8]);
            bnsB1[9].SetEvent(new TwoStringDelegate(this.BnAccB1), 9.ToString());
            ResBox.ImgBnAdd(ref bnsB1[9]);
            bnsB1[10].SetEvent(new TwoStringDelegate(this.BnAccB1), 10.ToString());
            ResBox.ImgBnAdd(ref bnsB1[10]);
            bnsB1[11].SetEvent(new TwoStringDelegate(this.BnAccB1), 11.ToString());
            ResBox.ImgBnAdd(ref bnsB1[11]);
            bnsB1[12].SetEvent(new TwoStringDelegate(this.BnAccB1), 12.ToString());
            ResBox.ImgBnAdd(ref bnsB1[12]);
            bnsB1[13].SetEvent(new TwoStringDelegate(this.BnAccB1), 13.ToString());
            ResBox.ImgBnAdd(ref bnsB1[13]);
            bnsB1[14].SetEvent(new TwoStringDelegate(this.BnAccB1), 14.ToString());
            ResBox.ImgBnAdd(ref bnsB1[14]);
            bnsB1[15].SetEvent(new TwoStringDelegate(this.BnAccB1), 15.ToString());
            ResBox.ImgBnAdd(ref bnsB1[15]);
            bnsB1[16].SetEvent(new TwoStringDelegate(this.BnAccB1), 16.ToString());
            ResBox.ImgBnAdd(ref bnsB1[16]);
            bnsB1[17].SetEvent(new TwoStringDelegate(this.BnAccB1), 17.ToString());
            ResBox.ImgBnAdd(ref bnsB1[17]);
            bnsB1[18].SetEvent(new TwoStringDelegate(this.BnAccB1), 18.ToString());
            ResBox.ImgBnAdd(ref bnsB1[18]);
            bnsB1[19].SetEvent(new TwoStringDelegate(this.BnAccB1), 19.ToString());
            ResBox.ImgBnAdd(ref bnsB1[19]);
            bnsB1[20].SetEvent(new TwoStringDelegate(this.BnAccB1), 20.ToString());
            ResBox.ImgBnAdd(ref bnsB1[20]);
            // Slots 21 to 24 use the same handler and receive "21" to "24". They are not part of
            // the AddXOR group set up below, so only their index string separates their clicks
            // from the column buttons' clicks.
            bnsB1[21].SetEvent(new TwoStringDelegate(this.BnAccB1), 21.ToString());
            ResBox.ImgBnAdd(ref bnsB1[21]);
            bnsB1[22].SetEvent(new TwoStringDelegate(this.BnAccB1), 22.ToString());
            ResBox.ImgBnAdd(ref bnsB1[22]);
            bnsB1[23].SetEvent(new TwoStringDelegate(this.BnAccB1), 23.ToString());
            ResBox.ImgBnAdd(ref bnsB1[23]);
            // Last registration. After it, all 25 slots are in ResBox, which the next two calls
            // depend on.
            bnsB1[24].SetEvent(new TwoStringDelegate(this.BnAccB1), 24.ToString());
            ResBox.ImgBnAdd(ref bnsB1[24]);
            // Called once, after all 25 ImgBnAdd calls and before ImgBnInit. The archive name is
            // the only argument. Any button registered after this line would not be in ResBox when
            // this call runs.
            ResBox.ImgBnRun("21b1.zip");
            // ImgBnInit follows ImgBnRun directly. Everything below, including the colour change,
            // the linking and the panel adds, happens after it.
            ResBox.ImgBnInit();

            // The bound is bnsB1.Length, so this loop covers all 25 slots and would also cover any
            // slots added to the array size above.
            for (int i = 0; i < bnsB1.Length; i++)
            {
                // Set after ImgBnInit, so this value is the one the buttons have when they are put
                // on the panel, whatever ImgBnInit set before.
                bnsB1[i].BackColor = Color.Transparent;
            }

            // Covers only the column buttons: 1 + i runs from 1 to 20. Slot 0 and slots 21 to 24
            // get neither SetOnOff, SetCanLock nor any AddXOR link.
            for (int i = 0; i < 20; i++)
            {
                // SetOnOff and SetCanLock are called on each column button during its own
                // iteration, before that button's links are added.
                bnsB1[1 + i].SetOnOff();
                bnsB1[1 + i].SetCanLock();
                // Each column button is linked to the other nineteen. Because both the pair (i, j)
                // and the pair (j, i) occur, every link is added in both directions, giving 20 ×
                // 19 = 380 AddXOR calls. For example, on i = 0, bnsB1[1] gets links to bnsB1[2]
                // through bnsB1[20].
                for (int j = 0; j < 20; j++)
                {
                    // The i == j case is skipped, so no button is ever linked to itself.
                    if (i == j)
                    {
                        continue;
                    }
                    // On early iterations a button is linked to buttons whose own SetOnOff and
                    // SetCanLock calls have not run yet. The loop order decides that, so
                    // reordering these loops changes which state each button is in when a link is
                    // made.
                    bnsB1[1 + i].AddXOR(bnsB1[1 + j]);
                }
            }

            // Buttons go onto panelB1 only after the ResBox calls, the colour change and the
            // linking. All 25 are added, including slot 22, which is hidden at the end of the
            // method.
            panelB1.Controls.Add(bnsB1[0]);
            panelB1.Controls.Add(bnsB1[1]);
            panelB1.Controls.Add(bnsB1[2]);
            panelB1.Controls.Add(bnsB1[3]);
            panelB1.Controls.Add(bnsB1[4]);
            panelB1.Controls.Add(bnsB1[5]);
            panelB1.Controls.Add(bnsB1[6]);
            panelB1.Controls.Add(bnsB1[7]);
            panelB1.Controls.Add(bnsB1[8]);
            panelB1.Controls.Add(bnsB1[9]);
            panelB1.Controls.Add(bnsB1[10]);
            panelB1.Controls.Add(bnsB1[11]);
            panelB1.Controls.Add(bnsB1[12]);
            panelB1.Controls.Add(bnsB1[13]);
            panelB1.Controls.Add(bnsB1[14]);
            panelB1.Controls.Add(bnsB1[15]);
            panelB1.Controls.Add(bnsB1[16]);
            panelB1.Controls.Add(bnsB1[17]);
            panelB1.Controls.Add(bnsB1[18]);
            panelB1.Controls.Add(bnsB1[19]);
            panelB1.Controls.Add(bnsB1[20]);
            panelB1.Controls.Add(bnsB1[21]);
            panelB1.Controls.Add(bnsB1[22]);
            panelB1.Controls.Add(bnsB1[23]);
            panelB1.Controls.Add(bnsB1[24]);

            // Exactly 140 boxes are created below: slots 0 to 59 as twenty rows of three, and
            // eighty column boxes in four columns of twenty. Many of those slots are named by
            // Form711_TXB constants, so each such constant must stay below 140, or the assignment
            // throws IndexOutOfRangeException. They must also stay distinct from each other and
            // from 0 to 61, or a later box overwrites an earlier one in its slot.
            txsB1 = new TextBoxPro[140];

            // This pair is used for the sixty row boxes. All four colours are fully opaque, with
            // alpha 255. The green and blue parts of rowColorA come from Form711_TXB179 and
            // Form711_TXB1131, which are also txsB1 indexes below.
            Color rowColorA = Color.FromArgb(255, 34, Form711_TXB179, Form711_TXB1131);
            Color rowColorB = Color.FromArgb(255, 218, 218, 218);
            // This pair, black and a light grey of 226 on each channel, is used for all eighty
            // column boxes.
            Color cellColorA = Color.FromArgb(255, 0, 0, 0);
            Color cellColorB = Color.FromArgb(255, 226, 226, 226);

            // The row boxes take the rowColorA and rowColorB pair, true as the seventh argument
            // and 0 as the eleventh. The narrow first box of each row gets 4 as the tenth
            // argument; the two wide boxes get 12.
            txsB1[0] = ToolUI.MakeTextBoxPro(new Size(56, 34), new Point(254, 60),
                rowColorA, rowColorB, 14, 1, true, false, 2, 4, 0, 0);
            // The three boxes of a row sit side by side. The 56-pixel box at 254 ends at 310,
            // leaving 8 pixels before 318. The box at 318 ends at 468, leaving 6 pixels before
            // 474. The box at 474 ends at 624, and the first grid column starts at 633.
            txsB1[1] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(318, 60),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[2] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(474, 60),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            // The second and third rows take their y from Form711_TXB199 and Form711_TXB1138. The
            // column boxes below use the same two constants for their row positions, and
            // Form711_TXB199 and Form711_TXB1138 are also txsB1 indexes.
            txsB1[3] = ToolUI.MakeTextBoxPro(new Size(56, 34), new Point(254, Form711_TXB199),
                rowColorA, rowColorB, 14, 1, true, false, 2, 4, 0, 0);
            txsB1[4] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(318, Form711_TXB199),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[5] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(474, Form711_TXB199),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[6] = ToolUI.MakeTextBoxPro(new Size(56, 34), new Point(254, Form711_TXB1138),
                rowColorA, rowColorB, 14, 1, true, false, 2, 4, 0, 0);
            txsB1[7] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(318, Form711_TXB1138),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[8] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(474, Form711_TXB1138),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            // From the fourth row on, y is literal and steps by 39, so each 34-pixel box leaves a
            // 5-pixel gap before the next row: 177, 216, 255 and so on.
            txsB1[9] = ToolUI.MakeTextBoxPro(new Size(56, 34), new Point(254, 177),
                rowColorA, rowColorB, 14, 1, true, false, 2, 4, 0, 0);
            txsB1[10] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(318, 177),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[11] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(474, 177),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[12] = ToolUI.MakeTextBoxPro(new Size(56, 34), new Point(254, 216),
                rowColorA, rowColorB, 14, 1, true, false, 2, 4, 0, 0);
            txsB1[13] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(318, 216),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[14] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(474, 216),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[15] = ToolUI.MakeTextBoxPro(new Size(56, 34), new Point(254, 255),
                rowColorA, rowColorB, 14, 1, true, false, 2, 4, 0, 0);
            txsB1[16] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(318, 255),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[17] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(474, 255),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[18] = ToolUI.MakeTextBoxPro(new Size(56, 34), new Point(254, 294),
                rowColorA, rowColorB, 14, 1, true, false, 2, 4, 0, 0);
            txsB1[19] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(318, 294),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[20] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(474, 294),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[21] = ToolUI.MakeTextBoxPro(new Size(56, 34), new Point(254, 333),
                rowColorA, rowColorB, 14, 1, true, false, 2, 4, 0, 0);
            txsB1[22] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(318, 333),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[23] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(474, 333),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[24] = ToolUI.MakeTextBoxPro(new Size(56, 34), new Point(254, 372),
                rowColorA, rowColorB, 14, 1, true, false, 2, 4, 0, 0);
            txsB1[25] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(318, 372),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[26] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(474, 372),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[27] = ToolUI.MakeTextBoxPro(new Size(56, 34), new Point(254, 411),
                rowColorA, rowColorB, 14, 1, true, false, 2, 4, 0, 0);
            txsB1[28] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(318, 411),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[29] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(474, 411),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            // The eleventh row starts 42 pixels below the tenth, at 411 + 42 = 453 instead of 450,
            // leaving a wider 8-pixel gap here. The column boxes below repeat the same break.
            txsB1[30] = ToolUI.MakeTextBoxPro(new Size(56, 34), new Point(254, 453),
                rowColorA, rowColorB, 14, 1, true, false, 2, 4, 0, 0);
            txsB1[31] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(318, 453),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[32] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(474, 453),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[33] = ToolUI.MakeTextBoxPro(new Size(56, 34), new Point(254, 492),
                rowColorA, rowColorB, 14, 1, true, false, 2, 4, 0, 0);
            txsB1[34] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(318, 492),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[35] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(474, 492),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[36] = ToolUI.MakeTextBoxPro(new Size(56, 34), new Point(254, 531),
                rowColorA, rowColorB, 14, 1, true, false, 2, 4, 0, 0);
            txsB1[37] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(318, 531),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[38] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(474, 531),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[39] = ToolUI.MakeTextBoxPro(new Size(56, 34), new Point(254, 570),
                rowColorA, rowColorB, 14, 1, true, false, 2, 4, 0, 0);
            txsB1[40] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(318, 570),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[41] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(474, 570),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[42] = ToolUI.MakeTextBoxPro(new Size(56, 34), new Point(254, 609),
                rowColorA, rowColorB, 14, 1, true, false, 2, 4, 0, 0);
            txsB1[43] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(318, 609),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[44] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(474, 609),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[45] = ToolUI.MakeTextBoxPro(new Size(56, 34), new Point(254, 648),
                rowColorA, rowColorB, 14, 1, true, false, 2, 4, 0, 0);
            txsB1[46] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(318, 648),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[47] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(474, 648),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[48] = ToolUI.MakeTextBoxPro(new Size(56, 34), new Point(254, 687),
                rowColorA, rowColorB, 14, 1, true, false, 2, 4, 0, 0);
            txsB1[49] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(318, 687),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[50] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(474, 687),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[51] = ToolUI.MakeTextBoxPro(new Size(56, 34), new Point(254, 726),
                rowColorA, rowColorB, 14, 1, true, false, 2, 4, 0, 0);
            txsB1[52] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(318, 726),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[53] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(474, 726),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[54] = ToolUI.MakeTextBoxPro(new Size(56, 34), new Point(254, 765),
                rowColorA, rowColorB, 14, 1, true, false, 2, 4, 0, 0);
            txsB1[55] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(318, 765),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[56] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(474, 765),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            // The twentieth and last row starts at 804 and ends at 838, just above the buttons at
            // y 844.
            txsB1[57] = ToolUI.MakeTextBoxPro(new Size(56, 34), new Point(254, 804),
                rowColorA, rowColorB, 14, 1, true, false, 2, 4, 0, 0);
            txsB1[58] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(318, 804),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            txsB1[59] = ToolUI.MakeTextBoxPro(new Size(150, 34), new Point(474, 804),
                rowColorA, rowColorB, 14, 1, true, false, 2, 12, 0, 0);
            // The column boxes take the cellColorA and cellColorB pair and false as the seventh
            // argument. The eleventh argument counts up through the four columns, top to bottom
            // and then left to right. For example, the box at x 756, y 216 is the fifth box of the
            // second column, so it gets 20 + 5 = 25.
            txsB1[60] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(633, 60),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 1, 0);
            // Slot 61 is the last literal index. From the next box on, each column slot is named
            // by a Form711_TXB constant.
            txsB1[61] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(633, Form711_TXB199),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 2, 0);
            // Form711_TXB162 names this slot here and is also passed as the running number of the
            // second box in the x 1002 column, so a change to it affects both boxes.
            txsB1[Form711_TXB162] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(633, Form711_TXB1138),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 3, 0);
            txsB1[Form711_TXB163] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(633, 177),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 4, 0);
            txsB1[Form711_TXB164] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(633, 216),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 5, 0);
            txsB1[Form711_TXB165] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(633, 255),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 6, 0);
            txsB1[Form711_TXB166] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(633, 294),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 7, 0);
            txsB1[Form711_TXB167] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(633, 333),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 8, 0);
            txsB1[Form711_TXB168] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(633, 372),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 9, 0);
            txsB1[Form711_TXB169] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(633, 411),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 10, 0);
            txsB1[Form711_TXB170] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(633, 453),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 11, 0);
            txsB1[Form711_TXB171] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(633, 492),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 12, 0);
            txsB1[Form711_TXB172] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(633, 531),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 13, 0);
            txsB1[Form711_TXB173] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(633, 570),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 14, 0);
            txsB1[Form711_TXB174] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(633, 609),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 15, 0);
            txsB1[Form711_TXB175] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(633, 648),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 16, 0);
            txsB1[Form711_TXB176] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(633, 687),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 17, 0);
            txsB1[Form711_TXB177] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(633, 726),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 18, 0);
            txsB1[Form711_TXB178] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(633, 765),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 19, 0);
            // Bottom box of the x 633 column, number 20. It gets the same NumKeyPress setting as
            // the rest of its column but no KeyDown subscription below.
            txsB1[Form711_TXB179] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(633, 804),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 20, 0);
            // Second column, 123 pixels to the right of the first. The four columns start at x
            // 633, 756, 879 and 1002, each 123 apart, and share the width Form711_TXB1118. This
            // column's numbers run from 21 to 40.
            txsB1[Form711_TXB180] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(756, 60),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 21, 0);
            txsB1[Form711_TXB181] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(756, Form711_TXB199),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 22, 0);
            txsB1[Form711_TXB182] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(756, Form711_TXB1138),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 23, 0);
            txsB1[Form711_TXB183] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(756, 177),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 24, 0);
            txsB1[Form711_TXB184] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(756, 216),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 25, 0);
            txsB1[Form711_TXB185] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(756, 255),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 26, 0);
            txsB1[Form711_TXB186] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(756, 294),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 27, 0);
            txsB1[Form711_TXB187] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(756, 333),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 28, 0);
            txsB1[Form711_TXB188] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(756, 372),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 29, 0);
            txsB1[Form711_TXB189] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(756, 411),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 30, 0);
            txsB1[Form711_TXB190] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(756, 453),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 31, 0);
            txsB1[Form711_TXB191] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(756, 492),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 32, 0);
            txsB1[Form711_TXB192] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(756, 531),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 33, 0);
            txsB1[Form711_TXB193] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(756, 570),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 34, 0);
            txsB1[Form711_TXB194] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(756, 609),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 35, 0);
            txsB1[Form711_TXB195] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(756, 648),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 36, 0);
            txsB1[Form711_TXB196] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(756, 687),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 37, 0);
            txsB1[Form711_TXB197] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(756, 726),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 38, 0);
            txsB1[Form711_TXB198] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(756, 765),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 39, 0);
            // Bottom box of the x 756 column, number 40. Its slot constant, Form711_TXB199, is
            // also the y of the second row.
            txsB1[Form711_TXB199] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(756, 804),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 40, 0);
            // Third column, numbered 41 to 60. Its boxes are the last to get 12 as the tenth
            // argument.
            txsB1[Form711_TXB1100] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(879, 60),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 41, 0);
            txsB1[Form711_TXB1101] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(879, Form711_TXB199),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 42, 0);
            txsB1[Form711_TXB1102] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(879, Form711_TXB1138),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 43, 0);
            txsB1[Form711_TXB1103] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(879, 177),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 44, 0);
            txsB1[Form711_TXB1104] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(879, 216),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 45, 0);
            txsB1[Form711_TXB1105] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(879, 255),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 46, 0);
            txsB1[Form711_TXB1106] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(879, 294),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 47, 0);
            txsB1[Form711_TXB1107] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(879, 333),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 48, 0);
            txsB1[Form711_TXB1108] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(879, 372),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 49, 0);
            txsB1[Form711_TXB1109] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(879, 411),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 50, 0);
            txsB1[Form711_TXB1110] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(879, 453),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 51, 0);
            txsB1[Form711_TXB1111] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(879, 492),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 52, 0);
            txsB1[Form711_TXB1112] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(879, 531),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 53, 0);
            txsB1[Form711_TXB1113] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(879, 570),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 54, 0);
            txsB1[Form711_TXB1114] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(879, 609),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 55, 0);
            txsB1[Form711_TXB1115] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(879, 648),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 56, 0);
            txsB1[Form711_TXB1116] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(879, 687),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 57, 0);
            txsB1[Form711_TXB1117] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(879, 726),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 58, 0);
            // Form711_TXB1118 names this slot and is also the width of every column box and of
            // bnsB1 slots 21 and 22, so changing it resizes all of those and also moves this box
            // to a different slot.
            txsB1[Form711_TXB1118] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(879, 765),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 59, 0);
            // Bottom box of the x 879 column, number 60, placed at y 805. It gets no KeyDown
            // subscription below.
            txsB1[Form711_TXB1119] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(879, 805),
                cellColorA, cellColorB, 14, 1, false, false, 2, 12, 60, 0);
            // Fourth column at x 1002. Its boxes get 200 as the tenth argument instead of 12. Its
            // running number starts at 61 and then continues with Form711_TXB162 through
            // Form711_TXB180, the same constants that name slots in the first two columns.
            txsB1[Form711_TXB1120] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(1002, 60),
                cellColorA, cellColorB, 14, 1, false, false, 2, 200, 61, 0);
            txsB1[Form711_TXB1121] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(1002, Form711_TXB199),
                cellColorA, cellColorB, 14, 1, false, false, 2, 200, Form711_TXB162, 0);
            txsB1[Form711_TXB1122] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(1002, Form711_TXB1138),
                cellColorA, cellColorB, 14, 1, false, false, 2, 200, Form711_TXB163, 0);
            txsB1[Form711_TXB1123] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(1002, 177),
                cellColorA, cellColorB, 14, 1, false, false, 2, 200, Form711_TXB164, 0);
            txsB1[Form711_TXB1124] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(1002, 216),
                cellColorA, cellColorB, 14, 1, false, false, 2, 200, Form711_TXB165, 0);
            txsB1[Form711_TXB1125] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(1002, 255),
                cellColorA, cellColorB, 14, 1, false, false, 2, 200, Form711_TXB166, 0);
            txsB1[Form711_TXB1126] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(1002, 294),
                cellColorA, cellColorB, 14, 1, false, false, 2, 200, Form711_TXB167, 0);
            txsB1[Form711_TXB1127] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(1002, 333),
                cellColorA, cellColorB, 14, 1, false, false, 2, 200, Form711_TXB168, 0);
            txsB1[Form711_TXB1128] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(1002, 372),
                cellColorA, cellColorB, 14, 1, false, false, 2, 200, Form711_TXB169, 0);
            txsB1[Form711_TXB1129] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(1002, 411),
                cellColorA, cellColorB, 14, 1, false, false, 2, 200, Form711_TXB170, 0);
            txsB1[Form711_TXB1130] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(1002, 453),
                cellColorA, cellColorB, 14, 1, false, false, 2, 200, Form711_TXB171, 0);
            txsB1[Form711_TXB1131] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(1002, 492),
                cellColorA, cellColorB, 14, 1, false, false, 2, 200, Form711_TXB172, 0);
            txsB1[Form711_TXB1132] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(1002, 531),
                cellColorA, cellColorB, 14, 1, false, false, 2, 200, Form711_TXB173, 0);
            txsB1[Form711_TXB1133] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(1002, 570),
                cellColorA, cellColorB, 14, 1, false, false, 2, 200, Form711_TXB174, 0);
            txsB1[Form711_TXB1134] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(1002, 609),
                cellColorA, cellColorB, 14, 1, false, false, 2, 200, Form711_TXB175, 0);
            txsB1[Form711_TXB1135] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(1002, 648),
                cellColorA, cellColorB, 14, 1, false, false, 2, 200, Form711_TXB176, 0);
            txsB1[Form711_TXB1136] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(1002, 687),
                cellColorA, cellColorB, 14, 1, false, false, 2, 200, Form711_TXB177, 0);
            txsB1[Form711_TXB1137] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(1002, 726),
                cellColorA, cellColorB, 14, 1, false, false, 2, 200, Form711_TXB178, 0);
            txsB1[Form711_TXB1138] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(1002, 765),
                cellColorA, cellColorB, 14, 1, false, false, 2, 200, Form711_TXB179, 0);
            // Bottom box of the x 1002 column and the last box created. Its slot, Form711_TXB1139,
            // gets no KeyDown subscription below.
            txsB1[Form711_TXB1139] = ToolUI.MakeTextBoxPro(new Size(Form711_TXB1118, 34), new Point(1002, 805),
                cellColorA, cellColorB, 14, 1, false, false, 2, 200, Form711_TXB180, 0);

            // Form711_EnterKeyDown is subscribed on the inner txtBox of 76 column boxes, which are
            // all eighty except the bottom box of each column. None of the sixty row boxes gets
            // it.
            txsB1[60].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[61].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB162].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB163].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB164].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB165].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB166].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB167].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB168].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB169].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB170].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB171].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB172].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB173].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB174].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB175].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB176].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB177].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB178].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            // Form711_TXB179, the bottom of the x 633 column, is left out between Form711_TXB178
            // and Form711_TXB180.
            txsB1[Form711_TXB180].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB181].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB182].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB183].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB184].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB185].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB186].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB187].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB188].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB189].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB190].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB191].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB192].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB193].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB194].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB195].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB196].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB197].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB198].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            // Form711_TXB199, the bottom of the x 756 column, is left out before the third column
            // starts here.
            txsB1[Form711_TXB1100].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1101].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1102].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1103].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1104].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1105].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1106].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1107].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1108].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1109].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1110].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1111].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1112].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1113].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1114].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1115].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1116].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1117].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1118].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            // Form711_TXB1119, the bottom of the x 879 column, is left out before the fourth
            // column starts here.
            txsB1[Form711_TXB1120].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1121].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1122].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1123].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1124].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1125].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1126].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1127].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1128].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1129].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1130].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1131].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1132].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1133].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1134].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1135].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1136].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            txsB1[Form711_TXB1137].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);
            // Last KeyDown subscription. Form711_TXB1139, the bottom of the fourth column, is left
            // out.
            txsB1[Form711_TXB1138].txtBox.KeyDown += new KeyEventHandler(Form711_EnterKeyDown);

            // Covers a contiguous run of slots starting at 60, with as many slots as the value of
            // Form711_TXB180. That constant is also a slot index and a running-number argument
            // above. 60 + ii must stay below 140, or indexing throws IndexOutOfRangeException.
            for (int ii = 0; ii < Form711_TXB180; ii++)
            {
                // The handler goes on each box's inner txtBox, like KeyDown above. The form's
                // Form711SmTxtBox_Leave is then called whenever that text box loses focus.
                txsB1[60 + ii].txtBox.Leave += new EventHandler(this.Form711SmTxtBox_Leave);
            }

            // The panel holds each box's inner txtBox, not the TextBoxPro itself. Slots 0 to 59,
            // the row boxes, come first.
            panelB1.Controls.Add(txsB1[0].txtBox);
            panelB1.Controls.Add(txsB1[1].txtBox);
            panelB1.Controls.Add(txsB1[2].txtBox);
            panelB1.Controls.Add(txsB1[3].txtBox);
            panelB1.Controls.Add(txsB1[4].txtBox);
            panelB1.Controls.Add(txsB1[5].txtBox);
            panelB1.Controls.Add(txsB1[6].txtBox);
            panelB1.Controls.Add(txsB1[7].txtBox);
            panelB1.Controls.Add(txsB1[8].txtBox);
            panelB1.Controls.Add(txsB1[9].txtBox);
            panelB1.Controls.Add(txsB1[10].txtBox);
            panelB1.Controls.Add(txsB1[11].txtBox);
            panelB1.Controls.Add(txsB1[12].txtBox);
            panelB1.Controls.Add(txsB1[13].txtBox);
            panelB1.Controls.Add(txsB1[14].txtBox);
            panelB1.Controls.Add(txsB1[15].txtBox);
            panelB1.Controls.Add(txsB1[16].txtBox);
            panelB1.Controls.Add(txsB1[17].txtBox);
            panelB1.Controls.Add(txsB1[18].txtBox);
            panelB1.Controls.Add(txsB1[19].txtBox);
            panelB1.Controls.Add(txsB1[20].txtBox);
            panelB1.Controls.Add(txsB1[21].txtBox);
            panelB1.Controls.Add(txsB1[22].txtBox);
            panelB1.Controls.Add(txsB1[23].txtBox);
            panelB1.Controls.Add(txsB1[24].txtBox);
            panelB1.Controls.Add(txsB1[25].txtBox);
            panelB1.Controls.Add(txsB1[26].txtBox);
            panelB1.Controls.Add(txsB1[27].txtBox);
            panelB1.Controls.Add(txsB1[28].txtBox);
            panelB1.Controls.Add(txsB1[29].txtBox);
            panelB1.Controls.Add(txsB1[30].txtBox);
            panelB1.Controls.Add(txsB1[31].txtBox);
            panelB1.Controls.Add(txsB1[32].txtBox);
            panelB1.Controls.Add(txsB1[33].txtBox);
            panelB1.Controls.Add(txsB1[34].txtBox);
            panelB1.Controls.Add(txsB1[35].txtBox);
            panelB1.Controls.Add(txsB1[36].txtBox);
            panelB1.Controls.Add(txsB1[37].txtBox);
            panelB1.Controls.Add(txsB1[38].txtBox);
            panelB1.Controls.Add(txsB1[39].txtBox);
            panelB1.Controls.Add(txsB1[40].txtBox);
            panelB1.Controls.Add(txsB1[41].txtBox);
            panelB1.Controls.Add(txsB1[42].txtBox);
            panelB1.Controls.Add(txsB1[43].txtBox);
            panelB1.Controls.Add(txsB1[44].txtBox);
            panelB1.Controls.Add(txsB1[45].txtBox);
            panelB1.Controls.Add(txsB1[46].txtBox);
            panelB1.Controls.Add(txsB1[47].txtBox);
            panelB1.Controls.Add(txsB1[48].txtBox);
            panelB1.Controls.Add(txsB1[49].txtBox);
            panelB1.Controls.Add(txsB1[50].txtBox);
            panelB1.Controls.Add(txsB1[51].txtBox);
            panelB1.Controls.Add(txsB1[52].txtBox);
            panelB1.Controls.Add(txsB1[53].txtBox);
            panelB1.Controls.Add(txsB1[54].txtBox);
            panelB1.Controls.Add(txsB1[55].txtBox);
            panelB1.Controls.Add(txsB1[56].txtBox);
            panelB1.Controls.Add(txsB1[57].txtBox);
            panelB1.Controls.Add(txsB1[58].txtBox);
            panelB1.Controls.Add(txsB1[59].txtBox);
            // The column boxes follow in slot order, first the two literal slots and then the
            // Form711_TXB constants, ending with Form711_TXB1139, so all 140 boxes end up on
            // panelB1.
            panelB1.Controls.Add(txsB1[60].txtBox);
            panelB1.Controls.Add(txsB1[61].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB162].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB163].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB164].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB165].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB166].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB167].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB168].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB169].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB170].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB171].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB172].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB173].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB174].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB175].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB176].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB177].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB178].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB179].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB180].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB181].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB182].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB183].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB184].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB185].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB186].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB187].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB188].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB189].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB190].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB191].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB192].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB193].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB194].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB195].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB196].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB197].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB198].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB199].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1100].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1101].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1102].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1103].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1104].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1105].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1106].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1107].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1108].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1109].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1110].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1111].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1112].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1113].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1114].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1115].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1116].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1117].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1118].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1119].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1120].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1121].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1122].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1123].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1124].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1125].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1126].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1127].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1128].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1129].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1130].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1131].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1132].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1133].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1134].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1135].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1136].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1137].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1138].txtBox);
            panelB1.Controls.Add(txsB1[Form711_TXB1139].txtBox);

            // Init runs only after every box is on the panel and subscribed. Each call passes 0,
            // an empty string and two false flags; only the KeyPressType differs between groups.
            // The sixty row boxes all get KeyPressType.All.
            txsB1[0].Init(0, "", KeyPressType.All, false, false);
            txsB1[1].Init(0, "", KeyPressType.All, false, false);
            txsB1[2].Init(0, "", KeyPressType.All, false, false);
            txsB1[3].Init(0, "", KeyPressType.All, false, false);
            txsB1[4].Init(0, "", KeyPressType.All, false, false);
            txsB1[5].Init(0, "", KeyPressType.All, false, false);
            txsB1[6].Init(0, "", KeyPressType.All, false, false);
            txsB1[7].Init(0, "", KeyPressType.All, false, false);
            txsB1[8].Init(0, "", KeyPressType.All, false, false);
            txsB1[9].Init(0, "", KeyPressType.All, false, false);
            txsB1[10].Init(0, "", KeyPressType.All, false, false);
            txsB1[11].Init(0, "", KeyPressType.All, false, false);
            txsB1[12].Init(0, "", KeyPressType.All, false, false);
            txsB1[13].Init(0, "", KeyPressType.All, false, false);
            txsB1[14].Init(0, "", KeyPressType.All, false, false);
            txsB1[15].Init(0, "", KeyPressType.All, false, false);
            txsB1[16].Init(0, "", KeyPressType.All, false, false);
            txsB1[17].Init(0, "", KeyPressType.All, false, false);
            txsB1[18].Init(0, "", KeyPressType.All, false, false);
            txsB1[19].Init(0, "", KeyPressType.All, false, false);
            txsB1[20].Init(0, "", KeyPressType.All, false, false);
            txsB1[21].Init(0, "", KeyPressType.All, false, false);
            txsB1[22].Init(0, "", KeyPressType.All, false, false);
            txsB1[23].Init(0, "", KeyPressType.All, false, false);
            txsB1[24].Init(0, "", KeyPressType.All, false, false);
            txsB1[25].Init(0, "", KeyPressType.All, false, false);
            txsB1[26].Init(0, "", KeyPressType.All, false, false);
            txsB1[27].Init(0, "", KeyPressType.All, false, false);
            txsB1[28].Init(0, "", KeyPressType.All, false, false);
            txsB1[29].Init(0, "", KeyPressType.All, false, false);
            txsB1[30].Init(0, "", KeyPressType.All, false, false);
            txsB1[31].Init(0, "", KeyPressType.All, false, false);
            txsB1[32].Init(0, "", KeyPressType.All, false, false);
            txsB1[33].Init(0, "", KeyPressType.All, false, false);
            txsB1[34].Init(0, "", KeyPressType.All, false, false);
            txsB1[35].Init(0, "", KeyPressType.All, false, false);
            txsB1[36].Init(0, "", KeyPressType.All, false, false);
            txsB1[37].Init(0, "", KeyPressType.All, false, false);
            txsB1[38].Init(0, "", KeyPressType.All, false, false);
            txsB1[39].Init(0, "", KeyPressType.All, false, false);
            txsB1[40].Init(0, "", KeyPressType.All, false, false);
            txsB1[41].Init(0, "", KeyPressType.All, false, false);
            txsB1[42].Init(0, "", KeyPressType.All, false, false);
            txsB1[43].Init(0, "", KeyPressType.All, false, false);
            txsB1[44].Init(0, "", KeyPressType.All, false, false);
            txsB1[45].Init(0, "", KeyPressType.All, false, false);
            txsB1[46].Init(0, "", KeyPressType.All, false, false);
            txsB1[47].Init(0, "", KeyPressType.All, false, false);
            txsB1[48].Init(0, "", KeyPressType.All, false, false);
            txsB1[49].Init(0, "", KeyPressType.All, false, false);
            txsB1[50].Init(0, "", KeyPressType.All, false, false);
            txsB1[51].Init(0, "", KeyPressType.All, false, false);
            txsB1[52].Init(0, "", KeyPressType.All, false, false);
            txsB1[53].Init(0, "", KeyPressType.All, false, false);
            txsB1[54].Init(0, "", KeyPressType.All, false, false);
            txsB1[55].Init(0, "", KeyPressType.All, false, false);
            txsB1[56].Init(0, "", KeyPressType.All, false, false);
            txsB1[57].Init(0, "", KeyPressType.All, false, false);
            txsB1[58].Init(0, "", KeyPressType.All, false, false);
            txsB1[59].Init(0, "", KeyPressType.All, false, false);
            // The first two columns, x 633 and 756, get KeyPressType.NumKeyPress. That covers 40
            // boxes, from slot 60 through Form711_TXB199.
            txsB1[60].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[61].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB162].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB163].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB164].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB165].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB166].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB167].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB168].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB169].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB170].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB171].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB172].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB173].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB174].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB175].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB176].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB177].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB178].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB179].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB180].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB181].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB182].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB183].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB184].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB185].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB186].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB187].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB188].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB189].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB190].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB191].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB192].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB193].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB194].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB195].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB196].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB197].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB198].Init(0, "", KeyPressType.NumKeyPress, false, false);
            txsB1[Form711_TXB199].Init(0, "", KeyPressType.NumKeyPress, false, false);
            // The third and fourth columns, x 879 and 1002, go back to KeyPressType.All.
            txsB1[Form711_TXB1100].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1101].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1102].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1103].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1104].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1105].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1106].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1107].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1108].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1109].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1110].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1111].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1112].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1113].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1114].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1115].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1116].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1117].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1118].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1119].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1120].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1121].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1122].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1123].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1124].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1125].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1126].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1127].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1128].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1129].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1130].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1131].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1132].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1133].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1134].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1135].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1136].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1137].Init(0, "", KeyPressType.All, false, false);
            txsB1[Form711_TXB1138].Init(0, "", KeyPressType.All, false, false);
            // Last Init, for the bottom box of the fourth column.
            txsB1[Form711_TXB1139].Init(0, "", KeyPressType.All, false, false);
            // Hides the second bill_a3 button at x 879, y 844. This is done last, after the button
            // has been registered with ResBox, bound to BnAccB1 with "22" and added to panelB1. A
            // hidden control is not drawn and does not receive clicks, but all of that setup stays
            // in place, so setting Visible back to true shows it working as set up here.
            bnsB1[22].Visible = false;
        }
    }
}
