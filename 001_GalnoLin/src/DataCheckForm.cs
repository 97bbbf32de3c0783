/*
 * Shows a borderless splash form while data is refreshed on a worker thread, then opens the login
 * form. Load shows a picture and starts a one-second timer that counts timeOut down from 3. It
 * also starts the worker, passing the UI thread's SynchronizationContext. The worker sends
 * progress steps and errors back through that context and waits until the countdown reaches zero.
 * It then has UpdateOver close this form and show LoginForm, so the splash stays up for at least
 * about three seconds.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Norronor.Core;

using GalnoLin.IO;
using static GalnoLin.Program;

using log4net;

namespace GalnoLin
{
    /// <summary>
    /// 新数据验证界面
    /// </summary>
    public partial class DataCheckForm : Form
    {
        /// <summary>
        /// 日志
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(DataCheckForm));

        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, and each tick lowers timeOut by one.
        /// </summary>
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 1000 };

        /// <summary>
        /// Countdown in seconds, written by the timer on the UI thread and polled by the worker.
        /// </summary>
        private int timeOut = 3;

        public DataCheckForm()
        {
            InitializeComponent();

            timer.Tick += new EventHandler(timer_Tick);
        }

        private void UpdateNorronorData(object sender)
        {
            ClientDB cdb = ClientDB.GetInstance();
            SynchronizationContext syncContext = sender as SynchronizationContext;

            // Send blocks the worker until the UI thread has run the callback, so controls are
            // touched only on their own thread.
            syncContext.Send(ProgressBarGoThrough, 1);
            if (!cdb.UpdateTypeTree())
            {
                syncContext.Send(UpdateError, 1);
            }
            else
            {
                syncContext.Send(ProgressBarGoThrough, 2);
            }
            {
                Norronor.Core.Service.LocalDataFileService service = new Norronor.Core.Service.LocalDataFileService();
                try
                {
                    service.IndustryTreeSync();
                    GalnoLinlicationContext.GetInstance().InitAppControls();
                    syncContext.Send(ProgressBarGoThrough, 3);
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    syncContext.Send(UpdateError, 2);
                }
            }

            // Polls once a second until the timer brings timeOut to zero. If the updates took one
            // second, this waits about two more.
            while (timeOut > 0)
            {
                Thread.Sleep(1000);
            }
            syncContext.Send(UpdateOver, sender);
            syncContext.OperationCompleted();
        }

        private void ProgressBarGoThrough(object sender)
        {
            progressBar1.PerformStep();
        }

        private void DataCheckForm_Load(object sender, EventArgs e)
        {
            ClientDB cdb = ClientDB.GetInstance();

            LocalUserCacheConfig config = LocalUserCacheConfig.GetLocalUserCacheConfig();
            // Picture path is the startup folder, then "data", then the file name from the cached
            // user config.
            string filepath = Path.Combine(Application.StartupPath, "data", 
                config.CheckFormImageFilename);
            FileStream fs = null;
            Bitmap image;

            try
            {
                // The stream stays open because a Bitmap built from a stream needs it while the
                // image is in use. Any failure, such as a missing or unreadable file, falls back
                // to the built-in picture.
                fs = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                image = new Bitmap(fs);
                pictureBox1.Image = image;
            }
            catch (Exception ex)
            {
                pictureBox1.Image = Properties.Resources.默认广告栏;
            }

            timer.Start();

            Thread thread = new Thread(UpdateNorronorData);
            // Captured during Load on the UI thread and handed to the worker as its start
            // argument.
            SynchronizationContext context = SynchronizationContext.Current;

            thread.Start(context);
        }

        private void UpdateOver(object state)
        {
            if (timeOut <= 0)
            {
                Close();

                LoginForm login = new LoginForm { AutoSize = false };

                login.Show();
            }
        }

        private void UpdateError(object state)
        {
            // Shows the message, then ends the whole process with the current exit code.
            MessageBox.Show("下载最新数据出错，请重新登录！", "来自丰禾农业大数据");
            try
            {
                Environment.Exit(Environment.ExitCode);
                Thread.CurrentThread.Abort();
            }
            catch (Exception ex)
            {
            }
            finally
            {
                Close();
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            --timeOut;
        }
    }
}
