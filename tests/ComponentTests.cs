using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oComponent.FormEx;
using Xunit;

namespace Veltetec.Tests
{
    public class ComponentTests
    {
        /// <summary>
        /// Types text into c as the keyboard would: one WM_CHAR per character through the
        /// control's window procedure (SendKeys needs an active window, which Xvfb without a
        /// window manager never has).
        /// </summary>
        private static void Type(Control c, string text)
        {
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (char ch in text)
                wndProc.Invoke(c, new object[] { Message.Create(c.Handle, 0x0102, (IntPtr)ch, IntPtr.Zero) });
        }

        [Fact]
        public void TrackEditBarEx_TypedValueAndEnter_SetsValueAndRaisesOnce()
        {
            using (var form = new Form())
            {
                var bar = new TrackEditBarEx { Min = 0, Max = 10 };
                form.Controls.Add(bar);
                int raised = 0;
                bar.TrackValueChaned += (s, e) => raised++;
                form.Show();
                bar.numBox.Focus();
                bar.numBox.SelectAll();
                // The letter is refused by the key filter; were it typed, Enter would fail to parse.
                Type(bar.numBox, "7x\r");
                Assert.Equal(7, bar.Value);
                Assert.Equal(1, raised);
            }
        }

        [Fact]
        public void TrackEditBarEx_NonNumberTyped_IsRefusedOrLeavesValue()
        {
            using (var form = new Form())
            {
                var bar = new TrackEditBarEx { Min = 0, Max = 10 };
                form.Controls.Add(bar);
                // With a listener, as in the program, a commit makes the box follow typing.
                bar.TrackValueChaned += (s, e) => { };
                form.Show();
                bar.numBox.Focus();
                bar.Value = 4;
                // An emptied box refuses letters as a numeric one does.
                bar.numBox.Text = "";
                Type(bar.numBox, "ab");
                Assert.Equal("", bar.numBox.Text);
                // Enter on an empty box or a lone separator keeps the old value.
                Type(bar.numBox, "\r");
                Assert.Equal(4, bar.Value);
                bar.numBox.Text = "";
                Type(bar.numBox, ".\r");
                Assert.Equal(4, bar.Value);
                // A decimal commits its whole part, as typing it without Enter does.
                bar.numBox.Text = "";
                Type(bar.numBox, "6.5\r");
                Assert.Equal(6, bar.Value);
                // After a commit the box follows typing; a lone separator leaves the value.
                bar.numBox.Text = "";
                Type(bar.numBox, ".");
                Assert.Equal(6, bar.Value);
                // So does Enter on an empty box that shows values from a table.
                bar.ValueTextDic = Enumerable.Range(0, 11).ToDictionary(i => i, i => i / 2.0);
                bar.numBox.Text = "";
                Type(bar.numBox, "\r");
                Assert.Equal(6, bar.Value);
            }
        }

        [Fact]
        public void TrackEditBarEx_SliderReleaseAndKeyDown_RaiseTheControlsEventsWithArgs()
        {
            using (var form = new Form())
            {
                var bar = new TrackEditBarEx { Min = 0, Max = 10 };
                form.Controls.Add(bar);
                MouseEventArgs up = null;
                var keys = new List<Keys>();
                bar.MouseUp += (s, e) => up = e;
                bar.KeyDown += (s, e) => keys.Add(e.KeyCode);
                form.Show();
                MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
                // WM_LBUTTONUP on the slider, then WM_KEYDOWN on the slider and on the box.
                wndProc.Invoke(bar.track, new object[] { Message.Create(bar.track.Handle, 0x0202, IntPtr.Zero, (IntPtr)0x00050005) });
                Assert.NotNull(up);
                wndProc.Invoke(bar.track, new object[] { Message.Create(bar.track.Handle, 0x0100, (IntPtr)Keys.Up, IntPtr.Zero) });
                wndProc.Invoke(bar.numBox, new object[] { Message.Create(bar.numBox.Handle, 0x0100, (IntPtr)Keys.Down, IntPtr.Zero) });
                Assert.Equal(new List<Keys> { Keys.Up, Keys.Down }, keys);
            }
        }

        [Fact]
        public void MsgBox_Show_ReturnsIndexOfClickedButton()
        {
            var timer = new Timer { Interval = 200 };
            string shownText = null;
            timer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.OfType<MsgBoxInternal>().FirstOrDefault();
                if (box == null || !box.Visible)
                    return;
                timer.Stop();
                shownText = box.bt2.Text;
                Reach.Able(box.bt2);
                box.bt2.PerformClick();
            };
            timer.Start();
            int index = MsgBox.Show("caption", "delete?", "Yes", "No", 0);
            timer.Dispose();
            Assert.Equal(2, index);
            Assert.Equal("No", shownText);
        }
    }
}
