/*
 * Shows the install progress page: it starts the carrier download and, if asked, offer
 * installation, then polls the carrier service with a WinForms timer to fill the bar, percentage
 * and speed text. Offers are installed either by launching OfferInstaller.exe and sending it a
 * JSON config over a named pipe, or in-process through OfferInstallationService. Background work
 * runs through delegate BeginInvoke, and its callbacks run on worker threads, so every UI step is
 * posted back with this.BeginInvoke. The page moves on when the carrier finishes, or when offers
 * are handled and no carrier is being downloaded.
 */
using DevLib;
using DevLib.Controls;
using DevLib.LanguageResource;
using DevLib.Model;
using DevLib.Model.BundleConfig;
using DevLib.Service;
using DevLib.Utilities;
using DevLib.WizardFramework;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace WizardPages
{
   public partial class DownloadPage : WizardPageBase, IWaitForCompletion
   {
      private IAsyncResult _arCarrier;
      /// <summary>
      /// Handle of the in-process offer installation. WaitForCompletion blocks on it. It stays null
      /// on the OfferInstaller.exe path or when there are no offers.
      /// </summary>
      private IAsyncResult _arOffers;
      private bool _autoHide = false;
      private Timer _timer;
      private int _downloadingStage;
      private bool _carrierDownloadInProgress = false;
      private bool _offerDownloadIsCompleted = true;
      /// <summary>
      /// Last cumulative byte count seen. SetProgress only records growth past it, and
      /// InitialProgressBar resets it to 0.
      /// </summary>
      private long _previousProgress;
      private List<OfferInstallData> _offers = new List<OfferInstallData>();
      private DateTime _lastUpdateCalculated;
      /// <summary>
      /// Each entry is a one-pair dictionary mapping a sample time to the bytes added since the
      /// previous sample, capped at _sampleSize entries.
      /// </summary>
      private Queue<Dictionary<DateTime, long>> _changes = new Queue<Dictionary<DateTime, long>>();
      private readonly int _sampleSize;
      private readonly TimeSpan _valueDelay;
      private double _cachedSpeed;

      public DownloadPage(string pageName, IWizard wizard)
         : base(pageName, wizard)
      {
         InitializeComponent();
         
         // Value is zeroed before Maximum is lowered from the designer's 130, so the bar starts
         // empty on a 0–100 scale.
         ProgressBar1.Value = 0;
         ProgressBar1.Minimum = 0;
         ProgressBar1.Maximum = 100;
         _lastUpdateCalculated = DateTime.Now;
         _sampleSize = 50;
         // Speed is recomputed at most every 10 ms, which is shorter than the 100 ms tick, so in
         // practice it is recomputed on every tick.
         _valueDelay = TimeSpan.FromMilliseconds(10);
      }
      public bool InstallOffers { get; set; }
      /// <summary>
      /// Hook that runs just before the carrier download is queued; it does nothing by default.
      /// </summary>
      public virtual void BeforeStartingCarrierDownload()
      {
      }

      public bool DownloadCarrier { get; set; } = true;

      private void _timer_Tick(object sender, EventArgs e)
      {
         // Without a carrier download, progress counts as 100, so the first tick reaches Maximum
         // and stops the timer. If DownloadCarrier is true but there is no service or URL, Maximum
         // is 0: the bar shows 0% and stops at once.
         int carrierProgress = DownloadCarrier ? 100 : 0;
         long bytesToReceive = 0L;
         long bytesReceived = 0L;
         if (DownloadCarrier && BundleConfig.CarrierService != null && !string.IsNullOrEmpty(BundleConfig.CarrierService.CarrierUrl))
         {
            bytesReceived = BundleConfig.CarrierService.CarrierDownloadBytesReceived;
            bytesToReceive = BundleConfig.CarrierService.CarrierDownloadTotalBytesToReceive;
            carrierProgress = BundleConfig.CarrierService.CarrierDownloadProgressPercentage;
         }
         SetProgress(bytesReceived);
         // Clamped because the reported percentage could exceed Maximum; for example, 100 on a
         // Maximum of 0 gives 0.
         ProgressBar1.Value = Math.Min(carrierProgress, ProgressBar1.Maximum);
         Percentage.Text = $"{ProgressBar1.Value}%";
         BytesProgress.Text = GetBytesString(bytesReceived) + " out of " + GetBytesString(bytesToReceive) +
                              " @ " + GetBytesString(Convert.ToInt64(GetBytesPerSecond())) + "/s";
         // At completion the bar turns to marquee and the handler detaches; advancing is left to
         // OnCarrierDownloaded.
         if (carrierProgress >= ProgressBar1.Maximum)
         {
            ProgressBar1.Style = ProgressBarStyle.Marquee;
            _timer.Enabled = false;
            _timer.Tick -= _timer_Tick;
         }
      }
      void SetProgress(long bytesReceived)
      {
         // Only growth is recorded. For example, going from 4096 to 6144 enqueues 2048. An
         // unchanged or smaller count adds nothing and leaves _previousProgress as it is.
         var diff = bytesReceived - _previousProgress;
         if (diff <= 0)
            return;
         _previousProgress = bytesReceived;
         _changes.Enqueue(new Dictionary<DateTime, long>
         {
            {DateTime.Now, diff}
         });
         while (_changes.Count > _sampleSize)
            _changes.Dequeue();
      }
      public string GetBytesString(long size)
      {
         double dblSize = size;
         string[] units = { "", "K", "M", "G" };
         // loop until a small enough size is reached, only increment TO
         // GB so we don't run out of units
         int cnt = 0;
         // Divides while the value is strictly above 1024, stopping at G. So 1024 stays "1024 B",
         // while 1536 becomes 1.5 K.
         while (dblSize > 1024 && cnt < units.Length - 1)
         {
            dblSize = dblSize / 1024;
            cnt += 1;
         }
         var intlength = ((int)dblSize).ToString().Length;
         // Keeps about three significant digits: 1.5 K has 1 integer digit and gets 2 decimals
         // ("1.50 KB"), and 500 gets none ("500 B").
         var decimalLength = 3 - intlength;
         if (decimalLength < 0) decimalLength = 0;
         return string.Format("{0:F" + decimalLength + "} {1}B", dblSize, units[cnt]);
      }
      public double GetBytesPerSecond()
      {
         if (DateTime.Now >= _lastUpdateCalculated + _valueDelay)
         {
            _lastUpdateCalculated = DateTime.Now;
            _cachedSpeed = GetRateInternal();
         }

         return _cachedSpeed;
      }
      /// <summary>
      /// Sums every queued delta and divides by the span from the first to the last sample time.
      /// For example, 1000, 2000 and 3000 bytes at 0, 0.5 and 1 s give 6000 B/s.
      /// </summary>
      double GetRateInternal()
      {
         if (_changes.Count == 0)
            return 0;

         var firstReadingTime = _changes.First().Keys.FirstOrDefault();
         var lastReadingTime = _changes.Last().Keys.FirstOrDefault();

         var bytesDifference = _changes.Sum(t => t.Values.FirstOrDefault());

         var timeDifference = lastReadingTime - firstReadingTime;
         var result = bytesDifference / timeDifference.TotalSeconds;

         // A single sample gives a zero span and an infinite result, which is reported as 0.
         return double.IsInfinity(result) || double.IsNaN(result) ? 0 : result;
      }
      void StartCarrierDownload()
      {
         if (BundleConfig.CarrierService != null && !string.IsNullOrEmpty(BundleConfig.CarrierService.CarrierUrl) && DownloadCarrier)
         {
            BeforeStartingCarrierDownload();
            // Runs DownloadCarrier on a thread-pool thread; OnCarrierDownloaded is called on that
            // thread when it ends.
            _arCarrier = new Func<bool>(BundleConfig.CarrierService.DownloadCarrier).BeginInvoke(OnCarrierDownloaded, null);
         }
      }
      public override void ShowPage()
      {
         base.ShowPage();
         StartCarrierDownload();
         if (InstallOffers && BundleConfig.UseOfferInstaller)
         {
            // Posted to the UI thread, so RunOfferInstaller runs after ShowPage returns.
            this.BeginInvoke(new Action(RunOfferInstaller));
         }
         else if (InstallOffers)
         {
            foreach (OfferData offer in OfferService.Instance.GetOfferData())
            {
               _offers.Add(new OfferInstallData(offer));
            }

            if (_offers.Count > 0)
            {
               _arOffers = new Func<List<OfferInstallData>, BundleConfig, string>(OfferInstallationService.Instance.Install)
                  .BeginInvoke(_offers, BundleConfig, OnOfferInstalled, null);
            }
         }

         // With nothing to do, the page advances without creating a timer.
         if (!InstallOffers && !DownloadCarrier)
         {
            GoNextPage();
            return;
         }

         InitialProgressBar();

         _timer = new Timer { Interval = 100 };
         _timer.Start();
         _timer.Tick += _timer_Tick;
      }

      /// <summary>
      /// Builds the offer list, starts OfferInstaller.exe from this assembly's folder, then serves
      /// the config as JSON on an outbound named pipe once the process connects.
      /// </summary>
      private void RunOfferInstaller()
      {
         try
         {
            List<OfferData> offerDatas = OfferService.Instance.GetOfferData();
            List<OfferInstallData> offerInstalls = new List<OfferInstallData>();

            foreach (OfferData offerData in offerDatas)
            {
               offerInstalls.Add(new OfferInstallData(offerData));
            }

            if (offerInstalls.Count == 0)
            {
               LogWriter.Info("No Offers to install");
               return;
            }

            string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            LogWriter.Info($"OfferInstaller DirectoryName : {dir}");
            string path = Path.Combine(dir, "OfferInstaller.exe");
            LogWriter.Info($"OfferInstaller file path: {path}");
            if (File.Exists(path))
            {
               var process = new Process
               {
                  StartInfo = new ProcessStartInfo("OfferInstaller.exe")
                  {
                     WorkingDirectory = dir
                  }
               };

               process.Start();
               // Dispose releases only the process handle; the started process keeps running.
               process.Dispose();
               LogWriter.Info("OfferInstaller process started");
               OfferInstallerConfig offerInstallerConfig = new OfferInstallerConfig
               {
                  AppName = BundleConfig.AppName,
                  Offers = offerInstalls,
                  EventServiceModel = EventService.GetModel()
               };

               // The pipe name is what the client process connects to, so both sides must use the
               // same string.
               using (var server = new NamedPipeServerStream("OfferInstallerPipe", PipeDirection.Out))
               {
                  LogWriter.Info("OfferInstaller , server created");
                  server.WaitForConnection();
                  LogWriter.Info("OfferInstaller , is connected");
                  using (var sw = new StreamWriter(server))
                  {
                     LogWriter.Info("OfferInstaller , start sending data");
                     sw.Write(SimpleJson.SerializeDynamic(offerInstallerConfig));
                     server.WaitForPipeDrain();
                  }

                  LogWriter.Info("OfferInstaller , sending data is finished");
               }
            }
            else
            {
               LogWriter.Info("OfferInstaller file not found");
            }
         }
         finally
         {
            // Runs on every exit path, including "no offers" and exceptions, so the wizard can
            // still advance when the carrier is not being downloaded.
            if (!DownloadCarrier)
            {
               this.BeginInvoke(new Action(GoNextPage));
            }
         }
      }

      /// <summary>
      /// Runs on the worker thread. A download error flag posts the retry dialog. Otherwise, the
      /// carrier path is published as resource "CarrierPath" and the page advances. Exceptions are
      /// reported with code 23 and leave the page where it is.
      /// </summary>
      private void OnCarrierDownloaded(IAsyncResult ar)
      {
         try
         {
            ar.GetFuncResult<bool>();
            if (BundleConfig.CarrierService.ErrorInDownloadingCarrier)
            {
               this.BeginInvoke(new Action(ShowErrorMessage));
               return;
            }
            if (BundleConfig.CarrierService != null)
            {
               ResourceManager.AddResource("CarrierPath", BundleConfig.CarrierService.CarrierPath());
            }
            this.BeginInvoke(new Action(GoNextPage));
         }
         catch (Exception exception)
         {
            EventService.BundleInstallError(exception, 23, null, true);
         }
      }
      void ShowErrorMessage()
      {
         if (ShowErrorRetryMessage() == DialogResult.Cancel)
         {
            // Cancel aborts the whole wizard. Retry restarts the download and replaces the timer,
            // disposing the old one, which may still be ticking.
            _wizard.DialogResult = DialogResult.Abort;
            _wizard.Close();
         }
         else
         {
            StartCarrierDownload();
            InitialProgressBar();

            _timer.Dispose();
            // After a retry, the new timer ticks every 10 ms instead of 100.
            _timer = new Timer { Interval = 10 };
            _timer.Start();
            _timer.Tick += _timer_Tick;
         }
      }
      DialogResult ShowErrorRetryMessage()
      {
         string messageText = LanguageResourcemanager.GetText("CouldNotDownloadMessage");
         string messageCaption = LanguageResourcemanager.GetText("CouldNotDownloadMessageCaption");
         return MessageBox.Show(
             this,
             messageText,
             messageCaption,
             MessageBoxButtons.RetryCancel,
             MessageBoxIcon.Hand);
      }
      private void InitialProgressBar()
      {
         ProgressBar1.Style = ProgressBarStyle.Continuous;
         // Maximum is rebuilt from 0 and only gets 100 when a carrier download will actually run.
         // This matches the three conditions checked in StartCarrierDownload and in the tick.
         ProgressBar1.Maximum = 0;
         _previousProgress = 0;
         if (DownloadCarrier && BundleConfig.CarrierService != null && !string.IsNullOrEmpty(BundleConfig.CarrierService.CarrierUrl))
            ProgressBar1.Maximum += 100;
      }

      /// <summary>
      /// Called on a worker thread when in-process installation ends. Failures are reported with
      /// code 22, and the page is not advanced from here.
      /// </summary>
      private void OnOfferInstalled(IAsyncResult ar)
      {
         try
         {
            LogWriter.Info("OnOfferInstalled called");
            ar.GetFuncResult<List<OfferInstallData>, BundleConfig, string>();
         }
         catch (Exception exception)
         {
            EventService.BundleInstallError(exception, 22, null, true);
         }
      }

      public override bool BeforeGoingNextPage()
      {
         return base.BeforeGoingNextPage();
      }

      /// <summary>
      /// Blocks only on the in-process offer path; otherwise _arOffers is null and the method
      /// returns at once.
      /// </summary>
      public void WaitForCompletion()
      {
         if (InstallOffers && _arOffers != null)
         {
            LogWriter.Info("Wait Offers");
            _arOffers.AsyncWaitHandle.WaitOne();
            LogWriter.Info("End Wait Offers");
         }
      }
   }
}
