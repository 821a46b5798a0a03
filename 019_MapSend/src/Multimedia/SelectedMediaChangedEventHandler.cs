/*
 * Handler signature for a change in media selection, with its details in MediaListEventArgs.
 */
namespace MapSend.Multimedia
{
    using System.Runtime.CompilerServices;

    public delegate void SelectedMediaChangedEventHandler(object sender, MediaListEventArgs args);
}
