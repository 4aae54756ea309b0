/*
 * Joins several QuestPDF documents into one. The constructor drops null entries and uses default
 * metadata when none is given. Compose passes the same container to each document in order, so the
 * pages of each document follow those of the one before it.
 */
using System.Collections.Generic;
using System.Linq;
using QuestPDF.Infrastructure;

namespace TalmeRio
{
    /// <summary>
    /// 把多份文件 (封面、各段報表) 依序接成一份 PDF: 各文件的頁面依序組合在同一個文件容器中,
    /// 頁碼連續 (封面為第 1 頁), 所以 PageVars 登記的頁次就是合併後的頁次。
    /// 沒有頁面的文件不產生任何頁。
    /// </summary>
    public class MergedDocument : IDocument
    {
        private readonly DocumentMetadata metadata;
        private readonly List<IDocument> documents;

        public MergedDocument(DocumentMetadata metadata, params IDocument[] documents)
        {
            this.metadata = metadata ?? DocumentMetadata.Default;
            // A null array and null entries both reduce to a shorter list; with no documents left,
            // Compose adds nothing.
            this.documents = (documents ?? new IDocument[0]).Where(d => d != null).ToList();
        }

        public IReadOnlyList<IDocument> Documents
        {
            get { return documents; }
        }

        public DocumentMetadata GetMetadata()
        {
            return metadata;
        }

        public void Compose(IDocumentContainer container)
        {
            foreach (IDocument d in documents)
            {
                d.Compose(container);
            }
        }
    }
}
