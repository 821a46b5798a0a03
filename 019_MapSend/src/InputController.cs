using System;

namespace MapSend
{    
    /// <summary>
    /// Input Listener Changed event handler.
    /// </summary>
    public delegate void InputListenerChanged(object sender, EventArgs e);
}
