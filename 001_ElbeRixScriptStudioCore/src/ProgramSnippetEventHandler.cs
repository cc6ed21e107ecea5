/*
 * Handler signature for events carrying ProgramSnippetEventArgs, with the sender first.
 */
namespace ElbeRix.ScriptStudio.Core
{
    public delegate void ProgramSnippetEventHandler(object sender, ProgramSnippetEventArgs e);
}
