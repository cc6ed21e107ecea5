/*
 * Deep-copies an object by binary-serializing it into a memory stream and reading it back, so its
 * whole object graph must be serializable.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace ElbeRix.ScriptStudio.GenericTasks {
	internal class Utility {
		internal static T Clone<T>(T serializableObject) {
			MemoryStream memoryStream = new MemoryStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			binaryFormatter.Serialize(memoryStream, serializableObject);
			memoryStream.Position = 0;
			return (T)binaryFormatter.Deserialize(memoryStream);
		}
	}
}
