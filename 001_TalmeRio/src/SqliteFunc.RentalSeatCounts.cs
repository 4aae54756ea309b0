using System;
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

namespace TalmeRio
{
    // SqliteFunc members for code that nothing in the program starts: 無人呼叫的程式.
    // The signatures follow the callers named above each member.
    internal static partial class SqliteFunc
    {
        // FormRent.cs
        /// <summary>
        /// The counts on FormRent's left panel: [0] every rental seat (出租位, the own=2 seats that
        /// FormSeat saves and GetListSeat lists as type 18), [1] those rented to no household
        /// (type 19).
        /// </summary>
        public static int[] GetLeftSeatNumsOther()
        {
            int[] re = new int[2];
            SqliteCommand cmd = new SqliteCommand("select count(*),coalesce(sum(case when hhn<0 then 1 else 0 end),0) from cfgseat where own=2", conn);
            SqliteDataReader reader = cmd.ExecuteReader();
            if (reader.Read())
            {
                re[0] = reader.GetInt32(0);
                re[1] = reader.GetInt32(1);
            }
            reader.Close();
            cmd.Dispose();
            return re;
        }
    }
}
