/*
 * Pluggable task behaviour. Because it extends ISerializable, implementers must supply
 * GetObjectData and a matching deserialization constructor.
 */
using System.Runtime.Serialization;

namespace ElbeRix.ScriptStudio.Core.Tasks
{
    public interface ITaskImplementation : ISerializable
    {
        void Initialize(ITaskCore taskCore);
        void Run();
        void Reset();
        string TaskTypeName { get; }
        string TreePath { get; }
    }
}
