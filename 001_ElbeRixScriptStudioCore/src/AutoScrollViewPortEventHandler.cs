/*
 * Signature for handlers receiving AutoScrollViewPortEventArgs, with the raising object as sender.
 */
namespace ElbeRix.ScriptStudio.Core
{
    public delegate void AutoScrollViewPortEventHandler(object sender, AutoScrollViewPortEventArgs e);
}
