/*
 * Bit flags that combine variable scopes in one value.
 */
using System;

namespace ElbeRix.ScriptStudio.Core
{
    [Flags]
    public enum VariableScopes
    {
        None = 0,
        Local = 1,
        HigherLevel = 2,
        Environment = 4,
        CommandLine = 8,
        /// <summary>
        /// Writable is 3 and ReadOnly is 12. Together they make All, which is 15.
        /// </summary>
        Writable = Local | HigherLevel,
        ReadOnly = Environment | CommandLine,
        All = Local | HigherLevel | Environment | CommandLine
    }
}
