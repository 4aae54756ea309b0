/*
 * Holds one set of fee settings that FeeBox loads per month index: four house fees, each flagged
 * as fixed or per-area, ten seat fees, a rounding mode, and four discount tiers; the constructor
 * sizes every array.
 */
namespace TalmeRio
{
    public class CfgFeeHouse
    {
        public double[] cfgHouses;
        public bool[] cfgHousesType;
        public int[] cfgSeats;
        public int cfgDecimalPoint;
        // reduce
        public int[] cfgHouseReMonths;
        public int[] cfgHouseReGolds;
        public double[] cfgHouseReRate;
        public bool[] cfgHouseReWithSeat;
        public bool[] cfgHouseReWithNow;

        public CfgFeeHouse()
        {
            cfgHouses = new double[4];
            cfgHousesType = new bool[4];
            cfgSeats = new int[10];
            cfgDecimalPoint = 0;
            cfgHouseReMonths = new int[4];
            cfgHouseReGolds = new int[4];
            cfgHouseReRate = new double[4];
            cfgHouseReWithSeat = new bool[4];
            cfgHouseReWithNow = new bool[4];
        }
    }


}
