/*
 * Plain holder for the outcome of a run: its result, the last exception and the finish time. It
 * has no logic, and until set the exception is null and the time is DateTime.MinValue.
 */
using System;

namespace ElbeRix.ScriptStudio.Core.Data
{
    /// <summary>
    /// Helper class, stores run-time result information.
    /// </summary>
    internal class RunResultInfo
    {
        internal RunResult RunResult
        {
            get { return _runResult; }
            set { _runResult = value; }
        }
        private RunResult _runResult;

        internal Exception LastException
        {
            get { return _lastException; }
            set { _lastException = value; }
        }
        private Exception _lastException;

        internal DateTime TimeFinished
        {
            get { return _timeFinished; }
            set { _timeFinished = value; }
        }
        private DateTime _timeFinished;
    }
}
