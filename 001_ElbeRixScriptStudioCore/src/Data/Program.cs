/*
 * Holds a script program's main snippet, user functions, runtime log and undo/redo stacks, and
 * starts and stops runs through a ProgramEngine. Both constructors build a fresh snippet and log
 * and seed environment-scoped variables; deserialization then swaps in the stored snippet,
 * functions and log and seeds the variables again into the restored snippet. Edits reach
 * AddUndoItem, which pushes onto the undo stack, clears redo and sets Dirty. Undo and Redo move
 * items between the two stacks and treat BeginUndoChain/EndUndoChain markers as group boundaries.
 * Only the snippet, function list and log are serialized, under a version string; every other
 * field is NonSerialized and starts from its initializer after loading.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Permissions;

using ElbeRix.ScriptStudio.Core.Expressions;
using ElbeRix.ScriptStudio.Core.Runtime;
using ElbeRix.ScriptStudio.Core.Serialization;
using ElbeRix.ScriptStudio.Core.Tasks;

#endregion

namespace ElbeRix.ScriptStudio.Core.Data
{
  [Serializable]
  public class Program : ISerializable
  {
    #region Private member fields
    [NonSerialized]
    private ProgramSnippet _snippet;

    [NonSerialized]
    private bool _preventAdditionOfUndoItems;

    [NonSerialized]
    private RuntimeLog _runtimeLog;

    [NonSerialized]
    private bool _isRunning;

    [NonSerialized]
    private string[] _commandline;

    /// <summary>
    /// Seed for task IDs; each NextTaskID read hands out the current value, and
    /// EnsureNextTaskIDIsLargeEnough can only raise it.
    /// </summary>
    [NonSerialized]
    private int _nextTaskID = 1;

    [NonSerialized]
    private ProgramEngine _engine;

    [NonSerialized]
    private bool _dirty;

    /// <summary>
    /// Set while Undo or Redo applies items, so that AddUndoItem does not record the changes those
    /// items make.
    /// </summary>
    [NonSerialized]
    private bool _isUndoing;

    /// <summary>
    /// Incremented by BeginUndoChain and decremented by EndUndoChain, so it counts chains still
    /// open; Undo and Redo throw unless it is zero.
    /// </summary>
    [NonSerialized]
    private int _beginUndoChainCount = 0;

    #region Events
    /// <summary>
    /// The event backing fields are excluded from serialization, so subscribers are never written
    /// out with the program.
    /// </summary>
    [field: NonSerialized]
    internal event ListChangedEventHandler FunctionListChanged;

    [field: NonSerialized]
    internal event ListChangedEventHandler RuntimeLogChanged;

    [field: NonSerialized]
    internal event CancelEventHandler ProgramStarting;

    [field: NonSerialized]
    internal event EventHandler ProgramStarted;

    [field: NonSerialized]
    internal event EventHandler ProgramStopped;

    [field: NonSerialized]
    public event EventHandler DirtyChanged;

    #endregion
    #endregion

    #region Construction and Destruction

    public Program()
    {
      CommonConstruction();
    }

    #endregion

    #region Internal Properties

    /// <summary>
    /// The getter has a side effect: each read returns the current value and then increments it.
    /// With the seed at 1, reads return 1, 2, 3 and so on, so even a read only for inspection uses
    /// up an ID.
    /// </summary>
    internal int NextTaskID
    {
      get { return _nextTaskID++; }
    }

    #endregion

    #region Public Properties

    public ProgramSnippet ProgramSnippet
    {
      [DebuggerStepThrough]
      get { return _snippet; }
      [DebuggerStepThrough]
      private set { _snippet = value; }
    }

    #endregion

    #region Internal Properties

    [NonSerialized]
    private List<UserFunction> _userFunctions = new List<UserFunction>();

    private List<UserFunction> UserFunctionsWritable
    {
      [DebuggerStepThrough]
      get { return _userFunctions; }
      [DebuggerStepThrough]
      set { _userFunctions = value; }
    }

    /// <summary>
    /// Wraps the live list on every call, so callers see later additions and removals but cannot
    /// change the list through it.
    /// </summary>
    internal ReadOnlyCollection<UserFunction> UserFunctions
    {
      get { return UserFunctionsWritable.AsReadOnly(); }
    }

    internal VariableCollection Variables
    {
      // Combines variables of every scope from the main snippet, including the command-line and
      // environment ones added below.
      get { return ProgramSnippet.GetVariables(VariableScopes.All); }
    }

    [NonSerialized]
    private Stack<UndoItem> _undoList = new Stack<UndoItem>();

    [NonSerialized]
    private Stack<RedoItem> _redoList = new Stack<RedoItem>();

    [NonSerialized]
    private Dictionary<string, RunResultInfo> _runResultInfos = new Dictionary<string, RunResultInfo>();

    #endregion

    #region Public Properties

    /// <summary>
    /// While true, AddUndoItem ignores every item; the setters in this class set it around internal
    /// variable changes and clear it in a finally block.
    /// </summary>
    public bool PreventAdditionOfUndoItems
    {
      [DebuggerStepThrough]
      get { return _preventAdditionOfUndoItems; }
      [DebuggerStepThrough]
      set { _preventAdditionOfUndoItems = value; }
    }

    internal RuntimeLog RuntimeLog
    {
      [DebuggerStepThrough]
      get { return _runtimeLog; }
      // Detaches the handler from the old log before attaching it to the new one, so only the
      // current log's changes are forwarded as RuntimeLogChanged; this matters when
      // deserialization replaces the log built by CommonConstruction.
      private set
      {
        if (_runtimeLog != null)
        {
          _runtimeLog.ListChanged -= new System.ComponentModel.ListChangedEventHandler(RuntimeLog_ListChanged);
        }
        _runtimeLog = value;
        if (_runtimeLog != null)
        {
          _runtimeLog.ListChanged += new System.ComponentModel.ListChangedEventHandler(RuntimeLog_ListChanged);
        }
      }
    }

    public bool IsRunning
    {
      [DebuggerStepThrough]
      get { return _isRunning; }
      [DebuggerStepThrough]
      private set { _isRunning = value; }
    }

    internal String[] CommandlineArguments
    {
      [DebuggerStepThrough]
      get { return _commandline; }
      set
      {
        this._commandline = value;
        // The CommandLine-scoped variables are collected first and removed only after the loop
        // over Variables has finished.
        List<Variable> commandLineVariables = new List<Variable>();
        // first remove any existing commandline variables
        foreach (Variable variable in Variables)
        {
          if (variable.VariableScope == VariableScope.CommandLine)
          {
            commandLineVariables.Add(variable);
          }
        }
        foreach (Variable variable in commandLineVariables)
        {
          try
          {
            PreventAdditionOfUndoItems = true;
            ProgramSnippet.RemoveVariable(variable);
          }
          finally
          {
            PreventAdditionOfUndoItems = false;
          }
        }

        // then add the new commandline variables
        foreach (String s in this._commandline)
        {
          // Only entries with exactly one '=' become variables: name="a b" gives the name with
          // value a b once the quotes are trimmed, while a=b=c or a bare flag is skipped. Values
          // are always stored as strings.
          String[] split = s.Split('=');
          if (split.Length == 2)
          {
            object objVal = split[1].Trim('\"');
            Variable newVariable = new Variable(split[0], "String", VariableScope.CommandLine, objVal);
            try
            {
              PreventAdditionOfUndoItems = true;
              ProgramSnippet.AddVariable(newVariable);
            }
            finally
            {
              PreventAdditionOfUndoItems = false;
            }
          }
        }
      }
    }

    private ProgramEngine Engine
    {
      [DebuggerStepThrough]
      get { return _engine; }
      [DebuggerStepThrough]
      set { _engine = value; }
    }

    public bool Dirty
    {
      [DebuggerStepThrough]
      get { return _dirty; }
      // DirtyChanged is raised on every assignment, even if the value does not change.
      set
      {
        _dirty = value;
        if (DirtyChanged != null)
        {
          DirtyChanged(this, new EventArgs());
        }
      }
    }

    private Stack<UndoItem> UndoList
    {
      [DebuggerStepThrough]
      get { return _undoList; }
    }

    private Stack<RedoItem> RedoList
    {
      [DebuggerStepThrough]
      get { return _redoList; }
    }

    private bool IsUndoing
    {
      [DebuggerStepThrough]
      get { return _isUndoing; }
      [DebuggerStepThrough]
      set { _isUndoing = value; }
    }

    private int BeginUndoChainCount
    {
      [DebuggerStepThrough]
      get { return _beginUndoChainCount; }
      [DebuggerStepThrough]
      set { _beginUndoChainCount = value; }
    }

    internal string[] UndoHistory
    {
      get
      {
        // A Stack enumerates from the most recent item downwards. An EndUndoChain marker raises
        // the level and its BeginUndoChain lowers it, so items are listed only at level zero. For
        // Begin,A,B,End with End on top, End, B and A are skipped and Begin is listed, so a whole
        // chain shows once under its Begin marker's text.
        List<string> undoHistory = new List<string>();

        int nestingLevel = 0;
        //print out the undo history till the last beginUndoChain.
        foreach (UndoItem item in UndoList)
        {
          if (item is EndUndoChain)
          {
            nestingLevel++;
          }

          if (item is BeginUndoChain)
          {
            nestingLevel--;
          }

          if (nestingLevel == 0)
          {
            undoHistory.Add(item.ToString());
          }
        }

        return undoHistory.ToArray();
      }
    }

    internal string[] RedoHistory
    {
      get
      {
        List<string> redoHistory = new List<string>();

        // On the redo stack a chain sits the other way round, Begin on top and End below, so Begin
        // raises the level and End lowers it. Each chain is listed once, as its End marker.
        int nestingLevel = 0;
        foreach (RedoItem item in RedoList)
        {
          if (item is BeginUndoChain)
          {
            nestingLevel++;
          }

          if (item is EndUndoChain)
          {
            nestingLevel--;
          }

          if (nestingLevel == 0)
          {
            redoHistory.Add(item.ToString());
          }
        }
        return redoHistory.ToArray();
      }
    }

    internal Dictionary<string, RunResultInfo> RunResultInfos
    {
      [DebuggerStepThrough]
      get { return _runResultInfos; }
    }
    #endregion

    #region Public Methods

    public void Run()
    {
      // Handlers of ProgramStarting can set Cancel to veto the run; in that case nothing else
      // happens.
      CancelEventArgs e = new CancelEventArgs();
      if (ProgramStarting != null)
      {
        ProgramStarting(this, e);
      }

      if (!e.Cancel)
      {
        IsRunning = true;
        // The runtime log is cleared before each full run, and each run gets a new engine;
        // ProgramStarted is raised only after RunProgram returns.
        Reset();
        Engine = new ProgramEngine(this);
        Engine.RunProgram();
        if (ProgramStarted != null)
        {
          ProgramStarted(this, new EventArgs());
        }
      }
    }

    public void RunFromTask(ITaskCore taskCore)
    {
      CancelEventArgs e = new CancelEventArgs();
      if (ProgramStarting != null)
      {
        ProgramStarting(this, e);
      }

      if (!e.Cancel)
      {
        IsRunning = true;
        // Unlike Run, this path does not call Reset, so entries from earlier runs remain in the
        // runtime log.
        Engine = new ProgramEngine(this);
        Engine.RunProgramFromTask(taskCore);
        if (ProgramStarted != null)
        {
          ProgramStarted(this, new EventArgs());
        }
      }
    }

    public void Stop()
    {
      // Does nothing unless a run is active; IsRunning is cleared before the engine is stopped,
      // and the engine reference is then released.
      if (IsRunning)
      {
        IsRunning = false;
        Engine.StopProgram();
        Engine = null;
        if (ProgramStopped != null)
        {
          ProgramStopped(this, new EventArgs());
        }
      }
    }

    #endregion

    #region Internal Methods

    #region Functions

    internal UserFunction AddFunction(string name, object parent)
    {
      // The new function is created with this program as its owner and goes through AddFunction,
      // so FunctionListChanged is raised.
      UserFunction userFunction = new UserFunction(name, this, null);
      AddFunction(userFunction);
      return userFunction;
    }

    internal void AddFunction(UserFunction function)
    {
      // Names are not checked for uniqueness; GetFunction returns the first case-insensitive
      // match.
      UserFunctionsWritable.Add(function);

      if (FunctionListChanged != null)
      {
        // The new item is at the end of the list, so its index is Count - 1.
        ListChangedEventArgs e = new ListChangedEventArgs(ListChangedType.ItemAdded, (UserFunctionsWritable.Count - 1));
        FunctionListChanged(this, e);
      }
    }

    internal UserFunction RemoveFunction(string name)
    {
      UserFunction userFunction = GetFunction(name);

      if (userFunction != null)
      {
        RemoveFunction(userFunction);
      }
      else
      {
        // Lookup is case-insensitive, and a name that matches nothing throws instead of returning
        // null.
        throw new ArgumentOutOfRangeException("Function with name \"" + name + "\" could not be found.");
      }

      return userFunction;
    }

    internal void RemoveFunction(UserFunction function)
    {
      // The index is read before removal so the event reports the item's former position; a
      // function not in the list still raises the event, with index -1.
      int index = UserFunctionsWritable.IndexOf(function);

      UserFunctionsWritable.Remove(function);

      if (FunctionListChanged != null)
      {
        ListChangedEventArgs e = new ListChangedEventArgs(ListChangedType.ItemDeleted, index);
        FunctionListChanged(this, e);
      }
    }

    internal void RenameFunction(string oldName, string newName)
    {
      // Both the lookup and any later GetFunction call ignore case; the new name is not checked
      // against existing ones.
      UserFunction userFunction = GetFunction(oldName);

      if (userFunction != null)
      {
        userFunction.Name = newName;

        if (FunctionListChanged != null)
        {
          int index = UserFunctionsWritable.IndexOf(userFunction);
          ListChangedEventArgs e = new ListChangedEventArgs(
            ListChangedType.ItemChanged, index);
          FunctionListChanged(this, e);
        }
      }
      else
      {
        throw new ArgumentOutOfRangeException("Function with name \"" + oldName + "\" could not be found.");
      }
    }

    #endregion

    #region Logging

    internal void Log(ITaskCore taskCore, string logText)
    {
      // Adding to the log raises its ListChanged, which RuntimeLog_ListChanged forwards as
      // RuntimeLogChanged.
      LogEntry logEntry = new LogEntry(taskCore, logText);
      RuntimeLog.Add(logEntry);
    }

    #endregion

    #region Undo/Redo

    internal void Undo()
    {
      // Undo is refused while a chain is open, because the top of the stack could be an unfinished
      // group.
      if (BeginUndoChainCount != 0)
      {
        throw new InvalidOperationException(string.Format("The program's BeginUndoChainCount is {0}.  It should always be zero when calling Undo() or Redo().  If it is > 0, then BeginUndoChain() was probably called without a corresponding EndUndoChain() call.  If it is < 0, then EndUndoChain() was probably called without a corresponding BeginUndoChain() call.", BeginUndoChainCount));
      }

      if (UndoList.Count > 0)
      {
        UndoItem undoItem = null;
        try
        {
          IsUndoing = true;
          undoItem = UndoList.Pop();

          // For a chain the End marker, which is also a RedoItem, moves to the redo stack first.
          // Each inner item is then undone by recursion until the Begin marker is on top, and
          // Begin moves last. Begin,A,B,End thus leaves End, B's redo, A's redo and Begin on the
          // redo stack, Begin on top, so Redo meets Begin first. A nested chain is handled whole
          // by the recursive call. If no Begin is found, Peek on the emptied stack throws
          // InvalidOperationException.
          if (undoItem is EndUndoChain)
          {
            RedoItem r = (RedoItem)undoItem;
            r.UndoItem = undoItem;
            RedoList.Push(r);
            while (!(UndoList.Peek() is BeginUndoChain))
            {
              Undo();
            }
            undoItem = UndoList.Pop();

            r = (RedoItem)undoItem;
            r.UndoItem = undoItem;
            RedoList.Push(r);
          }
          else if (!(undoItem is BeginUndoChain))
          {
            // Applying the undo item reverts the change; its paired redo item is linked back to it
            // so Redo can push the same undo item again. A bare BeginUndoChain on top is popped
            // and dropped.
            undoItem.Apply();
            undoItem.RedoItem.UndoItem = undoItem;
            RedoList.Push(undoItem.RedoItem);
          }
        }
        finally
        {
          IsUndoing = false;
        }
      }
    }

    internal void Redo()
    {
      if (BeginUndoChainCount != 0)
      {
        throw new InvalidOperationException(string.Format("The program's BeginUndoChainCount is {0}.  It should always be zero when calling Undo() or Redo().  If it is > 0, then BeginUndoChain() was probably called without a corresponding EndUndoChain() call.  If it is < 0, then EndUndoChain() was probably called without a corresponding BeginUndoChain() call.", BeginUndoChainCount));
      }

      if (RedoList.Count > 0)
      {
        RedoItem redoItem = null;
        try
        {
          IsUndoing = true;
          redoItem = RedoList.Pop();

          // Mirrors Undo: Begin returns to the undo stack first, inner items are redone
          // recursively until End is on top, then End is pushed, which restores the original
          // Begin,...,End order.
          if (redoItem is BeginUndoChain)
          {
            UndoItem u = redoItem;
            u.RedoItem = redoItem;
            UndoList.Push(u);
            while (!(RedoList.Peek() is EndUndoChain))
            {
              Redo();
            }
            redoItem = RedoList.Pop();

            u = redoItem;
            u.RedoItem = redoItem;
            UndoList.Push(u);
          }
          else if (!(redoItem is EndUndoChain))
          {
            redoItem.Apply();
            // Pushes back the undo item that Undo linked to this redo item, rather than creating a
            // new one.
            UndoList.Push(redoItem.UndoItem);
          }
        }
        finally
        {
          IsUndoing = false;
        }
      }
    }
    #endregion

    internal void AddUndoItem(UndoItem item)
    {
      // Items are ignored while suppression is on or a program is running, so runtime changes
      // never enter the history.
      if (!PreventAdditionOfUndoItems && !IsRunning)
      {
        if (!IsUndoing)
        {
          if (UndoList.Count > 0)
          {
            UndoItem topItem = UndoList.Peek();
            // If the very same object is already on top it is popped and pushed again, so repeated
            // reports of one item do not stack up.
            if (topItem.MethodInfo == item.MethodInfo && ReferenceEquals(topItem, item))
            {
              UndoList.Pop();
            }
          }

          UndoList.Push(item);
          // Any new edit clears the redo stack, because those redo items no longer follow from the
          // current state.
          RedoList.Clear();
          Dirty = true;
        }
        else if (IsUndoing)
        {
          IsUndoing = false;
        }
      }
    }

    // don't call this yourself - only call in UndoItem
    internal void BeginUndoChain(string displayText)
    {
      // The marker is pushed directly, without the checks in AddUndoItem, so a chain is opened
      // even while suppression is on or a program is running.
      UndoItem undoItem = new BeginUndoChain(displayText);
      UndoList.Push(undoItem);

      BeginUndoChainCount += 1;
    }
    // don't call this yourself - only call in UndoItem
    internal void EndUndoChain(string displayText)
    {
      // Chains collapse on closing: Begin alone is removed, Begin followed by one item leaves just
      // that item, and anything longer gets an End marker. Begin,A becomes A, while Begin,A,B
      // becomes Begin,A,B,End. The counter drops in all three cases. On an empty stack Peek throws
      // InvalidOperationException.
      if (UndoList.Peek() is BeginUndoChain)
      {
        UndoList.Pop(); // the begin/end chain was empty - clean it out from the list
      }
      else
      {
        UndoItem lastUndoItem = UndoList.Pop();
        if (UndoList.Peek() is BeginUndoChain)
        {
          UndoList.Pop(); // combine the begin chain with this one
          UndoList.Push(lastUndoItem);
        }
        else
        {
          UndoList.Push(lastUndoItem);
          UndoItem undoItem = new EndUndoChain(displayText);
          UndoList.Push(undoItem);
        }
      }
      BeginUndoChainCount -= 1;
    }

    internal void CheckForCircularReference()
    {
      ProgramSnippet.CheckForCircularReference();
    }

    internal ITaskCore GetTask(int taskID)
    {
      return ProgramSnippet.GetTask(taskID);
    }

    internal void EnsureNextTaskIDIsLargeEnough(int taskID)
    {
      // Raises the seed past a given ID so later NextTaskID reads never return it: with a seed of
      // 1 and taskID 7 the seed becomes 8, and a later call with 3 leaves it at 8.
      if (_nextTaskID <= taskID)
      {
        _nextTaskID = taskID + 1;
      }
    }
    #endregion

    #region Private Methods

    private void Reset()
    {
      // Only the runtime log is cleared; variables, functions and undo history are kept.
      RuntimeLog.Clear();
    }

    private UserFunction GetFunction(string name)
    {
      UserFunction userFunction = null;

      foreach (UserFunction function in UserFunctionsWritable)
      {
        // String.Compare with ignoreCase true compares in the current culture; the first match
        // wins, and null is returned if there is none.
        if (String.Compare(function.Name, name, true) == 0)
        {
          userFunction = function;
          break;
        }
      }

      return userFunction;
    }

    private void CommonConstruction()
    {
      // The snippet must exist before InitializeEnvironmentVariables adds to it, and the log is
      // set through the property so its change handler is attached.
      ProgramSnippet = new ProgramSnippet(this, null);
      RuntimeLog = new RuntimeLog();
      InitializeEnvironmentVariables();
    }

    private void InitializeEnvironmentVariables()
    {
      try
      {
        // Suppression stays on for the whole seeding and is cleared in the finally block, even if
        // adding a variable throws.
        PreventAdditionOfUndoItems = true;

        // Each process environment variable whose name passes Variable.IsVariableNameValid becomes
        // a String variable in Environment scope; the others are skipped.
        IDictionary env = System.Environment.GetEnvironmentVariables();
        foreach (DictionaryEntry entry in env)
        {
          bool isVariableNameValid = Variable.IsVariableNameValid((String)entry.Key);
          if (isVariableNameValid)
          {
            Variable variable = new Variable((String)entry.Key, "String", VariableScope.Environment, entry.Value);
            ProgramSnippet.AddVariable(variable);
          }
        }

        // Enum.GetNames and Enum.GetValues list members in the same order, so index i pairs each
        // name with its own value, and every DialogResult member becomes a variable holding that
        // value.
        String[] dialogResultNames = Enum.GetNames(typeof(System.Windows.Forms.DialogResult));
        int[] dialogResultValues = (int[])Enum.GetValues(typeof(System.Windows.Forms.DialogResult));
        for (int i = 0; i < dialogResultNames.Length; i++)
        {
          Variable newVariable = new Variable(dialogResultNames[i], "System.Windows.Forms.DialogResult", VariableScope.Environment, (System.Windows.Forms.DialogResult)dialogResultValues[i]);
          ProgramSnippet.AddVariable(newVariable);
        }

        String[] runResultNames = Enum.GetNames(typeof(RunResult));
        int[] runResultValues = (int[])Enum.GetValues(typeof(RunResult));
        // The loop starts at 1, so the first RunResult name in that order gets no variable.
        for (int i = 1; i < runResultNames.Length; i++)
        {
          Variable newVariable = new Variable(runResultNames[i], "ElbeRix.ScriptStudio.Core.RunResult", VariableScope.Environment, (RunResult)runResultValues[i]);
          ProgramSnippet.AddVariable(newVariable);
        }

        // also define a special variable, Succeeded, mapped to RunResult.SucceededTrue
        Variable succeededVariable = new Variable("Succeeded", "ElbeRix.ScriptStudio.Core.RunResult", VariableScope.Environment, RunResult.SucceededTrue);
        ProgramSnippet.AddVariable(succeededVariable);
      }
      finally
      {
        PreventAdditionOfUndoItems = false;
      }
    }
    #endregion

    #region Event handlers

    private void RuntimeLog_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
    {
      // Only these change types are forwarded, with the log as sender; changes of any other type
      // are dropped.
      switch (e.ListChangedType)
      {
        case ListChangedType.Reset:
        case ListChangedType.ItemAdded:
        case ListChangedType.ItemDeleted:
        case ListChangedType.ItemMoved:
        case ListChangedType.ItemChanged:
          if (RuntimeLogChanged != null)
          {
            RuntimeLogChanged(sender, e);
          }
          break;
      }
    }
    #endregion

    #region Serialization

    protected Program(SerializationInfo info, StreamingContext context)
    {
      // The defaults from CommonConstruction exist first; the stored snippet, functions and log
      // then replace them.
      CommonConstruction();

      String version = info.GetString("ProgramVersion");
      switch (version)
      {
        // Only version "1" is understood; any other value throws SerializationException.
        case "1":
          ProgramSnippet = info.GetValue("ProgramSnippet", typeof(ProgramSnippet)) as ProgramSnippet;
          UserFunctionsWritable = info.GetValue("UserFunctions", typeof(List<UserFunction>)) as List<UserFunction>;
          // Set through the property so the change handler is moved from the default log to the
          // restored one.
          RuntimeLog = (RuntimeLog)info.GetValue("RuntimeLog", typeof(RuntimeLog));
          break;

        default:
          throw new SerializationException("Version not recognized");
      }
      // Seeded again because the restored snippet replaces the one that received the first
      // seeding, so the current process's environment variables are applied after loading.
      InitializeEnvironmentVariables();
    }

    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      ProgramSerialization.HandleStandardSerializationSteps(info, context);
      // The keys written here must match those read by the deserialization constructor, together
      // with the version it accepts.
      info.AddValue("ProgramVersion", _version);
      info.AddValue("ProgramSnippet", ProgramSnippet);

      info.AddValue("UserFunctions", UserFunctionsWritable);

      info.AddValue("RuntimeLog", RuntimeLog);
    }

    /// <summary>
    /// Written as ProgramVersion and checked on load; the constructor switch accepts only this
    /// value.
    /// </summary>
    private const string _version = "1";

    #endregion
  }
}
