/*
 * Two choices for where a result is output: a tooltip or a control.
 */
namespace MapSend.MeasureDist
{
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    internal enum EResultOutput
    {
        ERO_TOOLTIP,
        ERO_CONTROL
    }
}
