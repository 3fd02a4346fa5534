/*
 * Kinds of value a table field holds: boolean, date/time, number or text.
 */
using System;

namespace SharpAccessory.Data.Tables
{
    public enum DataFieldType
    {
        Boolean,
        DateTime,
        Number,
        Text
    }
}
