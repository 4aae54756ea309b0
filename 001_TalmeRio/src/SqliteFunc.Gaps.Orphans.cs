using System;
using System.Collections.Generic;

namespace TalmeRio
{
    // SqliteFunc members that the [orphans] issue writes: 無人呼叫的程式 (jobs 138-144).
    // Declared now so every file compiles; each body throws until that issue fills it in.
    // The signatures follow the callers named above each member.
    internal static partial class SqliteFunc
    {
        // FormRent.cs
        public static int[] GetLeftSeatNumsOther()
        {
            throw new NotImplementedException("[orphans]");
        }
    }
}
