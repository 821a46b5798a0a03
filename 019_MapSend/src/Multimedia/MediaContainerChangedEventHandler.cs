/*
 * Handler signature for a media container change, with its details in MediaContainerEventArgs.
 */
namespace MapSend.Multimedia
{
    using System.Runtime.CompilerServices;

    public delegate void MediaContainerChangedEventHandler(object sender, MediaContainerEventArgs e);
}
