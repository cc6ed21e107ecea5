/*
 * Names the text encodings a task can pick; WriteFileTask maps each one to a System.Text.Encoding.
 */
namespace ElbeRix.ScriptStudio.GenericTasks
{
    public enum EncodingType
    {
        Default,
        ASCII,
        BigEndianUnicode,
        Unicode,
        UTF32,
        UTF7,
        UTF8
    }
}
