/*
 * Static helpers for the script designer: testing whether a task is a container, and finding the
 * first selected task in the active window. They also locate the snippet that holds a user
 * function's container and map enum values to and from DescriptionAttribute text. The enum helpers
 * build on Description(Enum), which falls back to the member name.
 */
using System;
using System.Windows.Forms;
using ElbeRix.ScriptStudio.Core.Design;
using ElbeRix.ScriptStudio.Core.Tasks;
using ElbeRix.ScriptStudio.Core.Data;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Reflection;
using System.Collections.Generic;
using ElbeRix.ScriptStudio.Core.Navigation;

namespace ElbeRix.ScriptStudio.Core
{
    public static class Utility
    {
        internal static bool IsTaskAContainerTask(Tasks.ITaskCore task)
        {
            // A task that is not a TaskCore makes the as-cast yield null, and the property access
            // then throws NullReferenceException.
            return (task as TaskCore).IsContainerTask;
        }

        /// <summary>
        /// Follows the chain: active form, its Owner, that form's active MDI child, the child's
        /// first control as a DesignSurface, its contained surface, then the first selected
        /// control. Any missing link yields null, so a result comes only when the active form is
        /// owned by the MDI container.
        /// </summary>
        public static ITaskCore GetFirstSelectedTaskCore()
        {
            ITaskCore result = null;
            Form mainForm = null;
            Form activeMdiContainer = null;
            Control activeMdiChild = null;
            DesignSurface activeDesignSurface = null;
            ContainedDesignSurface containedDesignSurface = null;

            mainForm = System.Windows.Forms.Form.ActiveForm;
            if (mainForm != null)
            {
                // Get the active MDI Container
                activeMdiContainer = mainForm.Owner;
            }

            if (activeMdiContainer != null)
            {
                // Get the active MDI Child window
                activeMdiChild = activeMdiContainer.ActiveMdiChild;
            }

            if (activeMdiChild != null && activeMdiChild.Controls.Count > 0)
            {
                activeDesignSurface = activeMdiChild.Controls[0] as DesignSurface;
            }

            if (activeDesignSurface != null)
            {
                containedDesignSurface = activeDesignSurface.ContainedDesignSurface;
            }

            if (containedDesignSurface != null && containedDesignSurface.SelectedControls.Count > 0)
            {
                TaskControl taskControl = containedDesignSurface.SelectedControls[0];
                result = taskControl.TaskCore;
            }

            return result;
        }

        /// <summary>
        /// Depth-first search for the snippet that directly holds the container task whose
        /// ChildSnippet is the function; the first match ends every loop, and null means none was
        /// found.
        /// </summary>
        internal static IProgramSnippet GetParentSnippetFromUserFunction(IProgramSnippet snippet, UserFunction function)
        {
            IProgramSnippet result = null;

            foreach (ITaskCore taskCore in snippet.Tasks)
            {
                TaskCore taskC = (TaskCore)taskCore;
                ContainerTaskCore containerTaskCore = taskC as ContainerTaskCore;
                if (containerTaskCore != null && containerTaskCore.ChildSnippet == function)
                {
                    result = snippet;
                }
                else if (containerTaskCore != null)
                {
                    result = GetParentSnippetFromUserFunction(containerTaskCore.ChildSnippet, function);
                }

                if (result != null) break;
            }

            return result;
        }

        public static class Enums
        {
            public static string Description(Enum en)
            {
                if (en == null)
                    throw new ArgumentNullException("en");
                // Preset to the name so that members without a DescriptionAttribute, or values
                // whose text names no single member such as an undefined number, return that text.
                string result = en.ToString();

                MemberInfo[] memInfo = en.GetType().GetMember(en.ToString());

                if (memInfo != null && memInfo.Length > 0)
                {
                    object[] attrs = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);

                    if (attrs != null && attrs.Length > 0)
                        result = ((DescriptionAttribute)attrs[0]).Description;
                }

                return result;
            }

            public static string Description(Type enumType, object value)
            {
                string result = string.Empty;

                // Undefined values give an empty string; for defined ones the loop finds the
                // matching member by name to get it as an Enum.
                if (Enum.IsDefined(enumType, value))
                {
                    Array values = Enum.GetValues(enumType);

                    foreach (Enum currentValue in values)
                    {
                        if (string.Compare(currentValue.ToString(), Enum.GetName(enumType, value)) == 0)
                        {
                            result = Description(currentValue);
                            break;
                        }
                    }
                }

                return result;
            }

            public static Array GetValuesFromDescription(Type enumType, string description)
            {
                return GetValuesFromDescription(enumType, description, false);
            }

            /// <summary>
            /// Returns every member whose description equals the text, so shared descriptions give
            /// several values, and an empty array when none match. Since Description falls back to
            /// names, undescribed members match by name.
            /// </summary>
            public static Array GetValuesFromDescription(Type enumType, string description, bool ignoreCase)
            {
                if (description == null)
                    throw new ArgumentNullException("description");

                if (description.Length == 0)
                    throw new ArgumentOutOfRangeException("description", "You cannot pass an empty string for the description parameter.");

                Array values = Enum.GetValues(enumType);
                List<Enum> results = new List<Enum>();
                string currentDescription;

                foreach (Enum currentValue in values)
                {
                    currentDescription = Description(currentValue);

                    if (!string.IsNullOrEmpty(currentDescription))
                    {
                        // ignoreCase selects a case-insensitive comparison; the shorter overload
                        // compares with case.
                        if (string.Compare(currentDescription, description, ignoreCase) == 0)
                        {
                            results.Add(currentValue);
                        }
                    }
                }

                return results.ToArray();
            }
        }
    }
}
