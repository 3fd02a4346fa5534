/*
 * Signature for link event handlers, taking the sender and a LinkEventArgs.
 */
namespace SharpAccessory.Documents
{
    public delegate void LinkEventHandler(object sender, LinkEventArgs e);
}
