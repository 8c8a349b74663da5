/*
 * Closes a message bubble on its own. Opening starts a five-second timer, and when it fires the
 * bubble closes unless the pointer is over it. In that case, closing waits until the mouse leaves.
 */
using System;
using System.Windows.Input;
using System.Windows.Threading;
using WPFCommonControls.CustomShapes;

namespace CaptureDotNet
{
    public partial class SnagitMessageBubble
    {
        #region Constants and Fields

        private readonly DispatcherTimer _closeTimer;

        #endregion

        #region Constructors and Destructors

        public SnagitMessageBubble()
        {
            // The timer is tied to the dispatcher of the thread that creates the bubble, so its
            // ticks run on that thread.
            _closeTimer = new DispatcherTimer(TimeSpan.FromSeconds(5),
                DispatcherPriority.Normal,
                OnCloseTimerTick,
                Dispatcher.CurrentDispatcher);

            InitializeComponent();
        }
        #endregion

        #region Methods

        private void OnSnagitMessageBubbleOpened(object sender, EventArgs e)
        {
            _closeTimer.Start();
        }

        private void OnCloseTimerTick(object sender, EventArgs eventArgs)
        {
            // Stopping first makes the timer fire only once per opening.
            _closeTimer.Stop();

            if (IsMouseOver && IsOpen)
            {
                MouseLeave += OnMouseLeave;
                return;
            }

            IsOpen = false;
        }

        private void OnMouseLeave(object sender, MouseEventArgs mouseEventArgs)
        {
            IsOpen = false;
        }

        #endregion
    }
}
