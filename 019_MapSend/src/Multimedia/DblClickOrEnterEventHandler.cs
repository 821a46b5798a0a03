/*
 * Event signature that passes the sender and the selected media as a list of strings.
 */
namespace MapSend.Multimedia
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public delegate void DblClickOrEnterEventHandler(object sender, List<string> selectedMedia);
}
