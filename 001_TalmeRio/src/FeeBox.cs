/*
 * Keeps fee settings per month index: a dictionary of configs plus one active config, cfgsForTmp,
 * tagged by mbiNow. SetTmpCfg or SetTmpCfgNow must choose the active month before the fee helpers
 * run, because GetHouseFee, GetNumRuleAcc, the seat-fee getters and GetCfgHouseFee all read
 * cfgsForTmp. GetCfgs resolves a month by reusing the active config, then the dictionary, then
 * SqliteFunc.FeeBoxGetMonth. A forced refresh skips both shortcuts. Per-area house types are
 * priced through GlobalFunc.GetHouseFee.
 */
using System.Collections.Generic;

namespace TalmeRio
{
    public static class FeeBox
    {
        /// <summary>
        /// Month index of cfgsForTmp. It starts at -1 before any month is chosen and is only
        /// changed together with cfgsForTmp.
        /// </summary>
        public static int mbiNow = -1;

        /// <summary>
        /// Configs keyed by month index. GetCfgs consults it after the active month, and
        /// ClearTmpCfg empties it.
        /// </summary>
        public static Dictionary<int, CfgFeeHouse> cfgs;
        public static CfgFeeHouse cfgsForTmp;

        /// <summary>
        /// Delegates setup to SqliteFunc.FeeBoxInit and returns 1 whenever that call returns.
        /// </summary>
        public static int Init()
        {
            SqliteFunc.FeeBoxInit();
            return 1;
        }

        public static void ClearTmpCfg()
        {
            // The dictionary is emptied and the current month is reloaded with a forced refresh.
            // Without forcing, GetCfgs would hand back the old cfgsForTmp whenever the current
            // month equals mbiNow.
            cfgs.Clear();
            SetTmpCfgNow(true);
        }

        public static CfgFeeHouse GetCfgNow()
        {
            // Not forced, so if the current month is already active this returns the same
            // cfgsForTmp object.
            CfgFeeHouse c = GetCfgs(SqlFunc.MBiNow());
            return c;
        }

        public static void SetTmpCfg(int mbi)
        {
            // GetCfgs runs before mbiNow is updated, so choosing the month that is already active
            // keeps the existing cfgsForTmp.
            cfgsForTmp = GetCfgs(mbi);
            mbiNow = mbi;
        }

        public static void SetTmpCfgNow(bool forceReresh = false)
        {
            int mbi = SqlFunc.MBiNow();
            cfgsForTmp = GetCfgs(mbi, forceReresh);
            mbiNow = mbi;
        }

        public static CfgFeeHouse GetCfgs(int mbi, bool forceReresh = false)
        {
            CfgFeeHouse c;
            // Forcing reads SqliteFunc.FeeBoxGetMonth even for the active month; ClearTmpCfg
            // depends on this.
            if (forceReresh)
            {
                c = SqliteFunc.FeeBoxGetMonth(mbi);
            }
            else
            {

                // Checked before the dictionary, so the active config wins over a dictionary entry
                // for the same month.
                if (mbi == mbiNow)
                {
                    return cfgsForTmp;
                }

                if (cfgs.ContainsKey(mbi))
                {
                    c = cfgs[mbi];
                }
                else
                {
                    c = SqliteFunc.FeeBoxGetMonth(mbi);
                }
            }

            return c;
        }

        // 用C#取得FeeBox裡的特定cfgHouses陣列值
        public static double[] GetCfgHouses(int mbi)
        {
            double[] c = new double[5];
            CfgFeeHouse cfg = GetCfgs(mbi);

            for (int i = 0; i < c.Length; i++)
                c[i] = cfg.cfgHouses[i];
            return c;
        }

        // 用C#取得FeeBox裡的特定cfgHousesType陣列值
        public static bool[] GetCfgHousesType(int mbi)
        {
            // Copies into a fresh array, so a caller that edits the result does not change the
            // shared config.
            bool[] c = new bool[4];
            CfgFeeHouse cfg = GetCfgs(mbi);

            for (int i = 0; i < 4; i++)
                c[i] = cfg.cfgHousesType[i];
            return c;
        }

        // 用C#取得FeeBox裡的特定cfgSeats陣列值
        public static int[] GetCfgSeats(int mbi)
        {
            int[] c = new int[10];
            CfgFeeHouse cfg = GetCfgs(mbi);

            for (int i = 0; i < c.Length; i++)
                c[i] = cfg.cfgSeats[i];
            return c;
        }

        public static double GetHouseFee(string t, double s)
        {
            double fee = 0;

            // t is the house type index as text, so "2" reads slot 2. Non-numeric text makes
            // Convert.ToInt32 throw a FormatException.
            int i = System.Convert.ToInt32(t);
            // A true flag means cfgHouses holds a fixed amount that is returned as is. A false
            // flag means GlobalFunc.GetHouseFee combines that value with s.
            if (cfgsForTmp.cfgHousesType[i])
            {
                fee = cfgsForTmp.cfgHouses[i];
            }
            else
            {
                fee = GlobalFunc.GetHouseFee(s, cfgsForTmp.cfgHouses[i]);
            }
            return fee;
        }

        /// <summary>
        /// The value is first rounded to two decimals. Mode 0 then rounds half away from zero, 1
        /// rounds up, 2 truncates, and any other mode acts like 0. For 12.5, modes 0 and 1 give 13
        /// and mode 2 gives 12. For -12.5, mode 0 gives -13 and modes 1 and 2 give -12.
        /// </summary>
        public static double GetNumRuleAcc(double v)
        {
            // first round for outside value
            v = System.Math.Round(v, 2, System.MidpointRounding.AwayFromZero);
            int point = cfgsForTmp.cfgDecimalPoint;

            double aft = 0;

            if (point == 0)
            {
                // A: round int for outside value
                aft = System.Math.Round(v, System.MidpointRounding.AwayFromZero);
            }
            else if (point == 1)
            {
                // A: ceiling for outside value
                aft = System.Math.Ceiling(v);
            }
            else if (point == 2)
            {
                // A: truncate for outside value
                aft = System.Math.Truncate(v);
            }
            else
            {
                // A: round int for outside value
                aft = System.Math.Round(v, System.MidpointRounding.AwayFromZero);
            }
            return aft;
        }

        public static int GetSeatFee(int t, int n)
        {
            int r = 0;
            // Only indices up to 4, the first five seat slots, are priced; larger t gives 0.
            // Example: t = 2, n = 3 and cfgSeats[2] = 100 give 300.
            if (t <= 4)
            {
                r = n * cfgsForTmp.cfgSeats[t];
            }
            return r;
        }

        public static int GetCfgSeatFee(int own, int ct)
        {
            // -1 remains the result when ct is outside 0 to 4.
            int r = -1;

            // own 0 maps ct to slots 0 to 4, and any other own maps it to slot ct + 5. For
            // example, own 1 and ct 2 read cfgSeats[7].
            if (own == 0)
            {
                switch (ct)
                {
                    case 0:
                        r = cfgsForTmp.cfgSeats[0];
                        break;
                    case 1:
                        r = cfgsForTmp.cfgSeats[1];
                        break;
                    case 2:
                        r = cfgsForTmp.cfgSeats[2];
                        break;
                    case 3:
                        r = cfgsForTmp.cfgSeats[3];
                        break;
                    case 4:
                        r = cfgsForTmp.cfgSeats[4];
                        break;
                }
            }
            else
            {
                switch (ct)
                {
                    case 0:
                        r = cfgsForTmp.cfgSeats[5];
                        break;
                    case 1:
                        r = cfgsForTmp.cfgSeats[6];
                        break;
                    case 2:
                        r = cfgsForTmp.cfgSeats[7];
                        break;
                    case 3:
                        r = cfgsForTmp.cfgSeats[8];
                        break;
                    case 4:
                        r = cfgsForTmp.cfgSeats[9];
                        break;
                }

            }
            return r;
        }

        public static double GetPublicSeatFee(int ct)
        {
            double r = 0;
            // Uses the same slots 5 to 9 as the non-zero own branch of GetCfgSeatFee, but an
            // unknown ct yields 0 instead of -1.
            switch (ct)
            {
                case 0:
                    r = cfgsForTmp.cfgSeats[5];
                    break;
                case 1:
                    r = cfgsForTmp.cfgSeats[6];
                    break;
                case 2:
                    r = cfgsForTmp.cfgSeats[7];
                    break;
                case 3:
                    r = cfgsForTmp.cfgSeats[8];
                    break;
                case 4:
                    r = cfgsForTmp.cfgSeats[9];
                    break;
            }
            return r;
        }

        public static bool GetPublicSeatFeeMonthSame(int ct, List<int> mbis)
        {
            return false;
        }

        public static string GetCfgHouseFee(string t)
        {
            string r = "";
            // Only "0" to "3" produce text; any other string gives "". Fixed types read 固定 (fixed)
            // and per-area types read 每坪 (per ping), so a per-area 30 becomes 每坪30元.
            switch (t)
            {
                case "0":
                    if (cfgsForTmp.cfgHousesType[0])
                    {
                        r = "固定" + cfgsForTmp.cfgHouses[0].ToString() + "元";
                    }
                    else
                    {
                        r = "每坪" + cfgsForTmp.cfgHouses[0].ToString() + "元";
                    }
                    break;
                case "1":
                    if (cfgsForTmp.cfgHousesType[1])
                    {
                        r = "固定" + cfgsForTmp.cfgHouses[1].ToString() + "元";
                    }
                    else
                    {
                        r = "每坪" + cfgsForTmp.cfgHouses[1].ToString() + "元";
                    }
                    break;
                case "2":
                    if (cfgsForTmp.cfgHousesType[2])
                    {
                        r = "固定" + cfgsForTmp.cfgHouses[2].ToString() + "元";
                    }
                    else
                    {
                        r = "每坪" + cfgsForTmp.cfgHouses[2].ToString() + "元";
                    }
                    break;
                case "3":
                    if (cfgsForTmp.cfgHousesType[3])
                    {
                        r = "固定" + cfgsForTmp.cfgHouses[3].ToString() + "元";
                    }
                    else
                    {
                        r = "每坪" + cfgsForTmp.cfgHouses[3].ToString() + "元";
                    }
                    break;
            }
            return r;
        }
    }

}
