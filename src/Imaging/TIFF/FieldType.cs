/*
 * TIFF field data types, from the basic byte and string types up to the BigTIFF Long8, SLong8 and
 * Ifd8.
 */
using System;

namespace SharpAccessory.Imaging.TIFF
{
    public enum FieldType
    {
        Byte,
        String,
        Short,
        Long,
        Rational,
        SByte,
        Undefined,
        SShort,
        SLong,
        SRational,
        Float,
        Double,
        Ifd,
        Long8,
        SLong8,
        Ifd8
    }
}
