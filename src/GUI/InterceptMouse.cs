namespace GalveDex.GUI
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Raises MouseWheel for every wheel message of the application, with the pointer in screen
    /// coordinates, whichever control has the focus. Registered as a message filter at the start.
    /// </summary>
    public class InterceptMouse : IMessageFilter
    {
        const int WM_MOUSEWHEEL = 0x20A;

        public static event MouseEventHandler MouseWheel;

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == WM_MOUSEWHEEL && MouseWheel != null)
            {
                // wParam holds the wheel delta in its high word, lParam the screen position.
                int delta = (short)((m.WParam.ToInt64() >> 16) & 0xFFFF);
                int x = (short)(m.LParam.ToInt64() & 0xFFFF);
                int y = (short)((m.LParam.ToInt64() >> 16) & 0xFFFF);
                MouseWheel(null, new MouseEventArgs(MouseButtons.None, 0, x, y, delta));
            }
            return false;
        }
    }
}
