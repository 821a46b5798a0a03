/*
 * Handler signature with plain EventArgs, so no detail about the change is passed.
 */
namespace MapSend.Planner
{
    using System;
    using System.Runtime.CompilerServices;

    public delegate void RouteViaPointsModified(object sender, EventArgs e);
}
