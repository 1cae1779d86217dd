/*
 * Registers a system-wide key combination through user32 and runs a stored callback when it fires.
 * No window handle is passed, so Windows posts WM_HOTKEY to the registering thread's queue. The
 * constructor therefore installs an application message filter that sees the message before
 * dispatch and matches it by id, and Unregister frees that same id.
 */
using System.Runtime.InteropServices;
using System;
using System.Windows.Forms;

namespace Veltetec
{
    public class GlobalHotkey
    {
        public const int MOD_ALT = 0x0001;
        public const int MOD_CTRL = 0x0002;
        public const int MOD_SHIFT = 0x0004;
        public const int MOD_WIN = 0x0008;
        public const int WM_HOTKEY = 0x0312;
        private Action<object, EventArgs> hotkeyAction;
        private int id;

        [DllImport("user32.dll")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, Keys vk);

        [DllImport("user32.dll")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        public GlobalHotkey(Keys key, int modifier, Action<object, EventArgs> action)
        {
            this.hotkeyAction = action;
            // The object's hash code is the hotkey id; the filter compares it with the message's
            // WParam, which carries the id of the hotkey that fired.
            this.id = this.GetHashCode();
            RegisterHotKey(IntPtr.Zero, id, modifier, key);
            Application.AddMessageFilter(new MessageFilter(this));
        }

        public void Unregister()
        {
            UnregisterHotKey(IntPtr.Zero, this.id);
        }

        private class MessageFilter : IMessageFilter
        {
            private GlobalHotkey hotkey;

            public MessageFilter(GlobalHotkey hotkey)
            {
                this.hotkey = hotkey;
            }

            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg == WM_HOTKEY)
                {
                    if ((int)m.WParam == hotkey.id)
                    {
                        hotkey.hotkeyAction(null, EventArgs.Empty);
                        // Returning true consumes the message so it is not dispatched further;
                        // every other message passes on.
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
