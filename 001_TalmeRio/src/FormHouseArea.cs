/*
 * Shows a borderless, topmost picker of twenty area names, read with SqliteFunc.GetArea and
 * written back with SqliteFunc.SetArea, and passes the chosen name to the house-add form. One
 * instance is kept in the static Core and reused by ShowWindow and HideWindow. InitAll builds 23
 * image buttons and 20 text boxes once on a shared grid, and SetMode and CloseForm flip which set
 * is visible. Every button click goes through BnAcc with the button's index as a string, which
 * closes the form, switches to edit mode, saves the edited names, or hands a chosen name on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormHouseArea : Form
    {
        /// <summary>
        /// Holds the instance built most recently by the constructor; the static methods reuse it,
        /// so the grid and its names are built once per instance.
        /// </summary>
        public static FormHouseArea Core;
        /// <summary>
        /// Index 0 closes, 1 enters edit mode, 2 saves and leaves edit mode, and 3 to 22 are the
        /// area buttons, where bns[i + 3] shows the name from txs[i] and areas[i].
        /// </summary>
        ImgBn[] bns;
        /// <summary>
        /// Edit boxes, one per area; txs[i] sits over bns[i + 3], and only one of each pair is
        /// visible at a time.
        /// </summary>
        TextBox[] txs;
        public FormHouseArea()
        {
            InitializeComponent();
            Core = this;
            // Applies the configured scaling after the designer layout and before InitAll creates
            // the runtime controls.
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            InitAll();
        }
        public static void ShowWindow(bool isBnMode = true)
        {
            // Creating the form here runs the constructor, so the first call also reads the area
            // names; later calls only switch the mode and show the same window.
            if (Core == null) Core = new FormHouseArea();
            Core.SetMode(isBnMode);
            Core.Show();
            Core.BringToFront();
        }
        public static void HideWindow()
        {
            // Even hiding builds the form when none exists yet, so this call can trigger the
            // database read in InitAll.
            if (Core == null) Core = new FormHouseArea();
            Core.Hide();
        }
        //isBnMode是否按钮模式

        public void SetMode(bool isBnMode)
        {
            // Button mode uses picNo's image as the background and shows the area buttons with the
            // key button; edit mode uses picKeyin's image and shows the boxes with the save
            // button. The hidden picture boxes serve here only as image holders, and i from 0 to
            // 19 makes bns[i + 3] cover indexes 3 to 22.
            if (isBnMode)
            {
                this.BackgroundImage = picNo.Image;
                for (int i=0;i<20;i++)
                {
                    bns[i + 3].Visible = true;
                    txs[i].Visible = false;
                }
                bns[2].Visible = false;
                bns[1].Visible = true;
            }
            else
            {
                this.BackgroundImage = picKeyin.Image;
                for (int i = 0; i < 20; i++)
                {                    
                    bns[i + 3].Visible = false;
                    txs[i].Visible = true;
                }
                bns[2].Visible = true;
                bns[1].Visible = false;
            }            
        }
        private void InitAll()
        {
            ResBox.Clear();
            bns = new ImgBn[23];
            txs = new TextBox[20];
            //要按照这个顺序，因为outsrc设置作用域的先后顺序
            bns = new ImgBn[23];
            bns[0] = new ImgBn("public_b1",    new Size(50, 28), new Point(787, 1));//关闭按钮

            bns[1] = new ImgBn("area_a2",    new Size(130, 74), new Point(685, 40));//钥匙按钮
            bns[2] = new ImgBn("public_b7",    new Size(130, 74), new Point(685, 40));//总开关按钮


            // The area buttons form four columns of five, filled column by column: x is 22, 183,
            // 344 or 505, and y steps by 49 from 45. For example, bns[8] is the first row of the
            // second column and holds areas[5].
            bns[3] = new ImgBn("area_a1", new Size(158, 38), new Point(22, 45));
            bns[4] = new ImgBn("area_a1", new Size(158, 38), new Point(22, 94));
            bns[5] = new ImgBn("area_a1", new Size(158, 38), new Point(22, 143));
            bns[6] = new ImgBn("area_a1", new Size(158, 38), new Point(22, 192));
            bns[7] = new ImgBn("area_a1", new Size(158, 38), new Point(22, 241));

            bns[8] = new ImgBn("area_a1", new Size(158, 38), new Point(183, 45));
            bns[9] = new ImgBn("area_a1", new Size(158, 38), new Point(183, 94));
            bns[10] = new ImgBn("area_a1", new Size(158, 38), new Point(183, 143));
            bns[11] = new ImgBn("area_a1", new Size(158, 38), new Point(183, 192));
            bns[12] = new ImgBn("area_a1", new Size(158, 38), new Point(183, 241));

            bns[13] = new ImgBn("area_a1", new Size(158, 38), new Point(344, 45));
            bns[14] = new ImgBn("area_a1", new Size(158, 38), new Point(344, 94));
            bns[15] = new ImgBn("area_a1", new Size(158, 38), new Point(344, 143));
            bns[16] = new ImgBn("area_a1", new Size(158, 38), new Point(344, 192));
            bns[17] = new ImgBn("area_a1", new Size(158, 38), new Point(344, 241));

            bns[18] = new ImgBn("area_a1", new Size(158, 38), new Point(505, 45));
            bns[19] = new ImgBn("area_a1", new Size(158, 38), new Point(505, 94));
            bns[20] = new ImgBn("area_a1", new Size(158, 38), new Point(505, 143));
            bns[21] = new ImgBn("area_a1", new Size(158, 38), new Point(505, 192));
            bns[22] = new ImgBn("area_a1", new Size(158, 38), new Point(505, 241));

            for (int i = 0; i < 23; i++)
            {
                // Each button reports its own index as a string, which BnAcc parses to choose the
                // action; ImgBnAdd takes the array slot by ref.
                bns[i].SetEvent(new TwoStringDelegate(BnAcc), i.ToString());
                ResBox.ImgBnAdd(ref bns[i]);
                this.Controls.Add(bns[i]);
            }
            // ImgBnRun and ImgBnInit are called once, after all 23 buttons have been added,
            // following the order noted above.
            ResBox.ImgBnRun("3.zip");
            ResBox.ImgBnInit();

            //右侧文本输入
            txs = new TextBox[20];
            // Each box is offset by (2, 9) from the button in the same slot, for example (24, 54)
            // against (22, 45), so txs[i] overlays bns[i + 3]. The last argument counts from 1 to
            // 20 in the same order as the boxes.
            txs[0] = ToolUI.MakeTextBox(new Size(154, 1), new Point(24, 54), Color.FromArgb(255, 38, 52, 76), Color.FromArgb(255, 226, 226, 226), 14.0F, (int)BorderStyle.FixedSingle, false, false, 2, 12, 1);
            txs[1] = ToolUI.MakeTextBox(new Size(154, 1), new Point(24, 103), Color.FromArgb(255, 38, 52, 76), Color.FromArgb(255, 226, 226, 226), 14.0F, (int)BorderStyle.FixedSingle, false, false, 2, 12, 2);
            txs[2] = ToolUI.MakeTextBox(new Size(154, 1), new Point(24, 152), Color.FromArgb(255, 38, 52, 76), Color.FromArgb(255, 226, 226, 226), 14.0F, (int)BorderStyle.FixedSingle, false, false, 2, 12, 3);
            txs[3] = ToolUI.MakeTextBox(new Size(154, 1), new Point(24, 201), Color.FromArgb(255, 38, 52, 76), Color.FromArgb(255, 226, 226, 226), 14.0F, (int)BorderStyle.FixedSingle, false, false, 2, 12, 4);
            txs[4] = ToolUI.MakeTextBox(new Size(154, 1), new Point(24, 250), Color.FromArgb(255, 38, 52, 76), Color.FromArgb(255, 226, 226, 226), 14.0F, (int)BorderStyle.FixedSingle, false, false, 2, 12, 5);

            txs[5] = ToolUI.MakeTextBox(new Size(154, 1), new Point(185, 54), Color.FromArgb(255, 38, 52, 76), Color.FromArgb(255, 226, 226, 226), 14.0F, (int)BorderStyle.FixedSingle, false, false, 2, 12, 6);
            txs[6] = ToolUI.MakeTextBox(new Size(154, 1), new Point(185, 103), Color.FromArgb(255, 38, 52, 76), Color.FromArgb(255, 226, 226, 226), 14.0F, (int)BorderStyle.FixedSingle, false, false, 2, 12, 7);
            txs[7] = ToolUI.MakeTextBox(new Size(154, 1), new Point(185, 152), Color.FromArgb(255, 38, 52, 76), Color.FromArgb(255, 226, 226, 226), 14.0F, (int)BorderStyle.FixedSingle, false, false, 2, 12, 8);
            txs[8] = ToolUI.MakeTextBox(new Size(154, 1), new Point(185, 201), Color.FromArgb(255, 38, 52, 76), Color.FromArgb(255, 226, 226, 226), 14.0F, (int)BorderStyle.FixedSingle, false, false, 2, 12, 9);
            txs[9] = ToolUI.MakeTextBox(new Size(154, 1), new Point(185, 250), Color.FromArgb(255, 38, 52, 76), Color.FromArgb(255, 226, 226, 226), 14.0F, (int)BorderStyle.FixedSingle, false, false, 2, 12, 10);

            txs[10] = ToolUI.MakeTextBox(new Size(154, 1), new Point(346, 54), Color.FromArgb(255, 38, 52, 76), Color.FromArgb(255, 226, 226, 226), 14.0F, (int)BorderStyle.FixedSingle, false, false, 2, 12, 11);
            txs[11] = ToolUI.MakeTextBox(new Size(154, 1), new Point(346, 103), Color.FromArgb(255, 38, 52, 76), Color.FromArgb(255, 226, 226, 226), 14.0F, (int)BorderStyle.FixedSingle, false, false, 2, 12, 12);
            txs[12] = ToolUI.MakeTextBox(new Size(154, 1), new Point(346, 152), Color.FromArgb(255, 38, 52, 76), Color.FromArgb(255, 226, 226, 226), 14.0F, (int)BorderStyle.FixedSingle, false, false, 2, 12, 13);
            txs[13] = ToolUI.MakeTextBox(new Size(154, 1), new Point(346, 201), Color.FromArgb(255, 38, 52, 76), Color.FromArgb(255, 226, 226, 226), 14.0F, (int)BorderStyle.FixedSingle, false, false, 2, 12, 14);
            txs[14] = ToolUI.MakeTextBox(new Size(154, 1), new Point(346, 250), Color.FromArgb(255, 38, 52, 76), Color.FromArgb(255, 226, 226, 226), 14.0F, (int)BorderStyle.FixedSingle, false, false, 2, 12, 15);

            txs[15] = ToolUI.MakeTextBox(new Size(154, 1), new Point(507, 54), Color.FromArgb(255, 38, 52, 76), Color.FromArgb(255, 226, 226, 226), 14.0F, (int)BorderStyle.FixedSingle, false, false, 2, 12, 16);
            txs[16] = ToolUI.MakeTextBox(new Size(154, 1), new Point(507, 103), Color.FromArgb(255, 38, 52, 76), Color.FromArgb(255, 226, 226, 226), 14.0F, (int)BorderStyle.FixedSingle, false, false, 2, 12, 17);
            txs[17] = ToolUI.MakeTextBox(new Size(154, 1), new Point(507, 152), Color.FromArgb(255, 38, 52, 76), Color.FromArgb(255, 226, 226, 226), 14.0F, (int)BorderStyle.FixedSingle, false, false, 2, 12, 18);
            txs[18] = ToolUI.MakeTextBox(new Size(154, 1), new Point(507, 201), Color.FromArgb(255, 38, 52, 76), Color.FromArgb(255, 226, 226, 226), 14.0F, (int)BorderStyle.FixedSingle, false, false, 2, 12, 19);
            txs[19] = ToolUI.MakeTextBox(new Size(154, 1), new Point(507, 250), Color.FromArgb(255, 38, 52, 76), Color.FromArgb(255, 226, 226, 226), 14.0F, (int)BorderStyle.FixedSingle, false, false, 2, 12, 20);

            for (int i = 0; i < 20; i++)
            {
                this.Controls.Add(txs[i]);                
            }
            // All twenty boxes share one handler, so Enter moves on to the next box.
            txs[0].KeyDown += Txs_KeyDown;
            txs[1].KeyDown += Txs_KeyDown;
            txs[2].KeyDown += Txs_KeyDown;
            txs[3].KeyDown += Txs_KeyDown;
            txs[4].KeyDown += Txs_KeyDown;
            txs[5].KeyDown += Txs_KeyDown;
            txs[6].KeyDown += Txs_KeyDown;
            txs[7].KeyDown += Txs_KeyDown;
            txs[8].KeyDown += Txs_KeyDown;
            txs[9].KeyDown += Txs_KeyDown;

            txs[10].KeyDown += Txs_KeyDown;
            txs[11].KeyDown += Txs_KeyDown;
            txs[12].KeyDown += Txs_KeyDown;
            txs[13].KeyDown += Txs_KeyDown;
            txs[14].KeyDown += Txs_KeyDown;

            txs[15].KeyDown += Txs_KeyDown;
            txs[16].KeyDown += Txs_KeyDown;
            txs[17].KeyDown += Txs_KeyDown;
            txs[18].KeyDown += Txs_KeyDown;
            txs[19].KeyDown += Txs_KeyDown;


            //加载两种按钮
            string[] areas = SqliteFunc.GetArea();
            // GetArea is expected to return at least twenty names; areas[0] to areas[19] are read
            // directly, and a shorter array would throw IndexOutOfRangeException.
            for (int i = 0; i < 20; i++)
            {
                txs[i].Text = areas[i];
                txs[i].CharacterCasing = CharacterCasing.Upper;
            }
            for (int i = 0; i < 20; i++)
            {
                // The button labels start with the same names as the boxes, so both modes show the
                // same text until edits are saved.
                bns[i+3].SetLabel(areas[i], Color.FromArgb(255, 38, 52, 76), 18);
                bns[i + 3].SetLabelPos(new Point(0, 5));
            }
            // These lines leave the form in the button layout, but the background stays the
            // designer's until SetMode runs, which ShowWindow always does.
            for (int i = 0; i < 20; i++)
            {
                txs[i].Visible = false;
            }
            bns[2].Visible = false;
        }
        private void Txs_KeyDown(object sender, KeyEventArgs e)
        {
            //回车后接着输入下一个
            if (e.KeyCode == Keys.Enter)
            {
                // Moves focus forward among tab-stop controls, nested ones included, and wraps
                // past the last one, so Enter in the final box goes to the first control in tab
                // order.
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
                return;
            }
        }
        private void BnAcc(string t,string arp)
        {            
            // t is the index string given to SetEvent in InitAll, 0 to 22.
            int index = Convert.ToInt32(t);
            switch (index)
            {
                case 0:
                    CloseForm();
                    break;
                case 1://进入文本输入
                    SetMode(false);
                    break;
                case 2://返回
                    // Saving reads the current text of all twenty boxes in order, stores it with
                    // SetArea, and copies it to the matching button labels, so the text of txs[i]
                    // ends up on bns[i + 3]. The form then hides.
                    for (int i = 0; i < 20; i++)
                    {
                        bns[i + 3].Visible = true;
                        txs[i].Visible = false;
                    }
                    bns[2].Visible = false;
                    bns[1].Visible = true;
                    string[] areas = new string[20];
                    //保存到数据库
                    for (int i = 0; i < 20; i++)
                    {
                        areas[i] = txs[i].Text;
                    }
                    SqliteFunc.SetArea(areas);
                    //更新按钮
                    for (int i = 0; i < 20; i++)
                    {
                        bns[i + 3].SetLabelText(areas[i]);
                    }
                    CloseForm();
                    break;
                default:
                    break;
            }
            // This is checked after the switch because indexes 3 to 22 fall to the default case.
            // For example, a click on bns[8] passes its label, areas[5], to FormHouseAdd.Core,
            // which must already exist.
            if (index >= 3)
            {
                string t3 = bns[index].GetLabelText();
                FormHouseAdd.Core.SetArea(t3);
                //立即进入新增房屋输入界面
                CloseForm();
            }
        }
        /// <summary>
        /// Only visibility is reset before hiding, so text typed but not saved stays in the hidden
        /// boxes and reappears the next time edit mode is shown.
        /// </summary>
        void CloseForm()
        {
            for (int i = 0; i < 20; i++)
            {
                bns[i + 3].Visible = true;
                txs[i].Visible = false;
            }
            bns[2].Visible = false;
            bns[1].Visible = true;
            this.Hide();
        }
    }
}
