/*
 * Shows a borderless form for adding or editing one seat record. The form is kept loaded and
 * hidden by moving it to x=10000 rather than closing it. ShowWindow fills twelve text boxes from a
 * row of strings and ShowAdd clears them. The image buttons built in the constructor call BnAcc,
 * whose save button runs CheckSave and then SaveData, which packs the boxes into a nine-element
 * array for SqliteFunc.SaveSeatOther. A pop-up panel of two buttons, handled by BnAcc2, sets optP3
 * to 0 or 1 and writes the matching label into TX7, while key handlers limit what can be typed
 * into the number, rent and date boxes.
 */
using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Forms;
using Dapper;

namespace TalmeRio
{
    public partial class FormSeat : Form
    {
        /// <summary>
        /// Button indices: their string forms are given to SetEvent and parsed back in BnAcc, so
        /// each value must match a case in that switch.
        /// </summary>
        const int FormSeat_BN0= 0;
        const int FormSeat_BN1= 1;
        const int FormSeat_BN2= 2;
        const int FormSeat_BN3= 3;
        const int FormSeat_BN4= 4;
        ImgBn[] bns;

        /// <summary>
        /// Indices into txs; FormSeat_TX10 is also used as an index into the row passed to
        /// ShowWindow, where it reads dats[10].
        /// </summary>
        const int FormSeat_TX0= 0;
        const int FormSeat_TX1= 1;
        const int FormSeat_TX2= 2;
        const int FormSeat_TX3= 3;
        const int FormSeat_TX4= 4;
        const int FormSeat_TX5= 5;
        const int FormSeat_TX6= 6;
        const int FormSeat_TX7= 7;
        const int FormSeat_TX8= 8;
        const int FormSeat_TX9= 9;
        const int FormSeat_TX10= 10;
        const int FormSeat_TX11= 11;
        System.Windows.Forms.TextBox[] txs;

        /// <summary>
        /// Indices of the two pop-up option buttons; BnAcc2 and ShowWindow treat the same values 0
        /// and 1 as the state stored in optP3.
        /// </summary>
        const int FormSeatCarPOpt_BN6 = 0;
        const int FormSeatCarPOpt_BN7 = 1;
        ImgBn[] bns2;
        private Panel panel3;
        /// <summary>
        /// Current option state, written by BnAcc2, ShowWindow and ShowAdd and saved by SaveData as
        /// tpp[3].
        /// </summary>
        int optP3=0;

        /// <summary>
        /// ShowWindow sets hhnIdx from dats[4] and snoIdx from dats[0]; ShowAdd sets snoIdx to -1
        /// before a new entry is saved.
        /// </summary>
        int hhnIdx;
        int snoIdx;
            
        public FormSeat()
        {
            InitializeComponent();

  GlobalState.formSeat = this;
            //字體縮放比例
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();

            // ResBox is cleared first, every image button is registered with ImgBnAdd, and
            // ImgBnRun and ImgBnInit are called only after all seven registrations.
            ResBox.Clear();

            bns2 = new ImgBn[2];
            bns2[0] = new ImgBn("car_a8", new System.Drawing.Size(158,38), new Point(19,11));
            bns2[1] = new ImgBn("car_a7", new System.Drawing.Size(158, 38), new Point(19,53*1));
            // SetEvent stores the index as a string, which BnAcc2 converts back with
            // Convert.ToInt32.
            bns2[0].SetEvent(new TwoStringDelegate(BnAcc2), FormSeatCarPOpt_BN6.ToString());
            ResBox.ImgBnAdd(ref bns2[0]);   
            bns2[1].SetEvent(new TwoStringDelegate(BnAcc2), FormSeatCarPOpt_BN7.ToString());
            ResBox.ImgBnAdd(ref bns2[1]);   

            bns = new ImgBn[8];     
            bns[0] = new ImgBn("public_b1", new System.Drawing.Size(50,28), new Point(651,1));
            bns[1] = new ImgBn("public_a6", new System.Drawing.Size(40,40), new Point(486,76));
            bns[2] = new ImgBn("public_b7", new System.Drawing.Size(130,74), new Point(551,39));
            bns[3] = new ImgBn("public_b8", new System.Drawing.Size(130,50), new Point(551,258));
            bns[4] = new ImgBn("public_a2", new System.Drawing.Size(130,50), new Point(551,318));
            bns[0].SetEvent(new TwoStringDelegate(BnAcc), FormSeat_BN0.ToString());   
            ResBox.ImgBnAdd(ref bns[0]);   
            bns[1].SetEvent(new TwoStringDelegate(BnAcc), FormSeat_BN1.ToString());  
            ResBox.ImgBnAdd(ref bns[1]);   
            bns[2].SetEvent(new TwoStringDelegate(BnAcc), FormSeat_BN2.ToString());   
            ResBox.ImgBnAdd(ref bns[2]);   
            bns[3].SetEvent(new TwoStringDelegate(BnAcc), FormSeat_BN3.ToString());   
            ResBox.ImgBnAdd(ref bns[3]);   
            bns[4].SetEvent(new TwoStringDelegate(BnAcc), FormSeat_BN4.ToString());   
            ResBox.ImgBnAdd(ref bns[4]);   

            ResBox.ImgBnRun("3cb.zip");
            ResBox.ImgBnInit();

            // Main buttons go on the form itself; the two option buttons go inside panel3, so they
            // move with it.
            Controls.Add(bns[0]);
            Controls.Add(bns[1]);
            Controls.Add(bns[2]);
            Controls.Add(bns[3]);
            Controls.Add(bns[4]);
            panel3.Controls.Add(bns2[0]);
            panel3.Controls.Add(bns2[1]);
            txs = new   System.Windows.Forms.TextBox[33];
            // Boxes sit in two columns at x=116 and x=376, rows 49 pixels apart (88, 137, 186
            // ...); TX0 at the top mirrors TX2, and TX11 is the larger 152x91 box.
            txs[FormSeat_TX0] = ToolUI.MakeTextBox(new System.Drawing.Size(270,1),new Point(8,8), Color.FromArgb(255,255,255,255), Color.FromArgb(255,31,151,119), 18, 2,true,false,0,16,0,0);
            txs[FormSeat_TX1] = ToolUI.MakeTextBox(new System.Drawing.Size(150,1),new Point(116,88), Color.FromArgb(255,45,45,45), Color.FromArgb(255,226,226,226), 14,1,false,false,0,8,1,1);
            txs[FormSeat_TX2] = ToolUI.MakeTextBox(new System.Drawing.Size(150,1),new Point(116,137), Color.FromArgb(255,45,45,45), Color.FromArgb(255,226,226,226), 14,1,false,false,0,8,2,0);
            txs[FormSeat_TX3] = ToolUI.MakeTextBox(new System.Drawing.Size(150,1),new Point(116,186), Color.FromArgb(255,45,45,45), Color.FromArgb(255,226,226,226), 14,1,false,false,0,8,3,0);
            txs[FormSeat_TX4] = ToolUI.MakeTextBox(new System.Drawing.Size(150,1),new Point(116,235), Color.FromArgb(255,45,45,45), Color.FromArgb(255,226,226,226), 14,1,false,false,0,8,4,0);
            txs[FormSeat_TX5] = ToolUI.MakeTextBox(new System.Drawing.Size(150,1),new Point(116,284), Color.FromArgb(255,45,45,45), Color.FromArgb(255,226,226,226), 14,1,false,false,0,8,5,0);
            txs[FormSeat_TX6] = ToolUI.MakeTextBox(new System.Drawing.Size(150,1),new Point(116,333), Color.FromArgb(255,45,45,45), Color.FromArgb(255,226,226,226), 14,1,false,false,0,8,6,0);
            txs[FormSeat_TX7] = ToolUI.MakeTextBox(new System.Drawing.Size(106,1),new Point(376,88), Color.FromArgb(255,26,118,144), Color.FromArgb(255,218,218,218), 14,1,true,false,0,5,0,0);
            txs[FormSeat_TX8] = ToolUI.MakeTextBox(new System.Drawing.Size(150,1),new Point(376,137), Color.FromArgb(255,26,118,144), Color.FromArgb(255,218,218,218), 14,1,true,false,0,8,0,0);
            txs[FormSeat_TX9] = ToolUI.MakeTextBox(new System.Drawing.Size(150,1),new Point(376,186), Color.FromArgb(255,26,118,144), Color.FromArgb(255,218,218,218), 14,1,true,false,0,14,0,0);
            txs[FormSeat_TX10] = ToolUI.MakeTextBox(new System.Drawing.Size(150,1),new Point(376,235), Color.FromArgb(255,159,65,183), Color.FromArgb(255,218,218,218), 14,1,true,false,0,FormSeat_TX10,0,0);
            txs[FormSeat_TX11] = ToolUI.MakeTextBox(new System.Drawing.Size(152,91),new Point(375,273), Color.FromArgb(255,45,45,45), Color.FromArgb(255,226,226,226), 14,1,false,true,0,500,0,1);
            // Enter moves focus onward only from TX1 through TX6.
            txs[FormSeat_TX1].KeyDown +=new KeyEventHandler(FormSeat_EnterKeyDown);
            txs[FormSeat_TX2].KeyDown +=new KeyEventHandler(FormSeat_EnterKeyDown);
            txs[FormSeat_TX3].KeyDown +=new KeyEventHandler(FormSeat_EnterKeyDown);
            txs[FormSeat_TX4].KeyDown +=new KeyEventHandler(FormSeat_EnterKeyDown);
            txs[FormSeat_TX5].KeyDown +=new KeyEventHandler(FormSeat_EnterKeyDown);
            txs[FormSeat_TX6].KeyDown +=new KeyEventHandler(FormSeat_EnterKeyDown);
            Controls.Add(txs[FormSeat_TX0]);
            Controls.Add(txs[FormSeat_TX1]);
            Controls.Add(txs[FormSeat_TX2]);
            Controls.Add(txs[FormSeat_TX3]);
            Controls.Add(txs[FormSeat_TX4]);
            Controls.Add(txs[FormSeat_TX5]);
            Controls.Add(txs[FormSeat_TX6]);
            Controls.Add(txs[FormSeat_TX7]);
            Controls.Add(txs[FormSeat_TX8]);
            Controls.Add(txs[FormSeat_TX9]);
            Controls.Add(txs[FormSeat_TX10]);
            Controls.Add(txs[FormSeat_TX11]);
            // TX4 accepts digits, TX2 and TX3 accept letters, digits and a few symbols, and TX5
            // and TX6 accept digits and date separators.
            txs[FormSeat_TX4].KeyPress +=new System.Windows.Forms.KeyPressEventHandler(FormSeat_OnlyNumKeyPress);
            txs[FormSeat_TX2].KeyPress +=new System.Windows.Forms.KeyPressEventHandler(FormSeat_OnlyEngNumKeyPress);
            txs[FormSeat_TX3].KeyPress +=new System.Windows.Forms.KeyPressEventHandler(FormSeat_OnlyEngNumKeyPress);
            txs[FormSeat_TX5].KeyPress +=new System.Windows.Forms.KeyPressEventHandler(FormSeat_OnlyYearMKeyPress);
            txs[FormSeat_TX6].KeyPress +=new System.Windows.Forms.KeyPressEventHandler(FormSeat_OnlyYearMKeyPress);
            // Upper casing on TX2 and TX3 turns the lowercase letters their filter allows into
            // capitals.
            txs[FormSeat_TX2].CharacterCasing = CharacterCasing.Upper;
            txs[FormSeat_TX3].CharacterCasing = CharacterCasing.Upper;

            // Keeps TX0 in step with TX2 on every edit.
            txs[FormSeat_TX2].TextChanged += new EventHandler(FormSeat_TextChanged);

            // panel3 starts hidden; this form hides elements by moving them to x=10000 and shows
            // them by moving them back.
            panel3.Location = new Point(10000,0);
        }

        void FormSeat_TextChanged(object sender, EventArgs e)
        {
            // ShowWindow and ShowAdd also assign TX2, so this runs then too and writes TX0 again
            // with the same value.
            txs[FormSeat_TX0].Text = txs[FormSeat_TX2].Text;
        }

        /// <summary>
        /// Receives the button index string set by SetEvent; arp is not read.
        /// </summary>
        void BnAcc(string t,string arp)
        {
            switch(Convert.ToInt32(t))
            {
                case FormSeat_BN0:{
                    // Close button: moves the form off screen, leaving it loaded for the next
                    // ShowWindow or ShowAdd.
                    Location = new Point(10000,0);
                    break;}   
                case FormSeat_BN1:{
                    // Opens the option panel at its designer position.
                    panel3.Location = new Point(490,46);
                    break;}   
                case FormSeat_BN2:{
                    // SaveData returns 1 on success and -1 after showing its own message, so on
                    // failure the form stays open for correction.
                    int ret = SaveData();
                    if(ret>0)
                        Location = new Point(10000,0);
                    break;}   
                // This button has no action.
                case FormSeat_BN3:{
                    break;}   
                case FormSeat_BN4:{
                    // Looks up the household tag in TX3; a negative id shows a message quoting
                    // that text, otherwise the id opens FormHouseAdd.
                    int k = SqliteFunc.GetHouseIDFormTag(txs[FormSeat_TX3].Text);
                    if(k<0)
                    {
                        string asp = "查無此戶號!! [ "+txs[FormSeat_TX3].Text+" ]";
                        System.Windows.Forms.MessageBox.Show(asp);
                    }
                    else
                    {
                        FormHouseAdd.ShowWindow(k);
                    }
                    break;}   
            }
        }
        /// <summary>
        /// Each choice hides panel3, stores 0 or 1 in optP3 and shows the label in TX7 (開始使用 for 0,
        /// 停止使用 for 1), the same mapping ShowWindow uses when loading.
        /// </summary>
        void BnAcc2(string t,string arp)
        {
            switch(Convert.ToInt32(t))
            {
                case FormSeatCarPOpt_BN6:{
                    panel3.Location = new Point(10000,0);
                    optP3 = 0;
                    txs[FormSeat_TX7].Text = "開始使用";
                    break;}   
                case FormSeatCarPOpt_BN7:{
                    panel3.Location = new Point(10000,0);
                    optP3 = 1;
                    txs[FormSeat_TX7].Text = "停止使用";
                    break;}   
            }
        }
        /// <summary>
        /// Accepts digits, '.' and backspace (char 8); setting Handled to true discards every other
        /// character.
        /// </summary>
        private void FormSeat_OnlyNumKeyPress(object sender,System.Windows.Forms.KeyPressEventArgs e) 
        {
            if (((e.KeyChar >= '0' && e.KeyChar <= '9')||e.KeyChar == (char)8)||e.KeyChar=='.'){
                // 輸入的是0到9的數位或是倒退鍵
                e.Handled = false;
            }else{
                // 其他的鍵都設為ture,使其無效
                e.Handled = true;
            }
        }
        /// <summary>
        /// Accepts ASCII letters (65-90, 97-122), digits (48-57), '-' (45), '.', '/' and backspace.
        /// </summary>
        private void FormSeat_OnlyEngNumKeyPress(object sender,System.Windows.Forms.KeyPressEventArgs e) 
        {
            if ((((e.KeyChar >= (char)65 && e.KeyChar <= (char)90)||
                 (e.KeyChar >= (char)97 && e.KeyChar <= (char)122)||
                  (e.KeyChar >= (char)48 && e.KeyChar <= (char)57))
            ||(e.KeyChar == (char)45||e.KeyChar == (char)8||e.KeyChar=='.'))||e.KeyChar=='/'){
                // 輸入的是0到9的數位或是倒退鍵
                e.Handled = false;
            }else{
                // 其他的鍵都設為ture,使其無效
                e.Handled = true;
            }
        }
        /// <summary>
        /// Accepts digits, '.', '/' and backspace, so a value like 113/05 can be typed; whether it
        /// is a valid year-month is decided later by SqlFunc.IsRocYM in CheckSave.
        /// </summary>
        private void FormSeat_OnlyYearMKeyPress(object sender,System.Windows.Forms.KeyPressEventArgs e){
            if (((e.KeyChar >= (char)48 && e.KeyChar <= (char)57)
            ||(e.KeyChar == (char)8||e.KeyChar=='.'))||e.KeyChar=='/'){
                // 輸入的是0到9的數位或是倒退鍵
                e.Handled = false;
            }else{
                // 其他的鍵都設為ture,使其無效
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same character set as FormSeat_OnlyEngNumKeyPress: letters, digits, '-', '.', '/' and
        /// backspace.
        /// </summary>
        private void FormSeat_OnlyEngNumSlashKeyPress(object sender,System.Windows.Forms.KeyPressEventArgs e){
            if ((((e.KeyChar >= (char)65 && e.KeyChar <= (char)90)||
                 (e.KeyChar >= (char)97 && e.KeyChar <= (char)122)||
                  (e.KeyChar >= (char)48 && e.KeyChar <= (char)57))
            ||(e.KeyChar == (char)45||e.KeyChar == (char)8||e.KeyChar=='.'))||e.KeyChar=='/'){
                // 輸入的是0到9的數位或是倒退鍵
                e.Handled = false;
            }else{
                // 其他的鍵都設為ture,使其無效
                e.Handled = true;
            }
        }
        /// <summary>
        /// On Enter, moves focus to the next tab stop in tab order, going into nested containers
        /// and wrapping past the last one.
        /// </summary>
        void FormSeat_EnterKeyDown(object sender,System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                SelectNextControl(ActiveControl,true, true, true, true);
            }
        }
        private void FormSeat_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Hides both the form and its option panel by moving them off screen.
        /// </summary>
        public void CloseAll(){
            Location = new Point(10000,0);
            panel3.Location = new Point(10000,0);  
        }
        /// <summary>
        /// dats is a row of strings read by position: it needs at least 20 entries because dats[19]
        /// is read, and dats[0], dats[4] and dats[8] must parse as integers or Convert.ToInt32
        /// throws.
        /// </summary>
        public void ShowWindow(string[] dats){
            snoIdx = Convert.ToInt32(dats[0]);
            hhnIdx = Convert.ToInt32(dats[4]);
            txs[FormSeat_TX0].Text = dats[3];
            txs[FormSeat_TX1].Text = dats[19];
            txs[FormSeat_TX2].Text = dats[3];
            txs[FormSeat_TX3].Text =SqliteFunc.GetHouseTagFormID(Convert.ToInt32(dats[4]));
            // The rent box is always left blank when an existing row is loaded.
            txs[FormSeat_TX4].Text = "";
            // Empty date strings stay empty; others are converted with SqlFunc.TimeToRocYM for
            // display.
            if(
                
                dats[9]=="")
            {
                txs[FormSeat_TX5].Text = "";   
            }
            else
            {
                txs[FormSeat_TX5].Text = SqlFunc.TimeToRocYM(dats[9]);   
            }
            // Expiry comes from dats[10], reached through the constant FormSeat_TX10.
            if(
                
                dats[FormSeat_TX10]=="")
            {
                txs[FormSeat_TX6].Text = "";   
            }
            else
            {
                txs[FormSeat_TX6].Text = SqlFunc.TimeToRocYM(dats[FormSeat_TX10]);   
            }
            // Only 0 and 1 set a label; any other value leaves TX7 with its previous text, while
            // optP3 keeps that value and SaveData saves it unchanged.
            optP3 = Convert.ToInt32(dats[8]);
            switch(optP3)
            {
                case FormSeatCarPOpt_BN6:{
                    txs[FormSeat_TX7].Text = "開始使用";
                    break;}   
                case FormSeatCarPOpt_BN7:{
                    txs[FormSeat_TX7].Text = "停止使用";
                    break;}   
            }
            txs[FormSeat_TX8].Text = dats[5];
            txs[FormSeat_TX9].Text = dats[6];
            // Unlike dats[9] and dats[10], dats[7] is converted with no empty check.
            txs[FormSeat_TX10].Text = SqlFunc.TimeToRocYM(dats[7]);   
            txs[FormSeat_TX11].Text = dats[17];

            // Same position the designer gives the form, so showing it just moves it back from
            // x=10000.
            Location = new Point(479,290);
            Show();
            this.BringToFront();
        }
        /// <summary>
        /// Prepares a blank entry: snoIdx becomes -1 and reaches SaveSeatOther as "-1", and the
        /// option state resets to 0 with its label; hhnIdx is left unchanged.
        /// </summary>
        public void ShowAdd(){
            snoIdx=-1;
            txs[FormSeat_TX0].Text = "";
            txs[FormSeat_TX1].Text = "";
            txs[FormSeat_TX2].Text = "";
            txs[FormSeat_TX3].Text = "";
            txs[FormSeat_TX4].Text = "";
            txs[FormSeat_TX5].Text = "";
            txs[FormSeat_TX6].Text = "";
            txs[FormSeat_TX7].Text = "開始使用";
            txs[FormSeat_TX8].Text = "";
            txs[FormSeat_TX9].Text = "";
            txs[FormSeat_TX10].Text = "";
            txs[FormSeat_TX11].Text = "";
            optP3 = 0;
            Location = new Point(479,290);
            Show();
            this.BringToFront();
        }
        /// <summary>
        /// Checks in a fixed order and stops at the first failure with a message and -1; returns 1
        /// when all checks pass.
        /// </summary>
        int CheckSave()
        {
            if(!(txs[FormSeat_TX1].Text.Length>0)){
                System.Windows.Forms.MessageBox.Show("名稱不可空白!!");
                return -1;
            }
            if(!(txs[FormSeat_TX2].Text.Length>0)){
                System.Windows.Forms.MessageBox.Show("編號不可空白!!");
                return -1;
            }
            // Rent is read with SqlFunc.GetNumInt, so an empty or partial box passes here only if
            // GetNumInt returns zero or more for it.
            if(SqlFunc.GetNumInt(txs[FormSeat_TX4].Text)<0){
                System.Windows.Forms.MessageBox.Show("租金不可小於零!!");
                return -1;
            }
            // The household tag is optional, but when present SqliteFunc.CheckHhn must find it.
            if(
                txs[FormSeat_TX3].Text.Length>0
            ){
                if(!SqliteFunc.CheckHhn(txs[FormSeat_TX3].Text)){
                    System.Windows.Forms.MessageBox.Show("無此戶號!!");
                    return -1;
                }
            }
            // Dates go together: if either box has text, both are checked with SqlFunc.IsRocYM, so
            // filling only the start date fails on the expiry check unless IsRocYM accepts an
            // empty string.
            if(txs[FormSeat_TX5].Text.Length>0||txs[FormSeat_TX6].Text.Length>0){
                if(!SqlFunc.IsRocYM(txs[FormSeat_TX5].Text)){System.Windows.Forms.MessageBox.Show("開始格式錯誤!!");return -1;}
                if(!SqlFunc.IsRocYM(txs[FormSeat_TX6].Text)){System.Windows.Forms.MessageBox.Show("到期格式錯誤!!");return -1;}
            }
            return 1;
        }
        /// <summary>
        /// Field order in tpp differs from text box order: tpp[1] is the number in TX2, tpp[2] the
        /// name in TX1 and tpp[7] the rent in TX4, and SaveSeatOther receives this layout.
        /// </summary>
        int SaveData(){
            if(CheckSave()<0)return -1;
            string[] tpp = new string[9];
            tpp[0] = snoIdx.ToString();
            tpp[1] = txs[FormSeat_TX2].Text;
            tpp[2] = txs[FormSeat_TX1].Text;
            tpp[3] = optP3.ToString();
            tpp[4] = txs[FormSeat_TX3].Text;
            tpp[5] = txs[FormSeat_TX5].Text;
            tpp[6] = txs[FormSeat_TX6].Text;
            tpp[7] = txs[FormSeat_TX4].Text;
            tpp[8] = txs[FormSeat_TX11].Text;
            int ret = SqliteFunc.SaveSeatOther(tpp);
            // A return of -1 means a duplicate seat number and any other negative value a general
            // failure; both return -1, so BnAcc keeps the form open.
            if(ret<0){
                if(ret==-1){
                    System.Windows.Forms.MessageBox.Show("車位號重覆!!");
                    return -1;
                }
                System.Windows.Forms.MessageBox.Show("存檔失敗!!");
                return -1;
            }

            return 1;
        }
    }
}
