/*
 * Declares an internal event handler delegate taking a sender and EventArgs.
 */
using System;
using System.Security.Cryptography;


namespace MapSend.Communication
{
    internal delegate void BeforeConnectionClosedDelegate(object sender, EventArgs e);
}
