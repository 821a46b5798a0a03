/*
 * Lists four display states, from prompting account creation to showing maps.
 */
using System.Windows.Forms;
using System.Security.Cryptography;

namespace MapSend.Discover
{
    public enum MyValnotixControlMode
    {
        GoToCreateAcc,
        GoToLogin,
        Logged,
        ShowMaps
    }
}
