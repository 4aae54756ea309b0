using System;
using System.Windows.Forms;

namespace TalmeRio
{
    /// <summary>
    /// 收入登錄面板的存檔、刪除與戶號處理 ([income] 工作項目)。
    /// </summary>
    public partial class FormInComeMain : Form
    {
        /// <summary>
        /// 存檔目前的收入: 成功回傳大於 0, 0 表示未存檔, 負值表示輸入錯誤 (面板保持不變)。
        /// </summary>
        int SavePAcc()
        {
            throw new NotImplementedException("[income]");
        }

        /// <summary>
        /// 刪除目前檢視的收入。
        /// </summary>
        void DelIncome()
        {
            throw new NotImplementedException("[income]");
        }

        /// <summary>
        /// 依輸入的戶號更新 hhnNow 與住戶資訊 (絀額、管理費繳至)。
        /// </summary>
        void HhnAcc()
        {
            throw new NotImplementedException("[income]");
        }

        /// <summary>
        /// 清除目前的戶號狀態。
        /// </summary>
        void HhnReset()
        {
            throw new NotImplementedException("[income]");
        }

        /// <summary>
        /// 切換大分類前重設登錄面板。
        /// </summary>
        void UIBaseReset()
        {
            throw new NotImplementedException("[income]");
        }

        /// <summary>
        /// 列表點選一筆收入: 開啟登錄面板並顯示該筆 (檢視模式)。
        /// </summary>
        public static void ShowDetailOne(int idx)
        {
            throw new NotImplementedException("[income]");
        }
    }
}
