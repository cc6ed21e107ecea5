/*
 * Records one undoable action as an object, a method found by reflection and the arguments to
 * pass, so that Apply can replay it later. The constructor resolves the name once. It prefers a
 * property setter, otherwise looks for a method matched by the arguments' runtime types, and
 * throws if neither is found. An UndoItem and a RedoItem can each hold a reference to the other.
 */
using System;
using System.Reflection;

namespace ElbeRix.ScriptStudio.Core.Data
{
    internal class UndoItem
    {
        /// <summary>
        /// The object instance on which the method should be invoked or on 
        /// which the property should be set.
        /// </summary>
        internal object Object
        {
            get { return _object; }
            private set { _object = value; }
        }
        private object _object;

        internal MethodInfo MethodInfo
        {
            get { return _methodInfo; }
            private set { _methodInfo = value; }
        }
        private MethodInfo _methodInfo;

        private object[] Arguments
        {
            get { return _arguments; }
            set { _arguments = value; }
        }
        private object[] _arguments;

        internal string DisplayText
        {
            get { return _displayText; }
            set { _displayText = value; }
        }
        private string _displayText;

        internal RedoItem RedoItem
        {
            get { return _redoItem; }
            set { _redoItem = value; }
        }
        private RedoItem _redoItem;

        /// <summary>
        /// Default constructor.
        /// </summary>
        internal UndoItem()
        { }

        /// <summary>
        /// Example: ("Rename", null, task, "Name", new object[] { "Old" }) finds the Name setter,
        /// and Apply later calls it with "Old"; for an ordinary property the arguments must hold
        /// just the new value. objectInstance must be non-null because its type is read at once.
        /// </summary>
        internal UndoItem(string displayText, RedoItem redoItem,
            object objectInstance, string methodOrPropertyName, object[] arguments)
        {
            DisplayText = displayText;

            Object = objectInstance;
            Arguments = arguments;

            RedoItem = redoItem;

            Type objectType = Object.GetType();

            // First we will check for a matching property setter.
            PropertyInfo propertyInfo = objectType.GetProperty(methodOrPropertyName,
                BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public
                | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
            // A property without any setter leaves MethodInfo null and leads to the exception
            // below, because methods are not searched in that case.
            if (propertyInfo != null)
            {
                MethodInfo setMethodInfo = propertyInfo.GetSetMethod(true);
                if (setMethodInfo != null)
                    MethodInfo = setMethodInfo;
            }
            else
            {
                // Check for a method.
                MethodInfo methodInfo = null;

                Type[] argumentTypes = null;
                // A null arguments array means a lookup by name only, which throws
                // AmbiguousMatchException when the name is overloaded; an empty array instead
                // matches the parameterless overload.
                if (arguments != null)
                {
                    argumentTypes = new System.Type[arguments.Length];
                }
                if (argumentTypes != null)
                {
                    for (int argumentIndex = 0; argumentIndex < arguments.Length; argumentIndex++)
                    {
                        // Every argument must be non-null here, since its runtime type is used to
                        // pick the overload.
                        argumentTypes[argumentIndex] = arguments[argumentIndex].GetType();
                    }

                    methodInfo = objectType.GetMethod(methodOrPropertyName,
                    BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public
                    | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy,
                    null,
                    argumentTypes,
                    null);
                }
                else
                {
                    methodInfo = objectType.GetMethod(methodOrPropertyName,
                    BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public
                    | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
                }

                if (methodInfo != null)
                    MethodInfo = methodInfo;
            }

            // Throw exception if we couldn't find anything.
            if (MethodInfo == null)
            {
                string exceptionMessage =
                    string.Format("Could not find method or property setter named '{0}' in type '{1}'.",
                    methodOrPropertyName, objectType.FullName);
                throw new InvalidOperationException(exceptionMessage);
            }
        }

        internal virtual void Apply()
        {
            // For static members Invoke ignores the stored object; an exception thrown by the
            // target arrives wrapped in a TargetInvocationException.
            MethodInfo.Invoke(Object, Arguments);
        }

        public override string ToString()
        {
            return this.DisplayText;
        }
    }
}
