namespace TalmeRio
{
    public partial class TextBoxPro
    {
        /// <summary>
        /// 與 Text 相同 (UITextBox 的文字)。
        /// </summary>
        public string Texts
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
