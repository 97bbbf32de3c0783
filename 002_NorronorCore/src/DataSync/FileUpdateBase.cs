/*
 * Runs a list of ISync steps that is rebuilt on every call. CheckUpdated clears the list, lets the
 * subclass fill it through BuildStep, reports the count through OnStepsCountInit, then syncs the
 * steps in list order. The first exception from any stage stops the remaining steps. It is logged
 * with its stack trace and handed to OnException with a short message chosen by exception type.
 * The state argument is not read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using System.Net;

namespace Norronor.Core.DataSync
{
    internal abstract class FileUpdateBase
    {
        #region Member
        static readonly ILog log = LogManager.GetLogger(typeof(FileUpdateBase));
        #endregion

        #region Field
        protected readonly List<ISync> Steps = new List<ISync>();
        #endregion


        #region Method
        protected abstract void BuildStep();

        void ExecuteSteps()
        {
            for (int i = 0; i < Steps.Count; i++)
            {
                Steps[i].Sync();
                if (this.OnStepFinished != null)
                {
                    // Reports a 1-based number, e.g. 3 after the third of five steps, so a handler
                    // can compare it with the total sent by OnStepsCountInit.
                    this.OnStepFinished(i + 1);
                }
            }
        }

        void ClearSteps()
        {
            Steps.Clear();
        }

        #endregion

        #region Event & Delegate
        public event StepFinishedHandler OnStepFinished;

        public event ExceptionHandler OnException;

        public event StepsCountInitHandler OnStepsCountInit;

        #endregion


        public void CheckUpdated(object state)
        {
            try
            {
                ClearSteps();
                BuildStep();
                if (this.OnStepsCountInit != null)
                {
                    this.OnStepsCountInit(Steps.Count);
                }
                ExecuteSteps();
                // Skipped when a step throws; leftover steps are cleared before the next
                // BuildStep.
                ClearSteps();
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
                var _msg = "发生未知异常";
                // A WebException gets the network-error message; every other exception keeps the
                // general unknown-error message.
                if (ex is WebException) _msg = "网络异常";
                if (this.OnException != null)
                {
                    this.OnException(ex, _msg);
                }
            }
        }
    }
}
