/*
 * Prints an income voucher PDF by kind: kinds 3 and 4 go to Root.GeneratePdfAndShow, which builds
 * and opens the document, and any other kind only shows a tip message.
 */
using Sunny.UI;


using System.Web;
using System.Net.Http.Headers;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;

using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using System.Management.Instrumentation;

using System.Net.Http;
using System.Management;
using Microsoft.Web.WebView2.Core;


using Application = System.Windows.Forms.Application;


using System.Windows.Forms;
using Dapper;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json.Linq;
using QuestPDF.Infrastructure;
using QuestPDF.Fluent;
using QuestPDF.Drawing;
using System.Windows;

namespace TalmeRio
{
    public partial class FormViewInCome : Form
    {
        void PrintInComePdfByKind(int kindNo)
        {

            if (kindNo == 3 || kindNo == 4)
            {
                // QuestPDF checks the license type when a document is generated, so it is set
                // before Root builds one.
                QuestPDF.Settings.License = LicenseType.Community;

                var root = new Root();

                // 生成文檔
                root.GeneratePdfAndShow(kindNo, "資料產生中...");
            }
            else
            {
                UIMessageTip.Show("作業尚未完成!");
            }

        }
    }
}
