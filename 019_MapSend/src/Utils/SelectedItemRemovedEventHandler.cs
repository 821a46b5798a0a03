/*
 * Handler signature with plain EventArgs, so it does not identify the removed item.
 */
namespace MapSend.Utils
{
    using System;

    public delegate void SelectedItemRemovedEventHandler(object sender, EventArgs e);
}
