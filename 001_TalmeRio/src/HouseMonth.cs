/*
 * Tracks, for one house, which months are locked, paid or selected for payment, keyed by ROC year
 * (Gregorian year minus 1911) with a twelve-slot array per year. SetDat seeds two parallel
 * dictionaries from the paid-to date: payed holds each month's fixed status and pays holds the
 * current selection. NextYear and LastYear move yearNow, and GetMonthState and the OptMonth calls
 * act on that year, creating its arrays the first time it is viewed. OptMonths, GetBiArrears and
 * GetMonthFee work on bi month codes through SqlFunc instead, turning the selection plus the
 * unpaid gaps before its last month into MonthFee entries. Init, if used, must run before SetDat,
 * since SetDat overwrites the lower year limit.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;


namespace TalmeRio
{
    public class HouseMonth
    {
        /// <summary>
        /// The ROC year shown by the month view. GetMonthState, OptMonth and OptNotMonth all index
        /// pays with it, so that year's arrays must exist before the OptMonth calls, and
        /// GetMonthState creates them.
        /// </summary>
        private int yearNow;
        /// <summary>
        /// Lowest year LastYear can reach. SetDat replaces Init's value with the year before payTo.
        /// </summary>
        private int limitOldYear;
        /// <summary>
        /// Highest year NextYear can reach; only Init sets it, with a default of 150.
        /// </summary>
        private int limitNewYear;
        /// <summary>
        /// Last settled month. Every month up to and including it is treated as locked.
        /// </summary>
        private DateTime payTo;

        /// <summary>
        /// Sets the starting year and the navigation limits. Call it before SetDat, because SetDat
        /// replaces limitOldYear.
        /// </summary>
        public void Init(int yn, int oldYearT = 100, int newYearT = 150)
        {
            this.yearNow = yn;
            this.limitOldYear = oldYearT;
            this.limitNewYear = newYearT;
        }

        public void SetDat(DateTime paytoTmp)
        {
            // The lower limit is one year before payTo. For example, payTo in 2023 is ROC 112, so
            // the limit is 111 and LastYear can show one fully locked year.
            limitOldYear= paytoTmp.Year - 1911 - 1;
            payTo = paytoTmp;
            
            // Rebuilding wipes all earlier selections and statuses for every year.
            pays.Clear();
            payed.Clear();

            int yMax = paytoTmp.Year - 1911;
            int yNowTmp = DateTime.Now.Year - 1911;
            // Years run from payTo's year up to the current year. If payTo lies in the future,
            // only its own year is built.
            if (yNowTmp < yMax) yNowTmp = yMax;

            for (int i = yMax; i <= yNowTmp; i++)
            {
                bool[] b = new bool[12];
                for (int j = 0; j < 12; j++)
                    b[j] = false;
                pays.Add(i, b);
                int[] b2 = new int[12];
                for (int j = 0; j < 12; j++)
                {
                    b2[j]= 0;
                    if (i < yMax) b2[j] = 1;
                    if (i == yMax)
                    {
                        // In payTo's year, month indexes 0 through payTo.Month-1 are locked with
                        // 1. For example, payTo in June marks indexes 0-5 and leaves July to
                        // December at 0.
                        if (j <= paytoTmp.Month-1)
                        {
                            b2[j] = 1;
                        }
                    }
                }
                payed.Add(i, b2);
            }

        }



        /// <summary>
        /// Advances yearNow, clamping at limitNewYear so the view never goes past it.
        /// </summary>
        public int NextYear()
        {
            yearNow++;
            if (yearNow >= limitNewYear) yearNow = limitNewYear;
            return yearNow;
        }

        /// <summary>
        /// Steps back, clamping at limitOldYear; repeated calls stay on that year.
        /// </summary>
        public int LastYear()
        {
            yearNow--;
            if (yearNow <= limitOldYear) yearNow = limitOldYear;
            return yearNow;
        }

        //-1 灰色不能選按鈕按鈕 0灰色可選 1欠款可選 2已繳
        public int[] GetMonthState()
        {            
            // Builds the per-month button state for yearNow from payed, pays and payTo.
            int[] rtn = new int[12];
            int yMax = payTo.Year - 1911;
            // A year seen for the first time gets its arrays here, so later OptMonth calls on it
            // succeed. Its states come only from its position relative to payTo, since nothing can
            // be selected in it yet.
            if (!pays.ContainsKey(yearNow))
            {
                //雖然這年度或月份沒有在payTo後，但值為false允許設定為1搶先收款。與建置物件時.SetDat()有雷同
                bool[] b = new bool[12];
                int[] b2 = new int[12];
                for (int j=0;j<12;j++)
                {
                    b[j] = false;
                    b2[j] = 0;
                    rtn[j] = 0;

                    // Years before payTo's year are fully locked (payed 1, state -1). Years after
                    // it keep every month open (0).
                    if (yearNow < yMax)
                    {
                        b[j] = false;
                        b2[j] = 1;
                        rtn[j] = -1;
                    }
                    else if (yearNow == yMax)
                    {
                        // Example: payTo in June of yMax gives -1 for indexes 0-5 and 0 for
                        // indexes 6-11.
                        if (j <= payTo.Month-1)
                        {
                            b[j] = false;
                            b2[j] = 1;
                            rtn[j] = -1;
                        }
                        else
                        {
                            b2[j] = 0;
                            rtn[j] = 0;
                        }
                    }
                }
                pays.Add(yearNow, b);
                payed.Add(yearNow, b2);
                return rtn;
            }

            // For an existing year, payed status takes priority over selection, so a month with
            // status 2 or 1 ignores pays.
            int[] payedTmp = payed[yearNow];
            bool[] paysTmp = pays[yearNow];

            for (int i = 0; i < 12; i++)
            {                
                if (payedTmp[i]  == 2)
                {
                    rtn[i] = 2;//已繳
                }
                else if (payedTmp[i] == 1)
                {
                    rtn[i] = -1;//已開始後已退租 灰色  
                }
                else
                {
                    // Even with payed 0, a month on or before payTo is greyed by its date alone.
                    if (yearNow<yMax)
                    {
                        rtn[i] = -1;//已開始前已退租 灰色 
                    }
                    else
                    {
                        if (yearNow == yMax && i <= payTo.Month - 1)
                        {
                            rtn[i] = -1;//已開始前已退租 灰色 
                        }
                        else
                        {
                            if (paysTmp[i])//true開放端使用者使用 false不開放 -1
                            {
                                rtn[i] = 1;//欠款中        
                            }
                            else
                            {
                                rtn[i] = 0;
                            }
                        }
                    }                           
                }
                
            }

            return rtn;
        }

        /// <summary>
        /// Selects month index m (0-11) of yearNow; the lookup throws if that year has no arrays. A
        /// one-argument call binds to this overload rather than the next one, because C# prefers
        /// the candidate that needs no default argument.
        /// </summary>
        public void OptMonth(int m)
        {
            pays[yearNow][m]=true; 
        }

        /// <summary>
        /// Sets the selection from stateT: 0 clears it and any other value sets it. This overload
        /// is reached only with two arguments.
        /// </summary>
        public void OptMonth(int m,int stateT=0)
        {
            if (stateT==0)
            {
                pays[yearNow][m] = false;
            }
            else
            {
                pays[yearNow][m] = true;
            }
            
        }

        /// <summary>
        /// Clears the selection of month index m in yearNow; it has the same existence rule as
        /// OptMonth.
        /// </summary>
        public void OptNotMonth(int m)
        {
            pays[yearNow][m] = false;
            
        }

        /// <summary>
        /// Tries to select each bi month and returns the ones it refuses, which are months on or
        /// before payTo and months whose payed status is 1 or 2. A null list gives an empty result.
        /// </summary>
        public List<int> OptMonths(List<int> bis)
        {
            List<int> rtnBis = new List<int>();
            if (bis == null) return rtnBis;

            foreach (int bi in bis)
            {
                // iroc[0] is the ROC year and iroc[1] the 1-based month, as the index iroc[1]-1
                // below shows.
                int[] iroc= SqlFunc.MBiToRocYMInt(bi);  
                // The comparison is in Gregorian terms. For example, with payTo in June 2023, ROC
                // 112/6 and everything earlier are refused.
                if ((1911+iroc[0])< payTo.Year || ((1911 + iroc[0]) == payTo.Year && iroc[1] <= payTo.Month))
                {
                    rtnBis.Add(bi);
                    continue;
                }

                try
                {
                    // A year outside the range SetDat built gets zeroed arrays, so the month can
                    // still be selected.
                    if (!payed.ContainsKey(iroc[0]))
                    {
                        int[] payedB = new int[12];
                        bool[] paysB = new bool[12];
                        for (int i = 0; i < 12; i++)
                        {
                            payedB[i] = 0;
                            paysB[i] = false;
                        }
                        payed.Add(iroc[0], payedB);//因房屋巡覽線上編修可能端繳納年度起訖日 而導致未初始化
                        pays.Add(iroc[0], paysB);
                    }


                    if (payed[iroc[0]][iroc[1] - 1] == 1 || payed[iroc[0]][iroc[1] - 1] == 2) //已退租 -1 或 已領繳 2
                    {
                        rtnBis.Add(bi);
                    }
                    else
                    {
                        pays[iroc[0]][iroc[1] - 1] = true;
                    }


                }
                catch (Exception ex)
                {
                    // A failure, such as a month outside 1-12, is logged. That bi is then neither
                    // selected nor returned as refused.
                    ErrorFunc.LogError("OptMonths:"+ex.Message,11);
                }


               
            }

            return rtnBis;

        }

        

        /// <summary>
        /// Empties both dictionaries. Years come back only when GetMonthState or OptMonths recreate
        /// them.
        /// </summary>
        public void Clear()
        {
            payed.Clear();
            pays.Clear();
        }

        /// <summary>
        /// Clears every selection but keeps payed, so locked and paid months stay as they are.
        /// </summary>
        public void OptReset()
        {
            foreach (var kv in pays)
            {
                for (int i = 0; i < 12; i++)
                {
                    kv.Value[i] = false;
                }

            }
        }

        public int GetYearNow()
        {
            return yearNow;
        }

        //用pays判斷月數
        public int GetMonthCount()
        {
            // Counts selected months across all years. For example, three in one year and two in
            // another give 5.
            int rtn = 0;
            foreach (var kv in pays)
            {
                bool[] ctmp=kv.Value;

                for (int i=0;i<12;i++)
                {
                    if (ctmp[i])rtn ++;
                }

            }
            return rtn;
        }

        public string GetMonths()
        {
            // Joins selected months as year/month with commas, in the dictionary's enumeration
            // order, for example 112/7,112/8. It returns an empty string when nothing is selected.
            string rtn = "";
            foreach (var kv in pays)
            {
                bool[] ctmp = kv.Value;

                for (int i = 0; i < 12; i++)
                {
                    if (ctmp[i])
                    {
                        if (rtn=="")
                        {
                            rtn= kv.Key.ToString() + "/" + (i+1).ToString();
                        }
                        else
                        {
                            rtn= rtn+"," + kv.Key.ToString() + "/" + (i + 1).ToString();
                        }
                        
                    }
                }
            }
            return rtn;
        }

        public string GetMonthsBi()
        {
            // Same walk as GetMonths, but each month is turned into its bi code before joining.
            string rtn = "";
            foreach (var kv in pays)
            {
                bool[] ctmp = kv.Value;

                for (int i = 0; i < 12; i++)
                {
                    if (ctmp[i])
                    {
                        string yms = kv.Key.ToString() + "/" + (i + 1).ToString();
                        int bi=SqlFunc.RocYMToMBi(yms);
                        if (rtn == "")
                        {
                            rtn = bi.ToString();                            
                        }
                        else
                        {
                            rtn = rtn + "," + bi.ToString();
                        }

                    }
                }
            }
            return rtn;
        }


        //從pays開始最小的ym
        public string GetOptedStartRocYM()
        {
            string rtn = "";
            // yMin starts at the sentinel 1000 and moves only to an earlier year that has a
            // selection, taking that year's first selected month. The order in which years are
            // enumerated therefore does not matter.
            int yMin = 1000;
            int mMin = 11;
            foreach (var kv in pays)
            {
                if (kv.Key<yMin)
                {
                    for (int i = 0; i < 12; i++)
                    {
                        if (kv.Value[i])
                        {
                            mMin = i;
                            yMin = kv.Key;
                            break;
                        }
                    }
                }
                
            }

            // A value still at 1000 means no month is selected anywhere, so the result stays
            // empty.
            if (yMin < 1000)
            {
                rtn= yMin.ToString() + "/" + (mMin+1).ToString();
            }
            return rtn;
        }


        //從pays開始最大的ym
        public string GetOptedEndRocYM()
        {
            string rtn = "";
            // Mirror of the start search: yMax starts at 1, and the inner loop has no break, so
            // the last selected month of the latest selected year wins.
            int yMax = 1;
            int mMax = 11;
            foreach (var kv in pays)
            {
                if (kv.Key > yMax)
                {
                    for (int i = 0; i < 12; i++)
                    {
                        if (kv.Value[i])
                        {
                            mMax = i;
                            yMax = kv.Key;
                        }
                    }
                }

            }

            if (yMax > 1)
            {
                rtn = yMax.ToString() + "/" + (mMax+1).ToString();
            }
            return rtn;
        }


        //給控制項 "X月~X月"
        public string GetOptedRocM()
        {
            // Returns only month numbers for display: 7-9 for 112/7 to 112/9, and 7 when start and
            // end match. Years are dropped, so 112/11 to 113/2 reads 11-2.
            string rtn = "";


            string yms1 = GetOptedStartRocYM();
            string yms2 = GetOptedEndRocYM();

            if (yms1 == "" && yms2 == "")
            {
                return rtn;
            }                     
            if (yms1 == "")
            {
                string[] tmpsy2 = yms2.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                return tmpsy2[1];
            }           
            if (yms2 =="")
            {
                string[] tmpsy1 = yms1.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                return tmpsy1[1];
            }
            if (yms1 == yms2)
            {
                string[] tmpsy1 = yms1.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                return tmpsy1[1];
            }

            string[] tmp1= yms1.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            string[] tmp2 = yms2.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);

            return tmp1[1] + "-" + tmp2[1];
        }

        public bool IsSerialMonth()
        {
            // Checks that the selection runs without a gap from the month after payTo up to the
            // last selected month. yms is built from payTo and is never empty; only an empty
            // selection makes yme empty.
            string yms = (payTo.Year - 1911).ToString() + "/" + payTo.Month.ToString();
            string yme = GetOptedEndRocYM();
            if (yms == "" || yme=="") return false;

            string[] tmpy1 = yms.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            string[] tmpye= yme.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            int y1 = Convert.ToInt32(tmpy1[0]);
            int m1 = Convert.ToInt32(tmpy1[1]);
            int ye = Convert.ToInt32(tmpye[0]);
            int me = Convert.ToInt32(tmpye[1]);

            bool cease = false;
            // The walk starts one month after payTo, rolling December over into January of the
            // next year.
            m1++;
            if (m1 == 13)
            {
                y1++;
                m1 = 1;
            }

            while (!cease)
            {
                // Reaching the end month means every month passed on the way was selected.
                // Example: with payTo 112/6, selecting 112/7 and 112/8 returns true, while
                // selecting only 112/8 fails at 112/7.
                if (y1 == ye && m1 == me) return true;

                // A year in the range with no arrays has no selected months, so the run is broken.
                if (!pays.ContainsKey(y1) || !pays[y1][m1 - 1]) return false;

                // The loop always ends, because the walk eventually meets an unselected month or a
                // year with no arrays.
                m1++;
                if (m1 == 13)
                {
                    y1++;
                    m1 = 1;
                }
                
            }


            return false;
        }


        public List<int> GetBiMonths()
        {
            // Lists the bi code of every selected month, in dictionary enumeration order.
            List<int> bis = new List<int>();
            
            foreach (var kv in pays)
            {
                bool[] ctmp = kv.Value;
                for (int i = 0; i < 12; i++)
                {
                    if (ctmp[i])
                    {
                        int bi=SqlFunc.RocYMToMBi(kv.Key, i + 1);
                        bis.Add(bi);
                    }
                }
            }

            return bis;
        }

        public List<int> GetBiArrears()
        {
            List<int> bis = new List<int>();

            // Treats the largest bi among the selected months as the end of the payment range.
            int maxMbi = 0;//找繳款到哪一月
            foreach (var kv in pays)
            {
                bool[] ctmp = kv.Value;
                for (int i = 0; i < 12; i++)
                {
                    if (ctmp[i])
                    {

                        int mbi=SqlFunc.RocYMToMBi(kv.Key, i + 1);
                        if (mbi > maxMbi) maxMbi = mbi;

                    }
                }
            }
                
            // With no selection, no gaps are reported.
            if (maxMbi == 0) return bis;//無繳款

            //再從所有年月與 payTo比較回報有缺的月份, 但不包含被繳費的
            foreach (var kv in pays)
            {
                bool[] ctmp = kv.Value;
                for (int i = 0; i < 12; i++)
                {
                    // Months of payTo's own year up to payTo are skipped one at a time, while a
                    // year before payTo is dropped whole by the break.
                    if ((1911 + kv.Key) == payTo.Year && (i + 1) <= payTo.Month) continue;

                    if ((1911 + kv.Key) < payTo.Year) break ;

                    if (!ctmp[i])
                    {
                        int mbi = SqlFunc.RocYMToMBi(kv.Key, i + 1);
                        // A gap must be unselected, below the largest selected bi, and still at
                        // payed 0. Example: payTo 112/6 with only 112/9 selected gives arrears
                        // 112/7 and 112/8.
                        if (mbi<maxMbi && payed[kv.Key][i]==0) bis.Add(mbi);
                    }
                    
                }
            }
            return bis;

        }


        public static int FuncGetContainsMbiMonthNum(Dictionary<int, MonthFee> mfs, int mbi)
        {
            // Counts entries whose key is at or after mbi; the keys are the bi codes GetMonthFee
            // uses.
            int rtn = 0;
            foreach (var kv in mfs)
            {
                if (kv.Key >= mbi)
                {
                    rtn++;
                }
            }

            return rtn;
        }

        public static List<int> FuncGetContainsMbis(Dictionary<int, MonthFee> mfs, int mbi)
        {
            // Same test as the count above, but returns the bi values.
            List<int> rtn = new List<int>();
            foreach (var kv in mfs)
            {
                if (kv.Key >= mbi)
                {
                    rtn.Add(kv.Value.mbi);
                }
            }

            return rtn;
        }

        public static List<int> FuncGetLessMbis(Dictionary<int, MonthFee> mfs, int mbi)
        {
            // Returns entries strictly before mbi.
            List<int> rtn = new List<int>();
            foreach (var kv in mfs)
            {
                if (kv.Key < mbi)
                {
                    rtn.Add(kv.Value.mbi);
                }
            }

            return rtn;
        }


        public static List<int> FuncGetMbisOpted(Dictionary<int, MonthFee> mfs)
        {
            // Returns the bi values of selected entries, whether old or new.
            List<int> rtn = new List<int>();
            foreach (var kv in mfs)
            {
                if (kv.Value.isOpted)
                {
                    rtn.Add(kv.Value.mbi);
                }
            }
            return rtn;
        }

        public static List<int> FuncGetMbisTicket(Dictionary<int, MonthFee> mfs)
        {
            // Returns selected entries that are not flagged isLast, meaning they fall on or after
            // the split month.
            List<int> rtn = new List<int>();
            foreach (var kv in mfs)
            {
                if (!kv.Value.isLast && kv.Value.isOpted)
                {
                    rtn.Add(kv.Value.mbi);
                }
            }
            return rtn;
        }

        public static List<int> FuncGetMbisLast(Dictionary<int, MonthFee> mfs)
        {
            // Returns every isLast entry, selected or arrears.
            List<int> rtn = new List<int>();
            foreach (var kv in mfs)
            {
                if (kv.Value.isLast)
                {
                    rtn.Add(kv.Value.mbi);
                }
            }
            return rtn;
        }

        public static List<int> FuncGetMbisOptNot(Dictionary<int, MonthFee> mfs)
        {
            // Returns the entries that come only from arrears.
            List<int> rtn = new List<int>();
            foreach (var kv in mfs)
            {
                if (!kv.Value.isOpted)
                {
                    rtn.Add(kv.Value.mbi);
                }
            }
            return rtn;
        }

        public static List<int> FuncGetMbisLastOfOpted(Dictionary<int, MonthFee> mfs)
        {
            // Returns selected entries that fall before the split month.
            List<int> rtn = new List<int>();
            foreach (var kv in mfs)
            {
                if (kv.Value.isOpted && kv.Value.isLast)
                {
                    rtn.Add(kv.Value.mbi);
                }
            }
            return rtn;
        }
      

        //更需目前系統要能區分舊再計算狀況
        public List<int> GetMbisJustLast(int mbiNow)
        {
            // Rebuilds the MonthFee map with mbiNow as the split point and keeps only the entries
            // before it.
            Dictionary<int, MonthFee> mfs =GetMonthFee(mbiNow);
            List<int> rtn = new List<int>();
            foreach (var kv in mfs)
            {
                if (kv.Value.isLast)
                {                    
                    rtn.Add(kv.Value.mbi);
                }
            }
            return rtn;
        }

        public Dictionary<int, MonthFee> GetMonthFee()
        {
            // Uses the current month's bi from SqlFunc.MBiNow as the split point.
            return GetMonthFee(SqlFunc.MBiNow());
        }

        //mbiNow有可能是mbiShow
        public Dictionary<int, MonthFee> GetMonthFee (int mbiNow, int forcePlus = 0)
        {
            Dictionary<int, MonthFee> rtn = new Dictionary<int, MonthFee>();

            // Merges arrears and selected months into one sorted list. The two sets cannot
            // overlap, because arrears holds only unselected months, so each bi is added once.
            List<int> arrears = GetBiArrears();//欠繳
            List<int> mos = GetBiMonths(); //已選

            List<int> allm = new List<int>();
            foreach (int m in arrears) allm.Add(m);
            foreach (int m in mos) allm.Add(m);            
            allm.Sort();

            foreach (int m in allm)
            {
                MonthFee mf= new MonthFee();
                // Fees start at zero, with five zero-filled seat amounts.
                mf.fee =0 ; mf.feeSeats= new double[5] ;
                mf.mbi = m;
                // forcePlus shifts the split point. With forcePlus 1, the month equal to mbiNow
                // also counts as isLast.
                if (m<mbiNow+forcePlus)
                {
                    mf.isLast = true; //屬舊欠款
                }
                else
                {
                    mf.isLast = false; //新開始的
                }

                if (mos.Contains(m))
                {
                    mf.isOpted = true;
                }
                else
                {
                    mf.isOpted = false;
                }
                rtn.Add(m, mf);
            }

            return rtn;
        }

       

        //payed可能時間是未來的
        //-1灰色不可選時間小於payTo時間是過去的 1文字選好 0文字空白
        //允許選已過的年月, 因為線上可設定繳款起始年月
        private Dictionary<int, int[]> payed = new Dictionary<int, int[]>();        
        /// <summary>
        /// pays holds the selection per ROC year, one flag per month. A year with no arrays reads
        /// as having nothing selected. payed uses the same keys, and both gain years together.
        /// </summary>
        private Dictionary<int, bool[]> pays = new Dictionary<int, bool[]>();
        


    }


}
