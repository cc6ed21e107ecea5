/*
 * Event argument classes carry the data for design surface, task, variable and scrolling events.
 * Each keeps its values in private fields set through the constructor, and most properties have
 * private setters, so the values are fixed once the object is built. Variable is the only property
 * that can be set after construction.
 */
using System;
using System.Drawing;
using ElbeRix.ScriptStudio.Core.Tasks;
using ElbeRix.ScriptStudio.Core.Data;
using ElbeRix.ScriptStudio.Core.Expressions;
using ElbeRix.ScriptStudio.Core.Connections;

namespace ElbeRix.ScriptStudio.Core
{
    /// <summary>
    /// Carries how far a task moved as a Point offset, not its new position.
    /// </summary>
    class TaskMovedEventArgs : EventArgs
    {
        private Point _offset;
        internal Point Offset 
        {
            get { return _offset; }
            private set { _offset = value; }
        }

        internal TaskMovedEventArgs(Point offset)
        {
            Offset = offset;
        }
    }

    /// <summary>
    /// Passes the newly created connection through its IConnection interface.
    /// </summary>
    class ConnectionCreatedEventArgs : EventArgs
    {
        private IConnection _connection;
        internal IConnection Connection
        {
            get { return _connection; }
            private set { _connection = value; }
        }

        internal ConnectionCreatedEventArgs(IConnection connection)
        {
            Connection = connection;
        }
    }


    /// <summary>
    /// Describes one property change on a task with its name and both values; the values are
    /// untyped, so handlers must cast based on PropertyName.
    /// </summary>
    public class TaskChangedEventArgs : EventArgs
    {
        private string _propertyName;
        private Object _oldValue;
        private Object _newValue;

        public String PropertyName
        {
            get { return _propertyName; }
            private set { _propertyName = value; }
        }
        public Object OldValue
        {
            get { return _oldValue; }
            private set { _oldValue = value; }
        }
        public Object NewValue
        {
            get { return _newValue; }
            private set { _newValue = value; }
        }

        public TaskChangedEventArgs(String propertyName, Object oldValue, Object newValue)
        {
            PropertyName = propertyName;
            OldValue = oldValue;
            NewValue = newValue;
        }
    }

    public class ProgramSnippetEventArgs : EventArgs
    {
        private ProgramSnippet _parentSnippet;
        public ProgramSnippet ParentSnippet
        {
            get { return _parentSnippet; }
            private set { _parentSnippet = value; }
        }

        public ProgramSnippetEventArgs()
        {
        }
    }


    /// <summary>
    /// The name-and-type constructor leaves Variable null until a handler assigns it through the
    /// public setter.
    /// </summary>
    public class VariableEventArgs : EventArgs
    {
        private Variable _variable;
        private String _variableName;
        private String _dataType;

        public Variable Variable
        {
            get { return _variable; }
            set { _variable = value; }
        }
        public String VariableName
        {
            get { return _variableName; }
            private set { _variableName = value; }
        }
        public String DataType
        {
            get { return _dataType; }
            private set { _dataType = value; }
        }

        public VariableEventArgs(String variableName, String dataType)
        {
            VariableName = variableName;
            DataType = dataType;
        }
        /// <summary>
        /// Copies Name and DataType from the variable right away, so it needs a non-null variable,
        /// and later renames do not change these values.
        /// </summary>
        public VariableEventArgs(Variable variable)
        {
            Variable = variable;
            VariableName = Variable.Name;
            DataType = Variable.DataType;
        }
    }


    /// <summary>
    /// Holds the X and Y coordinates that an auto-scroll request asks the viewport to move to.
    /// </summary>
    public class AutoScrollViewPortEventArgs : EventArgs
    {
        private int _x;
        public int X
        {
            get { return _x; }
            private set { _x = value; }
        }

        private int _y;
        public int Y
        {
            get { return _y; }
            private set { _y = value; }
        }

        public AutoScrollViewPortEventArgs(int x, int y)
        {
            X = x;
            Y = y;
        }

    }


}
