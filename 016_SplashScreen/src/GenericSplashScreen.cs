/*
 * Shows a borderless splash form on a separate thread, fading it in and closing it when a tick
 * budget runs out. ShowSplashScreen starts the thread, which builds the form and runs it modally,
 * then blocks the caller until OnLoad sets the shared formLoaded flag. A 40 ms timer counts the
 * budget down and raises opacity; Finish shortens the remaining budget.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace SplashScreen
{
    public partial class GenericSplashScreen : Form
    {
        private System.Windows.Forms.Timer checkTimer = new System.Windows.Forms.Timer();
        public GenericSplashScreen(int timeout)
        {
            this.InitializeComponent();

            this.Size = new Size(598, 386);

            this.checkTimer.Interval = 40;
            this.checkTimer.Tick += new EventHandler(this.checkTimer_Tick);
            this.checkTimer.Start();
            // Must follow setting Interval; for example 100000 / 40 gives 2500 ticks, about 100
            // seconds.
            this.checkCountBeforeCancel = timeout / this.checkTimer.Interval;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.Cursor = Cursors.WaitCursor;
            formLoaded = true;
        }

        private void checkTimer_Tick(object sender, EventArgs e)
        {
            if (this.checkCountBeforeCancel <= 0)
            {
                this.Close();
                return;
            }

            this.checkCountBeforeCancel--;

            if (this.Opacity < 1)
            {
                // Starting from the designer's opacity of 0, the form is fully opaque after 20
                // ticks, roughly 800 ms.
                this.Opacity += .05;
            }
        }

        #region Static
        static GenericSplashScreen instance;
        private int checkCountBeforeCancel;

        public static void ShowSplashScreen()
        {
            Thread thread = new Thread(new ThreadStart(Handler));
            thread.Priority = ThreadPriority.Normal;
            thread.Start();

            while (!formLoaded)
            {
                Thread.Sleep(40);
            }
        }

        public static void Finish()
        {
            if (instance != null)
            {
                // This leaves ten ticks, about 400 ms, before the tick handler closes the form.
                instance.checkCountBeforeCancel = 10;
            }
        }

        private static void Handler()
        {
            instance = new GenericSplashScreen(100000);
            instance.ShowDialog();
        }

        private static bool formLoaded;
        #endregion
    }
}
