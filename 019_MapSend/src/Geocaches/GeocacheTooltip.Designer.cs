using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace MapSend.Geocaches
{
}
