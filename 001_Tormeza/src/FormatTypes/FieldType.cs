/*
 * Lists the field kinds that choose how a FormatField is sized and formatted.
 */
using System;

namespace FormatTypes
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal enum FieldType
    {
        None,

        Fixed,

        Date,

        Padded,

        Binary,

        Time,

        Alpha,

        Amount,

        Decimal,

        MonthDay,

        YearMonth
    }
}
