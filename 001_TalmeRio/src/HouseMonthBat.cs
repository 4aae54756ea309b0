/*
 * Keeps one HouseMonth per integer index and forwards calls to them, either for one index or
 * across all of them. SetDat replaces any earlier object for the index, and most per-index getters
 * return an empty result or 0 for an unknown index. The objects never receive Init, and only
 * members that do not depend on yearNow are called here.
 */
using System;
using System.Collections.Generic;

namespace TalmeRio
{
    public class HouseMonthBat
    {

        public void SetDat(int idx,DateTime payTo)
        {
            HouseMonth hm = new HouseMonth();  
            hm.SetDat(payTo);
            // Removing first lets SetDat run again for the same index without a duplicate-key
            // error.
            if (hms.ContainsKey(idx)) hms.Remove(idx);   
            hms.Add(idx, hm);
        }

        public Dictionary<int,MonthFee> GetMonthFee(int mbiNow,int carIdx)
        {
            Dictionary<int, MonthFee> rtn = new Dictionary<int, MonthFee>();
            if (!hms.ContainsKey(carIdx)) return rtn;
            
            // Passing carIdx selects the house. The result has the same split between old and new
            // months as HouseMonth.GetMonthFee.
            rtn =hms[carIdx].GetMonthFee(mbiNow);
            return rtn;
        }

        public Dictionary<int, List<int>> OptMonths(List<int> bis)
        {
            // Offers the same bi list to every house. The result maps each index to the months
            // that house refused and leaves out houses that accepted them all.
            Dictionary<int, List<int>> rtn = new Dictionary<int, List<int>>();

            foreach (var kv in hms)
            {
                List<int> t = kv.Value.OptMonths(bis);
                if (t.Count > 0) rtn.Add(kv.Key, t);
            }

            return rtn;
        }

        //單月送營業午報表用
        public List<int> OptMonths(int idx,List<int> bis)
        {            
            // Unlike the other per-index members, an unknown idx throws here instead of returning
            // empty.
            List<int> t = hms[idx].OptMonths(bis);            
            return t;
        }

        public Dictionary<int,List<int>> GetBiArrears()
        {
            // Only houses with at least one gap appear in the result.
            Dictionary<int, List<int>> rtn = new Dictionary<int, List<int>>();
            foreach (var kv in hms)
            {
                List<int> t= kv.Value.GetBiArrears();
                if (t.Count > 0) rtn.Add(kv.Key, t);
            }

            return rtn;
        }

        public List<int> GetBiArrears(int idx)
        {
            if (!hms.ContainsKey(idx)) return new List<int>();

            return hms[idx].GetBiArrears();
        }

        public void Clear()
        {
            // Empties each house's months but keeps the entries, so the indexes remain until
            // SetDat replaces them.
            foreach (var kv in hms)
            {
                kv.Value.Clear();
            }
        }

        public void OptReset()
        {
            foreach (var kv in hms)
            {
                kv.Value.OptReset();

            }
        }

        public List<int> GetBiMonths(int idx)
        {
            if (!hms.ContainsKey(idx)) return new List<int>();

            return hms[idx].GetBiMonths();
        }

        public int GetMonthCount(int idx)
        {
            if (!hms.ContainsKey(idx)) return 0;

            return hms[idx].GetMonthCount();
        }


        private Dictionary<int, HouseMonth> hms= new Dictionary<int, HouseMonth>();
    }
}
