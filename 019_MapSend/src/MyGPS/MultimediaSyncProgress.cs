/*
 * Modal progress dialog for a multimedia sync run by other code. The worker reports progress
 * through SetProgress, polls IsTerminating to learn whether the user asked to stop, and calls
 * Finished at the end. Finished moves to the UI thread, shows the outcome and closes the form.
 * Until Finished has run, the form refuses to close, and every close or Cancel attempt only raises
 * the termination flag.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DevComponents.DotNetBar;

namespace MapSend.MyGPS
{
    public class MultimediaSyncProgress : Office2007Form
    {
        private delegate void FinishedDelegate(Exception error);

        /// <summary>
        /// Set only by Finished. It unlocks closing, makes the button act as Close, and makes
        /// SetProgress ignore further reports.
        /// </summary>
        private bool isFinished = false;
        /// <summary>
        /// Cancellation is cooperative: raising this flag is the only effect of Cancel or of
        /// closing before the end, and the worker has to read IsTerminating to stop.
        /// </summary>
        private bool isTerminating = false;

        //*********************************************************************

        public MultimediaSyncProgress()
        {
            InitializeComponent();
        }

        //*********************************************************************

        /// <summary>
        /// Обработчик события закрытия формы
        /// </summary>
        private void MultimediaSyncProgress_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!isFinished)
            {
                // The close request turns into a stop request, and the dialog stays open so the
                // worker can still report back.
                isTerminating = true;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Обработчик события нажатия на кнопку "Прервать".
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (isFinished)
            {
                Close();
                return;
            }
            isTerminating = true;
        }

        /// <summary>
        /// Признак, необходимости прерывания текущей операции.
        /// </summary>
        public bool IsTerminating
        {
            get { return isTerminating; }
        }

        /// <summary>
        /// Данный метод должен быть вызван для оповещения формы о том,
        /// что выполнение операции завершено.
        /// </summary>
        /// <param name="error">Ошибка, возникшая в процессе работы операции, или null.</param>
        public void Finished(Exception error)
        {
            // May be called from the worker thread, so it re-enters itself on the UI thread before
            // touching any controls.
            if (InvokeRequired)
            {
                Invoke(new FinishedDelegate(Finished), error);
                return;
            }

            isFinished = true;
            progressBar.Value = 100;
            buttonCancel.Text = MapSend.Properties.Resources.stringCommonClose;

            // Paints the full bar and the new button text before the modal message box blocks the
            // UI thread.
            this.Refresh();

            if (error != null)
            {
                labelText.Text = MapSend.Properties.Resources.stringSyncFailed;

                string stringError = null;

                // A device error appends its own message after a blank line, when that message is
                // non-empty. Any other exception shows only the generic copy error.
                Communication.DeviceProtocol.DeviceException deviceException = error as Communication.DeviceProtocol.DeviceException;
                if (deviceException == null)
                    stringError = MapSend.Properties.Resources.stringCommonCopyError;
                else
                {
                    stringError = MapSend.Properties.Resources.stringCommonCopyError;
                    if (deviceException.Message != null && deviceException.Message.Length > 0)
                        stringError = stringError + "\n\n" + deviceException.Message;
                }

                MessageBoxEx.Show(this, stringError, MapSend.Properties.Resources.StringError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBoxEx.Show(this, MapSend.Properties.Resources.stringUDSSyncFinished, MapSend.Properties.Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            // isFinished is already true, so FormClosing lets this close go through.
            Close();
        }

        /// <summary>
        /// Устанавливет уровень выполнения текущей операции в ProgressBar
        /// </summary>
        /// <param name="progress">Текущий уровень выполнения операции</param>
        /// <param name="progressText">Реальный текст к данному прогрессу</param>
        public void SetProgress(double progress, string progressText)
        {
            // Late reports are dropped so the bar stays at 100 after Finished.
            if (isFinished)
                return;

            // Rounds half up to a whole percent: 42.5 becomes 43 and 42.4 becomes 42.
            progressBar.Value = (int)(Math.Floor((double)(progress + 0.5)));
            labelText.Text = progressText;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.LabelX labelText;
        private DevComponents.DotNetBar.Controls.ProgressBarX progressBar;
        private DevComponents.DotNetBar.ButtonX buttonCancel;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultimediaSyncProgress));
            this.labelText = new DevComponents.DotNetBar.LabelX();
            this.progressBar = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // labelText
            // 
            resources.ApplyResources(this.labelText, "labelText");
            this.labelText.Name = "labelText";
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // MultimediaSyncProgress
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.labelText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultimediaSyncProgress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MultimediaSyncProgress_FormClosing);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
