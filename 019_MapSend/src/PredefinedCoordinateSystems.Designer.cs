using System.Windows.Forms;

using MapEngine;

namespace MapSend
{
    public partial class PredefinedCoordinateSystems
    {
    }
}
