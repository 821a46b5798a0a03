/*
 * Handler signature with plain EventArgs, so it does not say which items were removed.
 */
namespace MapSend.Utils
{
    using System;
    using System.Runtime.CompilerServices;

    public delegate void ItemsRemovedEventHandler(object sender, EventArgs e);
}
