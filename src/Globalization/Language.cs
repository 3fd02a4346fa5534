/*
 * Language choices: Auto, then English and German as explicit options.
 */
namespace SharpAccessory.Globalization
{
    public enum Language
    {
        Auto,
        English,
        German
    }
}
