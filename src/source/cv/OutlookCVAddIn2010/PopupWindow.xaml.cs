/*
 * A transient popup that starts a five-second timer as soon as it is constructed. When the timer
 * fires, it plays the FormFadeOut storyboard from its resources, and FormFadeOutCompleted closes
 * the window.
 */
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace OutlookCVAddIn2010
{
    using System;

    /// <summary>
    /// Interaction logic for PopupWindow.xaml
    /// </summary>
    public partial class PopupWindow
    {
        private readonly DispatcherTimer timer = new DispatcherTimer();

        public PopupWindow()
        {
            InitializeComponent();
            timer.Interval = new TimeSpan(0, 0, 5);
            timer.Tick += this.TimerTick;
            timer.Start();
        }

        private Storyboard FormFadeOut
        {
            get { return (Storyboard)this.Resources["FormFadeOut"]; }
        }

        private void TimerTick(object sender, EventArgs e)
        {
            // Stopping first makes the timer fire only once, so the fade begins a single time.
            timer.Stop();
            FormFadeOut.Begin();
            
        }

        private void FormFadeOutCompleted(object sender, System.EventArgs e)
        {
           this.Close();
        }
    }
}
