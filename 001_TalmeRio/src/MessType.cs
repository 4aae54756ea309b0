/*
 * Enumerates message kinds as int values in bands (0, 100–120, 300–302, 1000–1013, 2000–2001);
 * because of the gaps, an arbitrary int cast to this type may match no member.
 */
namespace TalmeRio {

    public enum MessType : int {
        CopyRight = 0,
        Invoice = 100,
        InvoiceTransfer = 110,
        InvoiceAcc = 120,
        HouseAdd = 300,
        HouseUpdate = 301,
        HouseNo = 302,
        SignUp = 1000,
        StepApp = 1001,
        StepTask = 1002,
        StepTake12 = 1012,
        StepTake13 = 1013,
        InCome = 2000,
        EndTag = 2001,
    }
}
