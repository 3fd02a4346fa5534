/*
 * The two ways an import can be done: Copy or Link.
 */
namespace SharpAccessory.Data.Tables
{
    public enum ImportOperation
    {
        Copy,
        Link
    }
}
