/*
 * Builds QuestPDF page content for income reports: a detail sheet of convenience-store payments
 * and the header and body of a voucher page. ComposeStoreIncomeDetail reads the period dates, the
 * c8Part and c711Part lists and the cached manual-payment table from Kind.Voucher.ReportData, and
 * draws one table for each list that is non-empty. In VoucherPage, ComposeVoucherHeader sets
 * KindList.typeName from the kind number, and ComposeVoucherContent then uses it in its title, so
 * the header must be composed first. Table layouts are stored as delegates in cache fields on
 * first use and reused on later renders.
 */
using Newtonsoft.Json.Linq;
using PdfiumViewer;
using QuestPDF.Fluent;
using QuestPDF.Infrastructure;
using System;
using System.Linq;
using System.Windows.Forms;

namespace TalmeRio
{
	public partial class FormViewInCome : Form
	{
		private sealed partial class VoucherKindList
		{
			/// <summary>
			/// Writes a title and period line, then up to two sections: a detail table with a
			/// totals row when c8Part has entries, and a manual-entry table when c711Part has
			/// entries.
			/// </summary>
			internal void ComposeStoreIncomeDetail(ColumnDescriptor x)
			{
				// An empty text item with 10pt padding, used as top spacing.
				x.Item().Padding(10f).Text("");
				// The title joins cfgapp[3], the year and month from datMains[0] via TimeToRocCYM,
				// and a fixed suffix. The period line below uses datMains[1] and datMains[2] as
				// its start and end.
				x.Item().AlignCenter().Text(GlobalState.cfgapp[3] + " " + SqlFunc.TimeToRocCYM(Kind.Voucher.ReportData.Owner.datMains[0]) + "超商繳款收入明細表").FontSize(22f);
				x.Item().AlignRight().PaddingRight(20f)
					.Text("帳務期間" + SqlFunc.TimeToRocYMD(Kind.Voucher.ReportData.Owner.datMains[1]) + "-" + SqlFunc.TimeToRocYMD(Kind.Voucher.ReportData.Owner.datMains[2]))
					.FontSize(12f);
				// When c8Part is empty, this whole table is skipped, along with the 製表日期 line that
				// is added inside its delegate.
				if (Kind.Voucher.ReportData.c8Part.Count > 0)
				{
					x.Item().PaddingHorizontal(10f).PaddingTop(5f)
						.Border(0f, Unit.Point)
						.Table(delegate(TableDescriptor table)
						{
							// Nine columns with weights summing to 10, so the 銷帳編號 column is 2/10
							// of the width and each of the others is 1/10.
							table.ColumnsDefinition(delegate(TableColumnsDefinitionDescriptor columns)
							{
								columns.RelativeColumn(1f);
								columns.RelativeColumn(1f);
								columns.RelativeColumn(1f);
								columns.RelativeColumn(1f);
								columns.RelativeColumn(2f);
								columns.RelativeColumn(1f);
								columns.RelativeColumn(1f);
								columns.RelativeColumn(1f);
								columns.RelativeColumn(1f);
							});
							table.Cell().Border(0.25f, Unit.Point).Background("#eeeeee")
								.AlignCenter()
								.Text("繳款日期")
								.FontSize(10f);
							table.Cell().Border(0.25f, Unit.Point).Background("#eeeeee")
								.AlignCenter()
								.Text("繳費")
								.FontSize(10f);
							table.Cell().Border(0.25f, Unit.Point).Background("#eeeeee")
								.AlignCenter()
								.Text("戶號")
								.FontSize(10f);
							table.Cell().Border(0.25f, Unit.Point).Background("#eeeeee")
								.AlignCenter()
								.Text("住戶")
								.FontSize(10f);
							table.Cell().Border(0.25f, Unit.Point).Background("#eeeeee")
								.AlignCenter()
								.Text("銷帳編號")
								.FontSize(10f);
							table.Cell().Border(0.25f, Unit.Point).Background("#eeeeee")
								.AlignCenter()
								.Text("應收")
								.FontSize(10f);
							table.Cell().Border(0.25f, Unit.Point).Background("#eeeeee")
								.AlignCenter()
								.Text("手續費")
								.FontSize(10f);
							table.Cell().Border(0.25f, Unit.Point).Background("#eeeeee")
								.AlignCenter()
								.Text("實收")
								.FontSize(10f);
							table.Cell().Border(0.25f, Unit.Point).Background("#eeeeee")
								.AlignCenter()
								.Text("備註")
								.FontSize(10f);
							// Running totals for 應收, 手續費 and 實收, taken from item[5], item[6] and
							// item[7] in that order. They start at zero.
							int[] array = new int[3];
							// Each row is a string array of at least nine entries. Index i fills
							// column i, so the order of the row array must match the header order
							// above.
							foreach (string[] item in sortedList)
							{
								table.Cell().Border(0.25f, Unit.Point).AlignCenter()
									.AlignMiddle()
									.Text(item[0]);
								table.Cell().Border(0.25f, Unit.Point).AlignCenter()
									.AlignMiddle()
									.Text(SqlFunc.GetStringMaxWidth(item[1], 6, true));
								table.Cell().Border(0.25f, Unit.Point).AlignCenter()
									.AlignMiddle()
									.Text(SqlFunc.GetStringMaxWidth(item[2], FormViewInCome_BNV110, false));
								table.Cell().Border(0.25f, Unit.Point).AlignCenter()
									.AlignMiddle()
									.Text(SqlFunc.GetStringMaxWidth(item[3], FormViewInCome_BNV110, false));
								table.Cell().Border(0.25f, Unit.Point).AlignCenter()
									.AlignMiddle()
									.Text(item[4]);
								table.Cell().Border(0.25f, Unit.Point).PaddingHorizontal(3f)
									.AlignRight()
									.AlignMiddle()
									.Text(SqlFunc.GetNumTag(item[5]));
								table.Cell().Border(0.25f, Unit.Point).AlignCenter()
									.AlignMiddle()
									.Text(item[6]);
								table.Cell().Border(0.25f, Unit.Point).PaddingHorizontal(3f)
									.AlignRight()
									.AlignMiddle()
									.Text(SqlFunc.GetNumTag(item[7]));
								table.Cell().Border(0.25f, Unit.Point).PaddingHorizontal(3f)
									.AlignCenter()
									.AlignMiddle()
									.Text(item[8]);
								// Values are converted with GetNumIntNoErr before they are added.
								// The cells above display those same strings, with GetNumTag
								// applied only to 應收 and 實收.
								array[0] += SqlFunc.GetNumIntNoErr(item[5]);
								array[1] += SqlFunc.GetNumIntNoErr(item[6]);
								array[2] += SqlFunc.GetNumIntNoErr(item[7]);
							}
							// The totals row spans the first five columns with the label and then
							// adds four cells, 5 + 4 = 9 cells, which keeps it aligned with the
							// nine columns.
							table.Cell().ColumnSpan(5u)
								.Border(0.25f, Unit.Point).Background("#eeeeee")
								.AlignRight()
								.Text("合計")
								.FontSize(12f);
							table.Cell().Border(0.25f, Unit.Point).Background("#eeeeee")
								.AlignRight()
								.Text(SqlFunc.GetNumTag(array[0]))
								.FontSize(12f);
							table.Cell().Border(0.25f, Unit.Point).Background("#eeeeee")
								.AlignCenter()
								.Text(SqlFunc.GetNumTag(array[1]))
								.FontSize(12f);
							table.Cell().Border(0.25f, Unit.Point).Background("#eeeeee")
								.AlignRight()
								.Text(SqlFunc.GetNumTag(array[2]))
								.FontSize(12f);
							table.Cell().Border(0.25f, Unit.Point).Background("#eeeeee")
								.AlignCenter()
								.Text("")
								.FontSize(10f);
							// This item is added to the outer column x, not to the table. It is
							// still inside the c8Part branch, so the date line appears only with
							// the first table.
							x.Item().PaddingHorizontal(10f).PaddingTop(5f).AlignRight()
								.Border(0f, Unit.Point)
								.Text("製表日期:" + SqlFunc.RocNowYMD());
						});
				}
				// If there are no manual entries, the method ends here and no heading for that
				// section is written.
				if (Kind.Voucher.ReportData.c711Part.Count <= 0)
				{
					return;
				}
				x.Item().AlignCenter().PaddingTop(5f).Text("手動輸入超商繳款")
					.FontSize(20f);
				// The layout delegate is created once and stored in ManualStorePaymentsTableCache.
				// Because it reads c711Part only when the table is drawn, it uses whatever the
				// list holds at render time.
				x.Item().PaddingHorizontal(10f).PaddingTop(5f).Border(0f, Unit.Point)
					.Table(Kind.Voucher.ReportData.ManualStorePaymentsTableCache ?? (Kind.Voucher.ReportData.ManualStorePaymentsTableCache = delegate(TableDescriptor table)
					{
						// Seven columns with weights summing to 21; the account column takes 5/21
						// of the width.
						table.ColumnsDefinition(delegate(TableColumnsDefinitionDescriptor columns)
						{
							columns.RelativeColumn(2f);
							columns.RelativeColumn(5f);
							columns.RelativeColumn(2f);
							columns.RelativeColumn(2f);
							columns.RelativeColumn(2f);
							columns.RelativeColumn(4f);
							columns.RelativeColumn(4f);
						});
						table.Cell().Border(0.25f, Unit.Point).Background("#eeeeee")
							.AlignCenter()
							.Text("繳款日期")
							.FontSize(10f);
						table.Cell().Border(0.25f, Unit.Point).Background("#eeeeee")
							.AlignCenter()
							.Text("帳號(銷帳編號)")
							.FontSize(10f);
						table.Cell().Border(0.25f, Unit.Point).Background("#eeeeee")
							.AlignCenter()
							.Text("戶號")
							.FontSize(10f);
						table.Cell().Border(0.25f, Unit.Point).Background("#eeeeee")
							.AlignCenter()
							.Text("住戶")
							.FontSize(10f);
						table.Cell().Border(0.25f, Unit.Point).Background("#eeeeee")
							.AlignCenter()
							.Text("實收金額")
							.FontSize(10f);
						table.Cell().Border(0.25f, Unit.Point).Background("#eeeeee")
							.AlignCenter()
							.Text("繳費月份")
							.FontSize(10f);
						table.Cell().Border(0.25f, Unit.Point).Background("#eeeeee")
							.AlignCenter()
							.Text("手續費")
							.FontSize(10f);
						// Each row needs at least seven entries. Only item[4] is passed through
						// GetNumTag, and only item[6] through GetStringMaxWidth.
						foreach (string[] item in Kind.Voucher.ReportData.c711Part)
						{
							table.Cell().Border(0.25f, Unit.Point).AlignCenter()
								.AlignMiddle()
								.Text(item[0]);
							table.Cell().Border(0.25f, Unit.Point).AlignCenter()
								.AlignMiddle()
								.Text(item[1]);
							table.Cell().Border(0.25f, Unit.Point).AlignCenter()
								.AlignMiddle()
								.Text(item[2]);
							table.Cell().Border(0.25f, Unit.Point).AlignCenter()
								.AlignMiddle()
								.Text(item[3]);
							table.Cell().Border(0.25f, Unit.Point).PaddingHorizontal(3f)
								.AlignRight()
								.AlignMiddle()
								.Text(SqlFunc.GetNumTag(item[4]));
							table.Cell().Border(0.25f, Unit.Point).AlignCenter()
								.AlignMiddle()
								.Text(item[5]);
							table.Cell().Border(0.25f, Unit.Point).AlignCenter()
								.AlignMiddle()
								.Text(SqlFunc.GetStringMaxWidth(item[6], FormViewInCome_BNV110, true));
						}
					}));
			}
		}

		private sealed partial class VoucherPage
		{
			/// <summary>
			/// Set by ComposeVoucherHeader for each kind.
			/// </summary>
			public string titleSub;

			/// <summary>
			/// Must be assigned before either compose method runs, since both dereference it.
			/// </summary>
			public VoucherKindList KindList;

			/// <summary>
			/// Filled with ComposeVoucherDetailTable on the first ComposeVoucherContent call.
			/// </summary>
			public Action<TableDescriptor> VoucherDetailTableCache;

			public VoucherPage()
			{
			}

			/// <summary>
			/// Chooses the type name and page label from kindTypeNo. For a value other than 0, 1 or
			/// 2, no name or PageVars is set and typeName keeps its earlier value.
			/// </summary>
			internal void ComposeVoucherHeader(ColumnDescriptor column)
			{
				if (KindList.Kind.kindTypeNo == 0)
				{
					// ComposeVoucherContent builds its title from typeName, so this assignment has to happen before
					// that title is rendered.
					KindList.typeName = "現金(收據)收入";
					titleSub = "現金(收據)(含全部收據明細)";
					// Kind 0 uses a fixed title string and FormViewInCome_BNV130 as the second
					// PageVars argument. Kinds 1 and 2 build their title from typeName and pass 60
					// and 70.
					column.Item().Dynamic((IDynamicComponent<int>)new PageVars("現金(收據)收入傳票", FormViewInCome_BNV130));
				}
				else if (KindList.Kind.kindTypeNo == 1)
				{
					KindList.typeName = "匯款收入";
					titleSub = KindList.typeName + "(含全部匯款明細)";
					column.Item().Dynamic((IDynamicComponent<int>)new PageVars(KindList.typeName + "傳票", 60));
				}
				else if (KindList.Kind.kindTypeNo == 2)
				{
					KindList.typeName = "超商收入";
					titleSub = KindList.typeName;
					column.Item().Dynamic((IDynamicComponent<int>)new PageVars(KindList.typeName + "傳票", 70));
				}
				// In QuestPDF, ShowOnce draws this 10pt spacer only the first time it is rendered,
				// and SkipOnce draws the 50pt spacer from the second time onwards. In a repeating
				// header, page 1 therefore gets 10pt and each later page 50pt.
				column.Item().ShowOnce().Height(10f);
				column.Item().SkipOnce().Height(50f);
			}

			/// <summary>
			/// Voucher body: the title, the detail table from ComposeVoucherDetailTable, then two fixed tables from SharedLayouts.
			/// The second of these is 80pt high.
			/// </summary>
			internal void ComposeVoucherContent(ColumnDescriptor x)
			{
				// The same 10pt empty spacer as at the top of the store income sheet.
				x.Item().Padding(10f).Text("");
				x.Item()
					.AlignCenter()
					.Text(KindList.typeName + "傳票")
					.FontSize(22f);
				// The ComposeVoucherDetailTable delegate is stored in VoucherDetailTableCache on first use, so later renders reuse the same
				// instance. The SharedLayouts tables follow the same pattern.
				x.Item().PaddingHorizontal(10f).Table(VoucherDetailTableCache ?? (VoucherDetailTableCache = ComposeVoucherDetailTable));
				// The signature table is the one fixed at 80pt high, with a 0.25pt black border.
				// Its delegate is cached on SharedLayouts and shared by every VoucherPage.
				x.Item()
					.PaddingHorizontal(10f)
					.Border(0.25f, Unit.Point)
					.BorderColor("#000000")
					.Height(80f)
					.Table(SharedLayouts.SignatureTableCache ?? (SharedLayouts.SignatureTableCache = SharedLayouts.Instance.ComposeSignatureTable));
				// The receipt-paste table has no fixed height, so it takes the height of its
				// content.
				x.Item()
					.PaddingHorizontal(10f)
					.Border(0.25f, Unit.Point)
					.BorderColor("#000000")
					.Table(SharedLayouts.ReceiptPasteTableCache ?? (SharedLayouts.ReceiptPasteTableCache = SharedLayouts.Instance.ComposeReceiptPasteTable));
			}
		}
	}
}
