/*
 * Internal handler signature for ConnectionCreatedEventArgs, usable only inside this assembly.
 */
namespace ElbeRix.ScriptStudio.Core
{
    internal delegate void ConnectionCreatedEventHandler(object sender, ConnectionCreatedEventArgs e);
}
