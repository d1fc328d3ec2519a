// Stand-in for the maker's Harveyosity.Util library: Win32 window message values.
using System.Windows.Forms;

namespace Harveyosity.Util.Forms.Interop
{
    public enum MessageId
    {
        SysCommand = 0x0112
    }

    public enum SysCommand
    {
        Maximize = 0xF030
    }

    public static class MessageExtensions
    {
        /// <summary>
        /// The command of a WM_SYSCOMMAND message; Windows uses the low four bits of WParam itself.
        /// </summary>
        public static SysCommand GetSysCommand(this Message message)
        {
            return (SysCommand)(message.WParam.ToInt64() & 0xFFF0);
        }
    }
}
