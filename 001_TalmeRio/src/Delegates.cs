/*
 * Declares three delegate signatures that take one or two strings and return nothing.
 */
namespace TalmeRio {

    public delegate void String2Delegate(string t, string v);

    public delegate void StringDelegate(string c);

    public delegate void TwoStringDelegate(string obj, string arp);
}
