/*
 * Delegate type for callbacks that receive a Windows Forms control and an integer value.
 */
namespace ElbeRix.ScriptStudio.GenericTasks.Forms
{
    using System.Windows.Forms;


    public delegate void UpdateControlEventHandler(Control control, int value);
}
