/*
 * Wraps a Sunny.UI UITextBox, held in the public txtBox field, with setup, key filtering and
 * date-field handling. MakeTextBoxPro sets appearance and layout and returns the same instance.
 * Init then stores the field type ftype, hooks the Leave and optional Click handlers and attaches
 * one KeyPress filter chosen by KeyPressType. For ftype 1 or 2 the text is a date: CheckValue
 * validates and reformats it through SqlFunc, GetValue may fill it when autoMake is set, and
 * GetSaveValue converts it for storage. The wrapper properties forward straight to txtBox.
 */
using System;
using System.Linq;

using System.Drawing;
using Sunny.UI;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class TextBoxPro
    {

        public UITextBox txtBox;

        //為1表示年月欄位
        //為2表示年月日欄位
        private int ftype = -1;

        //自動建立文字
        private bool autoMake = false;
        /// <summary>
        /// Starts true, which makes the Leave handler return at once. SetNoLeaveEvent sets it to
        /// false, and after that leaving an editable box runs ContentAcc to check and reformat the
        /// text.
        /// </summary>
        private bool noLeaveEvent = true;

        //民國使用
        private string emptyTime = "1911-01-01";

        /// <summary>
        /// Only creates the control; MakeTextBoxPro and Init must follow before it is styled or
        /// filters input.
        /// </summary>
        public TextBoxPro()
        {
            txtBox = new UITextBox();
        }

        public TextBoxPro MakeTextBoxPro(Size sizeTmp, Point pos, Color fc, Color bc, float fontSize, int fb, bool ronly,bool isMuti,int falign,int maxlen,int tabidx,int ime)
        {

            // fb 1 gives a regular font and 2 a bold one; any other value leaves mFont null when
            // it is assigned to the control.
            Font mFont=null;
            if (fb == 1)
            {
                mFont = ToolFont.GetFont(fontSize,FontStyle.Regular);
            }
            else if (fb == 2)
            {
                mFont = ToolFont.GetFont(fontSize, FontStyle.Bold);
            }
            txtBox.Font=mFont;

            // falign 0, 1 and 2 map to left, right and centre; other values keep the control's
            // current alignment.
            if (falign == 0)
            {
                txtBox.TextAlignment = ContentAlignment.MiddleLeft;
            }else if(falign ==1)
            {
                txtBox.TextAlignment = ContentAlignment.MiddleRight;
            }else if (falign == 2)
            {
                txtBox.TextAlignment = ContentAlignment.MiddleCenter;
            }
            // MinimumSize gets the same size, so the box cannot be shrunk below its initial size.
            txtBox.MinimumSize = sizeTmp;
            txtBox.ReadOnly = ronly;
            txtBox.Multiline = isMuti;
            txtBox.Size = sizeTmp;

            txtBox.Location = pos;
            txtBox.FillColor = bc;
            txtBox.ForeColor = fc;
            txtBox.ForeReadOnlyColor = fc;
            txtBox.BackColor = bc;
            txtBox.MaxLength = maxlen;
            txtBox.TabIndex = tabidx;
            // Border and read-only colours all use the back colour, so the border blends into the
            // fill in both states.
            txtBox.RectColor = bc;
            txtBox.FillReadOnlyColor = bc;
            txtBox.RectReadOnlyColor= bc;
            // ime 0 turns the input method off; every other value selects half-width input.
            if (ime == 0)
            {
                txtBox.ImeMode = ImeMode.Off;
            }
            else
            {
                txtBox.ImeMode = ImeMode.OnHalf;
            }

            // Returns this so construction and styling can be chained, e.g. new
            // TextBoxPro().MakeTextBoxPro(...).
            return this;
        }

        /// <summary>
        /// Each call adds handlers again, so calling Init twice on one box runs the Leave and
        /// KeyPress handlers twice per event. KeyPressType.All, the default, matches no case below
        /// and leaves input unfiltered.
        /// </summary>
        public void Init(int ftypeT,string tip="",KeyPressType kpType=KeyPressType.All,bool clickEmpty=false ,bool autmMakeT=false)
        {
            txtBox.Watermark = tip;
            autoMake = autmMakeT;
            ftype = ftypeT;
            if (clickEmpty)
            {
                txtBox.Click += TextBoxPro_Click;    
            }
            //完成轉檔的部份
            txtBox.Leave += TextBoxPro_Leave;
            txtBox.Watermark = tip;

            switch (kpType)
            {
                case KeyPressType.EngNumFlagKeyPress:
                    txtBox.KeyPress += TextBoxPro_EngNumFlagKeyPress;
                    break;
                case KeyPressType.EngNumMinusKeyPress:
                    txtBox.KeyPress += TextBoxPro_EngNumMinusKeyPress;
                    break;
                case KeyPressType.EngNumMinusSlashKeyPress:
                    txtBox.KeyPress += TextBoxPro_EngNumMinusSlashKeyPress;
                    break;
                case KeyPressType.NumMinusDotKeyPress:
                    txtBox.KeyPress += TextBoxPro_NumMinusDotKeyPress;
                    break;
                case KeyPressType.NumMinusKeyPress:
                    txtBox.KeyPress += TextBoxPro_NumMinusKeyPress;
                    break;
                case KeyPressType.NumDotKeyPress:
                    txtBox.KeyPress += TextBoxPro_NumDotKeyPress;
                    break;
                // Same character filter as NumDotKeyPress, plus a TextChanged handler that cuts
                // the decimals to two places.
                case KeyPressType.NumDotF2KeyPress:
                    txtBox.KeyPress += TextBoxPro_NumDotKeyPress;
                    txtBox.TextChanged += TxtBox_F2TextChanged;
                    break;
                case KeyPressType.NumKeyPress:
                    txtBox.KeyPress += TextBoxPro_NumKeyPress;
                    break;
                case KeyPressType.YearMonthMinusKeyPress:
                    txtBox.KeyPress += TextBoxPro_YearMonthMinusKeyPress;
                    break;
                case KeyPressType.YearMonthKeyPress:
                    txtBox.KeyPress += TextBoxPro_YearMonthKeyPress;
                    break;
                case KeyPressType.EngMinusKeyPress:
                    txtBox.KeyPress += TextBoxPro_EngMinusKeyPress;
                    break;
                case KeyPressType.EngKeyPress:
                    txtBox.KeyPress += TextBoxPro_EngKeyPress;
                    break;
            }
        }

        private void TxtBox_F2TextChanged(object sender, EventArgs e)
        {
            UITextBox tmp = txtBox;
            // Keeps at most two digits after the first dot. For example, "12.345" becomes "12.34"
            // with the caret moved to the end. Setting Text fires TextChanged again, which then
            // finds only two digits and stops.
            if (tmp.Text.Contains("."))
            {
                string[] a=tmp.Text.Split('.');
                if (a.Length > 1)
                {
                    if (a[1].Length > 2)
                    {
                        tmp.Text = a[0] + "." + a[1].Substring(0, 2);
                        tmp.SelectionStart= tmp.Text.Length;
                    }
                }
            }
        }

        public void SetWatermarkFontColor(Color fc) {
            txtBox.WatermarkColor = fc;
        }

        public string Text
        {
            get { return txtBox.Text; }

            set { txtBox.Text = value; }
        }

        public bool Visible
        {
            get { return txtBox.Visible; }

            set { txtBox.Visible = value; }
        }

        public bool ReadOnly
        {
            get { return txtBox.ReadOnly; }
            set { txtBox.ReadOnly = value; }
        }

        public Point Location
        {
            get { return txtBox.Location; }
            set { txtBox.Location = value; }
        }

        public void ShowScrollBar(bool show=true)
        {
            txtBox.ShowScrollBar=show;
        }

        //靜態,直接給值呼叫
        public void SetValueAndReadOnly(string v = "")
        {
            // ReadOnly is set first. For date fields, a value equal to emptyTime, which
            // GetValueForSave returns for an empty date, is displayed as blank.
            txtBox.ReadOnly =true;
            txtBox.Text =v;
            if (ftype==1 || ftype == 2)
            {
                if (v == emptyTime)
                {
                    txtBox.Text = "";
                }
            }
        }

        /// <summary>
        /// Unlike SetValueAndReadOnly(string), this shows emptyTime as is, even for date fields.
        /// </summary>
        public void SetValueAndNotReadOnly(string v = "")
        {
            txtBox.ReadOnly = false;
            txtBox.Text = v;            
        }

        /// <summary>
        /// Appends to whatever text is already there. v[0] keeps the current ForeColor and c[0] is
        /// never read. c needs at least v.Length entries, and after the loop ForeColor holds
        /// c[v.Length - 1]. An empty v throws on v[0].
        /// </summary>
        public void SetValueAndReadOnly(string[] v , Color[] c )
        {
            txtBox.ReadOnly = true;
            txtBox.AppendText(v[0]);
            for(int i = 1; i < v.Length; i++)
            {
                txtBox.ForeColor = c[i];
                txtBox.AppendText(v[i]);
            }
        }

        public string GetValue()
        {
            // Not a plain getter: ContentAcc may clear, reformat or fill the box before its text
            // is returned.
            return ContentAcc();
        }

        //回傳會處理的Text資料
        public string GetSaveValue()
        {
            return GetValueForSave();
        }

        /// <summary>
        /// Empty date fields get the value of SqlFunc.GetRocYM or GetRocYMD, and non-empty text
        /// goes through the NotNull converters. From ContentAcc this is only reached with empty
        /// text.
        /// </summary>
        private void SetValueFromFType()
        {
            if (ftype == 1)
            {
                if (txtBox.Text == "")
                {
                    txtBox.Text = SqlFunc.GetRocYM();                    
                }else
                {
                    txtBox.Text = SqlFunc.BeRocYMNotNull(txtBox.Text);
                }
            }
            else if (ftype == 2)
            {
                if (txtBox.Text == "")
                {
                    txtBox.Text = SqlFunc.GetRocYMD();
                }
                else
                {
                    txtBox.Text = SqlFunc.BeRocYMDNotNull(txtBox.Text);
                }
            }
        }

        private string GetValueForSave()
        {
            string tmp ="";
            // Date fields are converted with SqlFunc.RocToTime, and an empty result is replaced by
            // emptyTime, so empty and unconvertible dates both save as "1911-01-01". Other fields
            // save their text as it is, and no validation runs here.
            if (ftype == 1 || ftype == 2)
            {
                tmp = SqlFunc.RocToTime(txtBox.Text);
                if (tmp == "")
                {
                    return emptyTime;
                }
            }
            else
            {
                tmp = txtBox.Text;
            }
            return tmp;
        }

        //傳出資料,rocnote有啟動給予資料
        private string ContentAcc()
        {
            // CheckValue runs first, so invalid dates are cleared before autoMake can replace them
            // with a generated value.
            CheckValue();
            if (autoMake && (txtBox.Text == ""))
            {
                SetValueFromFType();
            }
            return txtBox.Text;
        }

        public void SetNoLeaveEvent()
        {
            noLeaveEvent = false;
        }

        //如果檢查錯誤清空
        public bool CheckValue()
        {
            // Empty text returns false without change. A date that fails SqlFunc.CheckDateTime is
            // cleared and returns false; a valid one is rewritten with BeRocYM (ftype 1) or
            // BeRocYMDNormal (ftype 2). Any other ftype returns true with the text untouched.
            if (txtBox.Text == "")
                return false;
            else
            {
                string tmp = txtBox.Text;
                if (ftype == 1)
                {
                    bool aa = SqlFunc.CheckDateTime(tmp);
                    if (!aa)
                    {
                        txtBox.Text = "";
                        return false;
                    }
                    tmp = SqlFunc.BeRocYM(tmp);
                    txtBox.Text = tmp;
                }
                else if (ftype == 2)
                {
                    bool bb = SqlFunc.CheckDateTime(tmp);
                    if (!bb)
                    {
                        txtBox.Text = "";
                        return false;
                    }
                    tmp = SqlFunc.BeRocYMDNormal(tmp);
                    txtBox.Text = tmp;
                }
                return true;
            }
            
        }

        public bool CheckEmpty()
        {
            if (txtBox.Text == "")
            {
                return true;
            }else
            {
                if (ftype == 1 || ftype == 2)
                {
                    // A date field also counts as empty when its text converts to nothing, since
                    // GetSaveValue then reports emptyTime.
                    if (GetSaveValue() == emptyTime)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Wired only when Init gets clickEmpty true: each click on an editable box wipes its text.
        /// </summary>
        private void TextBoxPro_Click(object sender, EventArgs e)
        {
            if (txtBox.ReadOnly)
                return;

            txtBox.Text = "";
        }

        


        private void TextBoxPro_Leave(object sender, EventArgs e)
        {
            // Read-only boxes are never rewritten here; editable ones are converted only after
            // SetNoLeaveEvent.
            if (txtBox.ReadOnly)
                return;

            if (noLeaveEvent)
            {
                return;
            }
            ContentAcc();
        }

        private void TextBoxPro_EMailKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= 'a' && e.KeyChar <= 'z')
                ||(e.KeyChar >= 'A' && e.KeyChar <= 'Z')
                ||(e.KeyChar >= '0' && e.KeyChar <= '9')
                ||(e.KeyChar=='-' || e.KeyChar=='_'||e.KeyChar=='@'||e.KeyChar=='.')
                || e.KeyChar==8)
            {
                e.Handled = false;
            }
            else
                e.Handled = true;
        }

        //英文數字/-斜線和小數點
        private void TextBoxPro_EngNumFlagKeyPress(object sender, KeyPressEventArgs e)
        {
            // Each filter lets a character through with Handled = false and swallows it with
            // Handled = true. KeyChar 8 is Backspace and is allowed in every filter so text can
            // still be deleted. This one admits ASCII letters, digits, '-', '.' and '/'.
            if ((e.KeyChar >= 'a' && e.KeyChar <= 'z')
                ||(e.KeyChar >= 'A' && e.KeyChar <= 'Z')
                ||(e.KeyChar >= '0' && e.KeyChar <= '9')
                  ||(e.KeyChar=='-'||e.KeyChar==8||e.KeyChar=='.')
                  ||e.KeyChar=='/')
            {
                e.Handled = false;
            }
            else
                e.Handled = true;
        }

        //英文數字加減號
        private void TextBoxPro_EngNumMinusKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= 'a' && e.KeyChar <= 'z')
                || (e.KeyChar >= 'A' && e.KeyChar <= 'Z')
                || (e.KeyChar >= '0' && e.KeyChar <= '9')
                  || e.KeyChar == '-'
                  )
            {
                e.Handled = false;
            }
            else
            {
                if (e.KeyChar== 8)
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        //英文數字/-斜線
        private void TextBoxPro_EngNumMinusSlashKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= 'a' && e.KeyChar <= 'z')
                || (e.KeyChar >= 'A' && e.KeyChar <= 'Z')
                || (e.KeyChar >= '0' && e.KeyChar <= '9')
                  || (e.KeyChar == '-' || e.KeyChar == '/')
                  )
            {
                e.Handled = false;
            }
            else
            {
                if (e.KeyChar == 8)
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        //英文加減
        private void TextBoxPro_EngMinusKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= 'a' && e.KeyChar <= 'z')
                || (e.KeyChar >= 'A' && e.KeyChar <= 'Z')
                  || e.KeyChar == '-'
                  )
            {
                e.Handled = false;
            }
            else
            {
                if (e.KeyChar == 8)
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        //英文
        private void TextBoxPro_EngKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= 'a' && e.KeyChar <= 'z')
                || (e.KeyChar >= 'A' && e.KeyChar <= 'Z')                  
                  )
            {
                e.Handled = false;
            }
            else
            {
                if (e.KeyChar == 8)
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        //數字加減號和小數點
        private void TextBoxPro_NumMinusDotKeyPress(object sender, KeyPressEventArgs e)
        {
            // Only character classes are checked, not position or count, so input such as "1-.2-"
            // still passes.
            if ((e.KeyChar >= '0' && e.KeyChar <= '9')
                ||(e.KeyChar == 8 || e.KeyChar == '.')
                ||e.KeyChar=='-'
                )
            {
                e.Handled = false;
            }
            else
                e.Handled = true;
        }

        //數字加減
        private void TextBoxPro_NumMinusKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9')
                || e.KeyChar == 8 
                || e.KeyChar == '-'
                )
            {
                e.Handled = false;
            }
            else
                e.Handled = true;
        }

        //數字加小數
        private void TextBoxPro_NumDotKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9')
                || e.KeyChar == 8 
                || e.KeyChar == '.')
            {
                e.Handled = false;
            }
            else
                e.Handled = true;
        }

        //數字
        private void TextBoxPro_NumKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9')
                || e.KeyChar == 8)
            {
                e.Handled = false;
            }
            else
                e.Handled = true;
        }

        //年月模式數字和減號
        private void TextBoxPro_YearMonthMinusKeyPress(object sender, KeyPressEventArgs e)
        {
            // '/' is handled in the else branch but is accepted just like the digits, '-' and
            // Backspace.
            if ((e.KeyChar >= '0' && e.KeyChar <= '9')
                || e.KeyChar == 8 || e.KeyChar == '-')
            {
                e.Handled = false;
            }
            else
            {
                if (e.KeyChar == '/')
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        //年月模式數字
        private void TextBoxPro_YearMonthKeyPress(object sender, KeyPressEventArgs e)
        {
            // Same as the filter above without '-': digits, '/' and Backspace.
            if ((e.KeyChar >= '0' && e.KeyChar <= '9')
                || e.KeyChar == 8 )
            {
                e.Handled = false;
            }
            else
            {
                if (e.KeyChar == '/')
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }

            }
        }

    }
}
