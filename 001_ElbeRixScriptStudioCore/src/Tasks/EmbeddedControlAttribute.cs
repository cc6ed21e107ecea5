/*
 * Declares three metadata attributes: one for classes that names a user-control type, and two for
 * properties. Those give an expression editor's result type and whether an expression override is
 * allowed. Each keeps its constructor argument in a property that can only be set from inside.
 */
using System;

namespace ElbeRix.ScriptStudio.Core.Tasks
{
    /// <summary>
    /// AllowMultiple keeps its default of false, so a class carries at most one of these.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class EmbeddedControlAttribute : Attribute
    {
        private Type _userControlType;
        public Type UserControlType
        {
            get { return _userControlType; }
            private set { _userControlType = value; }
        }

        public EmbeddedControlAttribute(Type userControlType)
        {
            UserControlType = userControlType;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ExpressionEditorResultTypeAttribute : Attribute
    {
        private Type _type;
        public Type Type
        {
            get { return _type; }
            private set { _type = value; }
        }

        public ExpressionEditorResultTypeAttribute(Type resultType)
        {
            Type = resultType;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ExpressionOverrideAllowedAttribute : Attribute
    {
        private bool _allow;
        public bool Allow
        {
            get { return _allow; }
            private set { _allow = value; }
        }

        /// <param name="allow">Should this override be allowed or not?</param>
        public ExpressionOverrideAllowedAttribute(bool allow)
        {
            Allow = allow;
        }
    }
}
