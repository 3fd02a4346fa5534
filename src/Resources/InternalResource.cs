/*
 * Internal resources, each tied by an attribute to the embedded file that holds it.
 */
namespace SharpAccessory.Resources
{
    internal enum InternalResource
    {
        [EmbeddedResource("English.txt")]
        English,
        [EmbeddedResource("German.txt")]
        German,
        [EmbeddedResource("wheel_surface.png")]
        Wheel_Surface
    }
}
