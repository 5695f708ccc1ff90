using System;
using System.Windows.Forms;
using System.Runtime.InteropServices; //DLLImport

namespace GalveDex.Core
{
    /// <summary>
    /// MessageBoxEx class to allow for custom defined buttons.
    /// </summary>
    internal class MessageBoxEx 
    {
        #region Class Private Constant Variables
        private const long WH_CBT = 5;
        private const long HCBT_ACTIVATE = 5;
        private const int  ID_BUT_OK = 1;
        private const int  ID_BUT_CANCEL = 2;
        private const int  ID_BUT_ABORT = 3;
        private const int  ID_BUT_RETRY = 4;
        private const int  ID_BUT_IGNORE = 5;
        private const int  ID_BUT_YES = 6;
        private const int  ID_BUT_NO = 7;


        private const string BUT_OK     = "OK";
        private const string BUT_CANCEL = "Cancel";
        private const string BUT_ABORT  = "Abort";
        private const string BUT_RETRY  = "Retry";
        private const string BUT_IGNORE = "Ignore";
        private const string BUT_YES    = "Yes";
        private const string BUT_NO     = "No";
        #endregion


        #region Class Member Variables
        private delegate int HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Held in a static field so the delegate is not garbage-collected while the unmanaged hook
        /// still calls it.
        /// </summary>
        static private HookProc dlgHookProc; 

        /// <summary>
        /// Slot i holds the caption for button ID i + 1. Being static, it is shared by every call.
        /// </summary>
        static private string[] customBtns = new string[7];

        static private int _hook = 0;
        #endregion 


        #region Class Specific Dll Import Functions
        [DllImport("kernel32.dll")]
        static extern uint GetCurrentThreadId();

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int CallNextHookEx(int idHook, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)] 
        static extern bool UnhookWindowsHookEx(int idHook); 

        [DllImport("user32.dll", CharSet = CharSet.Auto)] 
        static extern int SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId); 


        [DllImport("user32.dll")]
        static extern bool SetDlgItemText(IntPtr hWnd, int nIDDlgItem, string lpString);
        #endregion


        #region DialogHookProc
        /// <summary>
        /// Specialized method to look for messages when this Windows Dialog Proc is allow to process the message.
        /// </summary>
        /// <param name="nCode">The hook code.</param>
        /// <param name="wParam">The WPARAM message passed to the dialog.</param>
        /// <param name="lParam">The LPARAM message passed to the dialog.</param>
        /// <returns></returns>
        static private int DialogHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            // Negative codes must be passed on untouched, as the hook contract requires.
            if (nCode < 0) 
            {
                return CallNextHookEx(_hook, nCode, wParam, lParam);
            }
            
            // On activation wParam is the dialog's window handle, so captions are set before the
            // box is seen. A null slot restores the stock English caption.
            if (nCode == HCBT_ACTIVATE) 
            {
                SetDlgItemText(wParam, ID_BUT_OK, (customBtns[0] != null) ? customBtns[0] : BUT_OK);
                SetDlgItemText(wParam, ID_BUT_CANCEL, (customBtns[1] != null) ? customBtns[1] : BUT_CANCEL);
                SetDlgItemText(wParam, ID_BUT_ABORT, (customBtns[2] != null) ? customBtns[2] : BUT_ABORT);
                SetDlgItemText(wParam, ID_BUT_RETRY, (customBtns[3] != null) ? customBtns[3] : BUT_RETRY);
                SetDlgItemText(wParam, ID_BUT_IGNORE, (customBtns[4] != null) ? customBtns[4] : BUT_IGNORE);
                SetDlgItemText(wParam, ID_BUT_YES, (customBtns[5] != null) ? customBtns[5] : BUT_YES);
                SetDlgItemText(wParam, ID_BUT_NO, (customBtns[6] != null) ? customBtns[6] : BUT_NO);                
            }

            // Every code is passed along so other hooks on this thread still run.
            return CallNextHookEx(_hook, nCode, wParam, lParam);
        }
        #endregion 


        #region ShowCore - Internal Show Dialog
        /// <summary>
        /// Setups the Windows hook.
        /// </summary>
        /// <param name="customButtons">The custom buttons.</param>
        /// <param name="text">The text.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="buttons">The buttons.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="defaultButton">The default button.</param>
        /// <param name="options">The options.</param>
        /// <returns>The result of displaying the dialog.</returns>
        static private DialogResult ShowCore(string[] customButtons, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options) 
        {
            // Captions must be in place before the hook is installed, because activation can fire
            // during MessageBox.Show.
            SetButtons(buttons, customButtons);
            dlgHookProc = new HookProc(DialogHookProc);
            // The hook is limited to the current thread, so only dialogs shown from this thread
            // are affected.
            _hook = SetWindowsHookEx((int) WH_CBT, dlgHookProc, IntPtr.Zero, (int) GetCurrentThreadId());
            DialogResult dr = MessageBox.Show(text, caption, buttons, icon, defaultButton, options);
            // The hook is removed once the box closes, so later windows keep their own captions.
            UnhookWindowsHookEx(_hook);
            return dr;
        }
        #endregion 


        /// <summary>
        /// customButtons follows on-screen order and is mapped to button IDs. For example, with
        /// YesNoCancel [0] maps to Yes, [1] to No and [2] to Cancel. The array needs at least as
        /// many entries as the box has buttons, and a null entry keeps the default caption.
        /// </summary>
        static private void SetButtons(MessageBoxButtons buttons, string[] customButtons) 
        {
            // Clears captions left over from the previous call.
            for (int i=0; i<customBtns.Length; i++)
                customBtns[i] = null;

            switch (buttons) 
            {
            case MessageBoxButtons.OK:
                customBtns[0] = customButtons[0];
				break;

            case MessageBoxButtons.OKCancel:
                customBtns[0] = customButtons[0];
                customBtns[1] = customButtons[1];
				break;

            case MessageBoxButtons.AbortRetryIgnore:
                customBtns[2] = customButtons[0];
                customBtns[3] = customButtons[1];
                customBtns[4] = customButtons[2];
                break;

            case MessageBoxButtons.YesNoCancel:
                customBtns[5] = customButtons[0];
                customBtns[6] = customButtons[1];
                customBtns[1] = customButtons[2];
                break;

            case MessageBoxButtons.YesNo:
                customBtns[5] = customButtons[0];
                customBtns[6] = customButtons[1];
                break;

            case MessageBoxButtons.RetryCancel:
                customBtns[3] = customButtons[0];
                customBtns[1] = customButtons[1];
                break;
            }
        }

     
        #region Show Method
        /// <summary>
        /// Displays a Meessage Box with custom defined buttons.
        /// </summary>
        /// <param name="text">The text within the message box.</param>
        /// <param name="caption">The caption of the message box.</param>
        /// <param name="buttons">Button enumeration of standard buttons.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="customButtons">
        /// An array of strings to replace the 'usual' buttons with custom defined buttons.
        /// </param>
        /// <returns></returns>
        static public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, string[] customButtons) 
        {
            // Always uses the first button as default and passes no options.
            return ShowCore(customButtons ,text, caption, buttons, icon, MessageBoxDefaultButton.Button1, 0);
        }
        #endregion 
    }
}
