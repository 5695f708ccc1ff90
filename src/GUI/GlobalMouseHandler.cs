/*
 * Calls the MouseMoved handlers for each mouse-move message this filter sees. It never consumes
 * the message.
 */
using System;
using System.Windows.Forms;

namespace GalveDex.GUI {
    public class GlobalMouseHandler : IMessageFilter {
        const int WM_MOUSEMOVE = 0x200;
        MouseEventHandler dp;
        public event MouseEventHandler MouseMoved {
            // This is a lock-free subscribe. The new delegate list is published only if dp is
            // unchanged since it was read; otherwise the loop retries with the newer list.
            add { MouseEventHandler tmp = dp; MouseEventHandler tmp2;
                do { tmp2 = tmp; MouseEventHandler full = (MouseEventHandler)Delegate.Combine(tmp2, value);
                    tmp = System.Threading.Interlocked.CompareExchange(ref dp, full, tmp2); } while (tmp != tmp2);
            }
            remove { MouseEventHandler tmp = dp; MouseEventHandler tmp2;
                do { tmp2 = tmp; MouseEventHandler full = (MouseEventHandler)Delegate.Remove(tmp2, value);
                    tmp = System.Threading.Interlocked.CompareExchange(ref dp, full, tmp2);
                } while (tmp != tmp2);
            }
        }
        
        public bool PreFilterMessage(ref Message m) {
            switch (m.Msg) {
                case WM_MOUSEMOVE:
                    // Handlers get null for both sender and arguments, so they cannot read a
                    // position from them.
                    if (dp != null) dp(null, null); break;
            }
            return false;
        }
    }
}
