/// <summary>
/// Declares enumerations for date formatting, interval arithmetic and week numbering; TriState uses
/// False = 0, True = -1 and a separate UseDefault = -2.
/// </summary>
internal enum TriState
{
    False = 0,

    True = -1,

    UseDefault = -2
}

internal enum DateFormatStyle
{
    GeneralDate,

    LongDate,

    ShortDate,

    LongTime,

    ShortTime
}

internal enum DateInterval
{
    Year,

    Quarter,

    Month,

    DayOfYear,

    Day,

    WeekOfYear,

    Weekday,

    Hour,

    Minute,

    Second
}

internal enum CalendarWeekRule
{
    System,

    Jan1,

    FirstFourDays,

    FirstFullWeek
}

internal enum WeekDay
{
    System,

    Sunday,

    Monday,

    Tuesday,

    Wednesday,

    Thursday,

    Friday,

    Saturday
}
