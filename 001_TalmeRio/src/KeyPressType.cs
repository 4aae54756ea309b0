/*
 * Enumerates key-press kinds as int values with gaps, grouped in ranges (0, 10–12, 100–152,
 * 200–201, 300–301, 400), so a number cast to this type matches a member only if it equals one of
 * these values exactly.
 */
namespace TalmeRio {

    public enum KeyPressType : int {
        All = 0,
        EngNumFlagKeyPress = 10,
        EngNumMinusKeyPress = 11,
        EngNumMinusSlashKeyPress = 12,
        NumMinusDotKeyPress = 100,
        NumMinusKeyPress = 101,
        NumDotKeyPress = 102,
        NumKeyPress = 103,
        NumDotF2KeyPress = 152,
        YearMonthMinusKeyPress = 200,
        YearMonthKeyPress = 201,
        EngMinusKeyPress = 300,
        EngKeyPress = 301,
        EMailKeyPress = 400,
    }
}
