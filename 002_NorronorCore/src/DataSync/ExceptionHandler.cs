/*
 * Callback signatures for reporting sync errors, finished steps and step totals.
 */
using System;

namespace Norronor.Core.DataSync
{
    public delegate void ExceptionHandler(Exception e, string msg);
    public delegate void StepFinishedHandler(int step);
    public delegate void StepsCountInitHandler(int count);
}
