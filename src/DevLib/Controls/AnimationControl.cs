/*
 * Cycles visibility through the child controls with a WinForms timer: StartAnimation resets the
 * index and shows the first child at once, and each tick then moves to the next child, wrapping
 * around.
 */
using System;
using System.Windows.Forms;

namespace DevLib.Controls
{
    /// <summary>
    /// Shows its child controls in turn, each for ViewTime milliseconds.
    /// </summary>
    public class AnimationControl : Control
    {
        private readonly Timer _timer = new Timer();
        private int _shown;

        public AnimationControl()
        {
            _timer.Tick += (sender, e) => ShowNext();
        }

        public int AnimationTime { get; set; }
        public int ViewTime { get; set; }

        public void StartAnimation()
        {
            // -1 makes the ShowNext call below land on index 0, so the first child appears without
            // waiting for a tick.
            _shown = -1;
            ShowNext();
            // A ViewTime of 0 or less is raised to 1, since Timer does not accept an interval
            // below 1.
            _timer.Interval = Math.Max(1, ViewTime);
            _timer.Start();
        }

        public void StopAnimation()
        {
            _timer.Stop();
        }

        private void ShowNext()
        {
            if (Controls.Count == 0)
            {
                return;
            }
            // Wraps after the last child; with 3 children the order is 0, 1, 2, 0.
            _shown = (_shown + 1) % Controls.Count;
            for (int i = 0; i < Controls.Count; i++)
            {
                Controls[i].Visible = i == _shown;
            }
        }
    }
}
