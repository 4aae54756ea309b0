namespace TalmeRio
{
    // Rows of the Access invoice tables that AccessFunc.cs reads.

    // One invoice line (table invoice).
    public class Invoice
    {
        public int id { get; set; }
        public bool check { get; set; }
        public int no { get; set; }
        public string dtk { get; set; }
        public string cname { get; set; }
        public string title { get; set; }
        public int billgroup { get; set; }
        public int bill { get; set; }
        public string bnt { get; set; }
    }

    // An instalment group's lock (table invoiceLock).
    public class InvoiceLock
    {
        public int billgroup { get; set; }
        public int mutis { get; set; }
        public int usenum { get; set; }
    }

    // A monthly invoice header (table invoicemain).
    public class InvoiceMain
    {
        public int gid { get; set; }
        public string title { get; set; }
        public string dtk { get; set; }
        public int billsum { get; set; }
    }

    // An invoice account row (table InvoiceAcc).
    public class InvoiceAcc
    {
        public int no { get; set; }
        public string title { get; set; }
        public string dtk { get; set; }
        public int bill { get; set; }
    }
}
