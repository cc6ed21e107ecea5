/*
 * Runs a program's task graph on background threads: RunProgram runs the top-level snippet, and
 * RunProgramFromTask restarts from one task after resetting it and everything downstream. Each
 * task chain gets its own thread from ExecuteTaskChain, which registers it in ProgramThreads under
 * that list's monitor and starts nothing once ForceStopExecution is set. StopProgram can therefore
 * abort the registered threads and block new ones. A finished task starts its successors,
 * honouring wait-for-all inputs through a per-task arrival count, and joins them before it
 * returns. Both entry points call Program.Stop when their run ends.
 */
using Flee.PublicTypes;
using ElbeRix.ScriptStudio.Core.Connections;
using ElbeRix.ScriptStudio.Core.Data;
using ElbeRix.ScriptStudio.Core.Expressions;
using ElbeRix.ScriptStudio.Core.Tasks;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace ElbeRix.ScriptStudio.Core.Runtime
{
    internal class ProgramEngine : IProgramEngine
    {
        #region Private data

        private Program _program = null;        
        /// <summary>
        /// Set by StopProgram and cleared by each run entry point; written and read under the
        /// ProgramThreads monitor, so no chain starts after a stop.
        /// </summary>
        private bool _forceStopExecution = false;
        /// <summary>
        /// Threads started by ExecuteTaskChain since the last stop; the list doubles as the lock
        /// object for itself and ForceStopExecution. The outer thread made by RunProgram is not
        /// added to it.
        /// </summary>
        private List<Thread> _programThreads = new List<Thread>();

        #endregion

        #region Private properties

        private Program Program
        {
            get { return _program; }
            set { _program = value; }
        }

        private List<Thread> ProgramThreads
        {
            get { return _programThreads; }
        }

        private bool ForceStopExecution
        {
            get { return _forceStopExecution; }
            set { _forceStopExecution = value; }
        }

        #endregion

        #region Constructor

        internal ProgramEngine(Program program)
        {            
            Program = program;
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Runs the script of the program...
        /// </summary>
        internal void RunProgram()
        {
            LogEntry.ResetLogIDs();
            
            Thread newThread = new Thread(new ThreadStart(this.RunProgramThreadProc));
            
            try
            {
                // Clears the flag under the same monitor ExecuteTaskChain reads it under, so an
                // earlier stop no longer blocks this run's chains.
                Monitor.Enter(ProgramThreads);

                ForceStopExecution = false;
            }
            finally
            {
                Monitor.Exit(ProgramThreads);
            }
          
            // The run proceeds on the new thread and this call returns at once; that thread calls
            // Program.Stop when it finishes.
            newThread.Start();
        }

        internal void RunProgramFromTask(ITaskCore taskCore)
        {
            LogEntry.ResetLogIDs();

            Thread newThread = new Thread(new ParameterizedThreadStart(this.RunProgramFromTaskThreadProc));

            try
            {
                Monitor.Enter(ProgramThreads);

                ForceStopExecution = false;
            }
            finally
            {
                Monitor.Exit(ProgramThreads);
            }

            // The task goes in as the thread parameter and is cast back to TaskCore on the new
            // thread.
            newThread.Start(taskCore);
        }

        /// <summary>
        /// The flag is set before aborting, so a chain waiting on the monitor sees it and starts
        /// nothing. Clearing the list leaves it empty for the next run.
        /// </summary>
        internal void StopProgram()
        {
            try
            {
                Monitor.Enter(ProgramThreads);

                ForceStopExecution = true;

                foreach (Thread thread in ProgramThreads)
                {
                    thread.Abort();
                }

                ProgramThreads.Clear();
            }
            finally
            {
                Monitor.Exit(ProgramThreads);
            }
        }

        #endregion

        #region Private methods

        private void RunProgramThreadProc()
        {
            // Runs synchronously, so Program.Stop below comes only after every start chain that
            // was started has been joined.
            RunSnippet(Program.ProgramSnippet, "Program", false);

			// Set the running flag to false...
			Program.Stop();
        }

        private void RunProgramFromTaskThreadProc(Object value)
        {
            TaskCore task = (TaskCore)value;
            
            // Resets the chosen task and every task reachable through its output connections
            // before anything runs. A task reached by several paths is reset once per path.
            ResetFromTaskDownRecursive(task);

            // Uses the same top-level parent path, "Program", as a full run does.
            Thread newThread = ExecuteTaskChain(task, "Program");

            // A stop that came first leaves no chain to wait for.
            if (newThread != null)
            {
                newThread.Join();
            }

            // Set the running flag to false...
            Program.Stop();
        }

        private void ResetFromTaskDownRecursive(TaskCore taskCore)
        {
            taskCore.Reset();

            foreach (IOutput output in taskCore.Outputs)
            {
                foreach (IConnection connection in output.Connections)
                {
                    TaskCore downstreamTask = connection.Input.Parent as TaskCore;
                    ResetFromTaskDownRecursive(downstreamTask.Control.TaskCore);
                }
            }
        }

        /// <summary>
        /// Starts one chain per start task, joins them unless asynchronous is true, and returns the
        /// threads that started; after a stop, some start tasks get no thread. The snippet's
        /// RunSnippetSyncObject is held across the start and the join, so two synchronous runs of
        /// one snippet do not overlap. In asynchronous mode the lock is released while the chains
        /// still run.
        /// </summary>
        private List<Thread> RunSnippet(IProgramSnippet snippet, string parentTaskPath, bool asynchronous)
        {
            List<Thread> threads = new List<Thread>();

            object syncObject = snippet.RunSnippetSyncObject;
            Monitor.Enter(syncObject);

            try
            {
                // Reset snippet...
                snippet.Reset();

                foreach(TaskCore task in snippet.StartTasks)
                {
                    Thread newThread = ExecuteTaskChain(task, parentTaskPath);
                    if(newThread != null)
                    {
                        threads.Add(newThread);
                    }
                }

                if(!asynchronous)
                {
                    foreach(Thread thread in threads)
                    {
                        thread.Join();
                    }
                }
            }
            finally
            {
                Monitor.Exit(syncObject);
            }

            return threads;
        }

        /// <summary>
        /// Returns null instead of a thread once a stop has been requested, and callers skip null.
        /// The thread is registered and started inside the monitor, so StopProgram cannot run
        /// between the two steps and miss it.
        /// </summary>
        private Thread ExecuteTaskChain(ITaskCore taskCore, string taskPath)
        {
            Thread newThread = new Thread(new ParameterizedThreadStart(this.ExecuteTaskChainThreadProc));

            Monitor.Enter(ProgramThreads);

            try
            {                
                if(!ForceStopExecution)
                {
                    ProgramThreads.Add(newThread);
   
                    ExecuteTaskThreadStartInfo info = new ExecuteTaskThreadStartInfo();      
                    info.TaskCore = taskCore;
                    info.ParentTaskPath = taskPath;

                    newThread.Start(info);
                }
                else
                {
                    newThread = null;
                }
            }
            finally
            {   
                Monitor.Exit(ProgramThreads);
            }

            return newThread;
        }

        private void ExecuteTaskChainThreadProc(object parameter)
        {
            // Only ExecuteTaskChain starts this procedure, and it always passes an
            // ExecuteTaskThreadStartInfo.
            ExecuteTaskThreadStartInfo info = parameter as ExecuteTaskThreadStartInfo;
            ExecuteTask(info);
        }

        private void ExecuteTask(ExecuteTaskThreadStartInfo executeTaskInfo)
        {
            // Two views of the same object. The task path below appends this task's ID to the
            // parent path; for example, "Program" and ID 7 give "Program\7" on Windows. That path
            // is handed to the child snippets.
            TaskCore taskCore = (TaskCore)executeTaskInfo.TaskCore;
            ITaskCore iTaskCore = executeTaskInfo.TaskCore;

            /* When this method returns, it must have all downstream tasks running as required so that
             * if multiple upstream connections are set as ALL, the first one will only return when all
             * of them have completed, and downstream tasks will see all upstream threads are running. */

            string taskPath = Path.Combine(executeTaskInfo.ParentTaskPath, taskCore.ID.ToString());

            try
            {
                // Evaluate Expressions...
                taskCore.EvaluateExpressions();

                // Logic...
                bool runTask = true;
                
                // A disabled task skips its body but is still logged, and its NextConnections are
                // still followed, because the check after logging looks only at StopOnError and
                // Failed.
                if(iTaskCore.Disable)
                {
                    iTaskCore.RunResult = RunResult.Disabled;
                    runTask = false;
                }
                else if(!String.IsNullOrEmpty(iTaskCore.Condition))
                {                    
                    // The condition sees every variable of the task's snippet. A false result
                    // marks SucceededFalse and skips the body, and an evaluation error goes to the
                    // catch and marks the task Failed.
                    runTask = (bool)ExpressionUtility.EvaluateExpression<bool>(taskCore.Condition, taskCore.ParentSnippet.GetVariables(VariableScopes.All));
                    if(!runTask)
                    {
                        iTaskCore.RunResult = RunResult.SucceededFalse;
                    }
                }

                // A container runs its children before its own Run. It first looks for an
                // IChildrenScriptFlow on the implementation, then on the task itself; failing
                // both, it runs the child snippet synchronously under this task's path.
                if(runTask && Utility.IsTaskAContainerTask(iTaskCore))
                {
                    ContainerTaskCore containerTaskCore = iTaskCore as ContainerTaskCore;
                    containerTaskCore.RunResult = RunResult.Running;

                    IChildrenScriptFlow iChildrenScript = containerTaskCore.TaskImplementation as IChildrenScriptFlow;
                    if (iChildrenScript == null) iChildrenScript = containerTaskCore as IChildrenScriptFlow;
                    
                    if (iChildrenScript != null)
                    {
                        // Supports children script flow: let it run its child snippet.
                        iChildrenScript.RunChildSnippet(this, taskPath);
                    }
                    else
                    {
                        RunSnippet(containerTaskCore.ChildSnippet, taskPath, false);
                    }

                    // A child error marked to notify the parent becomes this task's failure
                    // through the catch below, and the task's own Run is skipped.
                    if (containerTaskCore.ChildSnippet.HasErrorsWithNotifyParent)
                    {
                        throw new InvalidOperationException("A child task failed to run properly.");
                    }
                }

                if(runTask)
                {
                    iTaskCore.RunResult = RunResult.Running;

                    taskCore.Run();

					// Run may set its own result, so only a result still at Running is raised to
					// SucceededTrue.
					if(iTaskCore.RunResult == RunResult.Running)
					{
                        iTaskCore.RunResult = RunResult.SucceededTrue;
                    }
                }
            }
            catch(Exception e)
            {   
                // Exceptions from conditions, children or Run are recorded rather than rethrown,
                // so the thread ends normally and the flow logic below still runs.
                iTaskCore.Exception = e;
                iTaskCore.RunResult = RunResult.Failed;
            }
            finally
            {
                // Stamped for every outcome, including failure.
                iTaskCore.TimeFinished = DateTime.Now;
            }

            this.Program.Log(iTaskCore, null);

            // Successors are followed unless the task failed and StopOnError is set; for example,
            // a Failed task with StopOnError false still follows its NextConnections.
            if(!iTaskCore.StopOnError || iTaskCore.RunResult != RunResult.Failed)
            {
                // Uses the implementation's IScriptFlow when its type implements that interface,
                // otherwise the task core's own.
                Object iScriptObject = iTaskCore.TaskImplementation.GetType().GetInterface(typeof(IScriptFlow).FullName);
                IScriptFlow iScriptFlow;

                if(iScriptObject != null)
                {
                    iScriptFlow = iTaskCore.TaskImplementation as IScriptFlow;
                }
                else
                {
                    iScriptFlow = iTaskCore as IScriptFlow;
                }

				if(iScriptFlow == null)
				{
					throw new InvalidOperationException("We should have been able to obtain an IProgramFlow instance by this point.");
				}

                /* Now execute the next tasks, but we will hold on upstream
                 * tasks that are telling us to wait */
                List<Thread> newThreads = new List<Thread>();

                try
                {
                    foreach(IConnection connection in iScriptFlow.NextConnections)
                    {
                        IInput nextInput = connection.Input;
                        TaskCore nextTaskCore = (TaskCore)nextInput.Parent;
                        // Upstream tasks on other threads count their arrival too; each one reads
                        // the count its own arrival made, so exactly the last one starts the task.
                        int inputsArrived;
                        lock (nextTaskCore)
                        {
                            inputsArrived = ++nextTaskCore.InputsArrived;
                        }
                        connection.Followed = true;
                        // With WaitForAllInputs, the task starts only when its arrival count
                        // reaches its number of input connections; with any other behaviour, every
                        // arrival starts it. Example: three inputs with wait-for-all, so arrivals
                        // 1 and 2 skip and arrival 3 starts it. Without wait-for-all, each of the
                        // three arrivals starts its own run.
                        if (!(inputsArrived < nextInput.Connections.Count && nextTaskCore.InputConnectionsBehavior == InputConnectionsBehavior.WaitForAllInputs))
                        {
                            // Successors run under this task's parent path, not its own, since
                            // they sit in the same snippet.
                            Thread newThread = ExecuteTaskChain(nextInput.Parent, executeTaskInfo.ParentTaskPath);
                            if (newThread != null)
                            {
                                newThreads.Add(newThread);
                            }
                        }
                    }

                    // Joining the successors keeps this thread alive until its downstream chains
                    // end, which lets a caller wait for a whole chain by joining its first thread.
                    foreach(Thread thread in newThreads)
                    {
                        try
                        {
                            thread.Join();
                        }
                        catch (ThreadAbortException)
                        {
                            // An abort that arrives while waiting is cancelled here, so this
                            // thread goes on joining its remaining successors.
                            Thread.ResetAbort();
                        }
                    }
                }
                catch(Exception e)
                {
                    // This overwrites the result that was already logged above; it is not logged
                    // again.
                    iTaskCore.Exception = e;
                    iTaskCore.RunResult = RunResult.Failed;
                }
            }
        }

        #endregion

        /// <summary>
        /// Exposes RunSnippet to IChildrenScriptFlow implementations, which receive this engine in
        /// RunChildSnippet.
        /// </summary>
        List<Thread> IProgramEngine.RunSnippet(IProgramSnippet snippet, string parentTaskPath, bool asynchronous)
        {
            return RunSnippet(snippet, parentTaskPath, asynchronous);
        }
    }
}
