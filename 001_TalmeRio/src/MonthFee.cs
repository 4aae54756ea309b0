/*
 * Groups fee values and flags in a value type; copying it copies the fields, but both copies still
 * point to the same feeSeats array.
 */
namespace TalmeRio {

    public struct MonthFee {
        public double fee;
        public double[] feeSeats;
        public int mbi;
        public bool isLast;
        public bool isOpted;
    }
}
