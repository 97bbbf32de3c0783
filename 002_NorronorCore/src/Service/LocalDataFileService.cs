/*
 * Starts the metadata-file and export-file update checks, either on the calling thread or on a
 * thread-pool thread, and runs the industry tree sync. Each public update method builds a fresh
 * updater, so callbacks from earlier calls never stay attached. Start and StartAsync subscribe the
 * progress, step and error callbacks before CheckUpdated begins, so no event is raised before its
 * handler is in place.
 */
using System.Threading;
using Norronor.Core.DataSync;
using Norronor.Core.DataSync.PullUpdates;

using log4net;

namespace Norronor.Core.Service
{
	public class LocalDataFileService
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(LocalDataFileService));
		public void MetaFileUpdated(StepsCountInitHandler stepsCountInitCallback, StepFinishedHandler stepFinishedCallback, ExceptionHandler exceptionCallback)
		{
			MetaFileUpdate update = new MetaFileUpdate();
			Start(stepsCountInitCallback, stepFinishedCallback, exceptionCallback, update);
		}

		public void IndustryTreeSync() {

			// Runs synchronously on the calling thread and reports nothing back.
			ISync sync = new IndustryTreeDataSync();
			sync.Sync();
		}


		public void MetaFileUpdatedAsync(StepsCountInitHandler stepsCountInitCallback, StepFinishedHandler stepFinishedCallback, ExceptionHandler exceptionCallback) {
			MetaFileUpdate update = new MetaFileUpdate();
			StartAsync(stepsCountInitCallback, stepFinishedCallback, exceptionCallback, update);
		}


		public void ExcelFileUpdated(StepsCountInitHandler stepsCountInitCallback, StepFinishedHandler stepFinishedCallback, ExceptionHandler exceptionCallback)
		{
			ExportFileUpdate update = new ExportFileUpdate();
			Start(stepsCountInitCallback, stepFinishedCallback, exceptionCallback, update);
		}

		public void ExcelFileUpdatedAsync(StepsCountInitHandler stepsCountInitCallback = null, StepFinishedHandler stepFinishedCallback = null, ExceptionHandler exceptionCallback = null) {
			ExportFileUpdate update = new ExportFileUpdate();
			StartAsync(stepsCountInitCallback, stepFinishedCallback, exceptionCallback, update);
		}

		/// <summary>
		/// Returns as soon as the work is queued. The callbacks are then raised on the pool thread,
		/// not the caller's thread.
		/// </summary>
		private void StartAsync(StepsCountInitHandler stepsCountInitCallback, StepFinishedHandler stepFinishedCallback, ExceptionHandler exceptionCallback, FileUpdateBase update) {
			update.OnStepFinished += stepFinishedCallback;
			update.OnException += exceptionCallback;
			update.OnStepsCountInit += stepsCountInitCallback;
			ThreadPool.QueueUserWorkItem(new WaitCallback(update.CheckUpdated));
		}

		private  void Start(StepsCountInitHandler stepsCountInitCallback, StepFinishedHandler stepFinishedCallback, ExceptionHandler exceptionCallback, FileUpdateBase update) {
			update.OnStepFinished += stepFinishedCallback;
			update.OnException += exceptionCallback;
			update.OnStepsCountInit += stepsCountInitCallback;
			// CheckUpdated receives a null state here, just as QueueUserWorkItem passes null when
			// it is given no state object.
			update.CheckUpdated(null);
		}
	}
}
