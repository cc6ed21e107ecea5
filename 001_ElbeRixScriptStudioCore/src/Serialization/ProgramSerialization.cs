/*
 * Reads and writes programs and user functions as BinaryFormatter streams, and deep-copies objects
 * by serializing them in memory. Loading limits deserialization to program types through
 * ProgramTypesBinder, shows a message box for common failures and rethrows them; the loaded object
 * is then initialized against its program. Saving writes a ".tmp" sibling first and copies it over
 * the target once the write is done and the user has agreed to overwrite a read-only file. Save
 * reports errors in a message box instead of throwing.
 */
using ElbeRix.ScriptStudio.Core.Data;
using ElbeRix.ScriptStudio.Core.Tasks;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace ElbeRix.ScriptStudio.Core.Serialization
{
    internal static class ProgramSerialization
    {
        internal static Program LoadProgram(string filename)
        {
            Program program = Load<Program>(filename);
            // The snippet is initialized with its owning program before the program is returned.
            program.ProgramSnippet.Initialize(program);
            return program;
        }

        internal static UserFunction LoadUserFunction(string filename, Program parentProgram)
        {
            UserFunction userFunction = Load<UserFunction>(filename);
            // The function is initialized and registered only after a successful load; a load
            // failure throws before either step.
            userFunction.Initialize(parentProgram);
            parentProgram.AddFunction(userFunction);
            return userFunction;
        }

        /// <summary>
        /// Default load function...
        /// </summary>
        internal static T Load<T>(string filename)
		{
            FileStream fs = null;
			T data;

			BinaryFormatter bFormat = null;

			try 
			{
				// If opening fails, fs stays null, so the not-found handlers below show no message
				// and only rethrow.
				fs = new FileStream(filename, FileMode.Open, FileAccess.Read);					
			
				bFormat = new BinaryFormatter();
				// Assemblies are matched by simple name rather than by full version.
				bFormat.AssemblyFormat = FormatterAssemblyStyle.Simple;
				// A file may come from anyone, so only the types a program is made of are read.
				bFormat.Binder = new ProgramTypesBinder();
				data = (T) bFormat.Deserialize(fs);
			}
			catch (SerializationException e)
			{
				if (fs != null)
				{
					MessageBox.Show(string.Format("Error reading file {0}:  {1}", fs.Name, e.Message));
				}

				throw;
			}
			catch (FileNotFoundException)
			{
				if (fs != null)
				{
					MessageBox.Show("File \"" + fs.Name + "\" not found.");
				}

				throw;
			}
			catch (DirectoryNotFoundException)
			{
				if (fs != null)
				{
					MessageBox.Show("File \"" + fs.Name + "\" not found.");
				}

				throw;
			}
			catch (TargetInvocationException e)
			{
				// The inner exception carries the failure raised inside the invoked member, so its
				// type and message are shown.
				MessageBox.Show(
					string.Format("TargetInvocationException:  {0}\nInnerException Type:  {1}\nInnerException Message:  {2}", 
					e.Message, 
					e.InnerException.GetType().ToString(),
					e.InnerException.Message)
				);

				throw;
			}
			finally 
			{
                if (fs != null)
                {
				    // Closes the file on every path, including the rethrows.
				    fs.Close();
                }
			}

			return data;
		}

		internal static void SaveProgram(Program program, string filename)
		{
			// Dirty is cleared only when the save went through; a cancelled or failed save leaves
			// it set.
			bool successful = Save(program, filename);
			if(successful == true)
			{
				program.Dirty = false;
			}
        }

        internal static void SaveUserFunction(UserFunction userFunction, string filename)
        {
            // The result is ignored because any failure has already been shown to the user.
            Save(userFunction, filename);
        }

        /// <summary>
        /// Default save function...
        /// </summary>
        internal static bool Save<T>(T data, string filename)
		{
            bool savedSucceeded = false;

            try
			{
				// For example, saving to "a.prg" first writes "a.prg.tmp".
				string tempFilename = filename + ".tmp";
				string actualFilename = filename;

				// temp file: will be our temp file and will only replace the real file if this operation goes well...
				FileStream fs = new FileStream(tempFilename, FileMode.OpenOrCreate);
				
				BinaryFormatter bFormat = new BinaryFormatter();
				bFormat.AssemblyFormat = FormatterAssemblyStyle.Simple;
				try
				{
					bFormat.Serialize(fs, data);
				}
				finally
				{
					// The stream is closed before the copy below reads the temp file.
					fs.Close();
				}
				
				bool fileExists = File.Exists(actualFilename);
				bool doTheSave = true;

				if(fileExists == true)
				{
					FileInfo info = new FileInfo(filename);
					if(info.IsReadOnly == true)
					{
						// Answering No leaves both the existing file and the ".tmp" file in place,
						// and Save returns false.
						DialogResult result = MessageBox.Show(
							"The file you are saving already exists and is marked read-only.  Do you want to overwrite it?\n\n   Click 'Yes' to make the file writable and then save over it.\nClick 'No' to cancel the save operation.", 
							"Overwrite?", 
							MessageBoxButtons.YesNo, 
							MessageBoxIcon.Exclamation);

						if(result == DialogResult.No)
						{
							doTheSave = false;
						}
						else
						{
							info.IsReadOnly = false;
						}
					}

					if(doTheSave == true)
					{
						// Deleted first because File.Copy with two arguments throws when the
						// destination exists.
						File.Delete(actualFilename);
					}
				}
		
				if(doTheSave == true)
				{	
					File.Copy(tempFilename, actualFilename);
					File.Delete(tempFilename);

                    savedSucceeded = true;
				}
			}
			catch(Exception e)
			{
				// Any failure, from serialization through the copy, ends here, and the method
				// returns false.
				MessageBox.Show("Save file failed with the following error message:\n\n" + e.Message, "Save File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

            return savedSucceeded;
		}

        /// <summary>
        /// Calls each task's own Clone and keeps the list order.
        /// </summary>
        internal static List<TaskCore> Clone(List<TaskCore> tasks)
        {   
            List<TaskCore> clonedTasks = new List<TaskCore>();
            foreach (TaskCore task in tasks)
            {
                TaskCore clonedTask = task.Clone();
                clonedTasks.Add(clonedTask);
            }
            return clonedTasks;
        }

        /// <summary>
        /// Round-trips through a memory stream with no binder set, giving a deep copy of whatever
        /// the object graph serializes.
        /// </summary>
        internal static T Clone<T>(T serializableObject)
        {
            MemoryStream stream = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, serializableObject);
            stream.Position = 0;

            T resultObject = (T)formatter.Deserialize(stream);
            return resultObject;
        }

        /// <summary>
        /// Binds the types of this program, of the task assemblies built on it and the plain data
        /// they hold (enums, primitives, lists, points, type names); any other type in a file is
        /// refused before it is made.
        /// </summary>
        private sealed class ProgramTypesBinder : SerializationBinder
        {
            /// <summary>
            /// Generic types appear as open definitions such as List&lt;&gt;, because IsProgramType
            /// compares the definition after checking the type arguments. The holder type is what
            /// the formatter uses to write Type objects.
            /// </summary>
            private static readonly Type[] PlainTypes = new Type[]
            {
                typeof(string), typeof(decimal), typeof(DateTime), typeof(TimeSpan), typeof(Guid),
                typeof(List<>), typeof(System.ComponentModel.BindingList<>),
                typeof(System.Drawing.Point), typeof(System.Drawing.PointF), typeof(System.Drawing.Size), typeof(System.Drawing.SizeF),
                Type.GetType("System.UnitySerializationHolder")
            };

            /// <summary>
            /// Resolves the name as "type, assembly" and throws before any object of a refused type
            /// is created.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type != null && !IsProgramType(type))
                {
                    throw new SerializationException(string.Format("The type '{0}' is not part of a program.", typeName));
                }
                return type;
            }

            /// <summary>
            /// Arrays are judged by their element type, and generics by every argument and then
            /// their definition. A type also passes if its assembly is this one or references it by
            /// name. Example: List&lt;int&gt; passes, since int is primitive and List&lt;&gt; is
            /// listed. Dictionary&lt;string,int&gt; is refused, since Dictionary&lt;,&gt; is
            /// neither listed nor in an assembly tied to this one.
            /// </summary>
            private static bool IsProgramType(Type type)
            {
                if (type.IsArray)
                {
                    return IsProgramType(type.GetElementType());
                }
                if (type.IsGenericType)
                {
                    foreach (Type argument in type.GetGenericArguments())
                    {
                        if (!IsProgramType(argument))
                        {
                            return false;
                        }
                    }
                    type = type.GetGenericTypeDefinition();
                }
                Assembly core = typeof(ProgramSerialization).Assembly;
                return type.IsEnum || type.IsPrimitive || Array.IndexOf(PlainTypes, type) >= 0 || type.Assembly == core ||
                    Array.Exists(type.Assembly.GetReferencedAssemblies(), name => name.Name == core.GetName().Name);
            }
        }

		internal static void HandleStandardSerializationSteps(SerializationInfo info, StreamingContext context)
		{	
		}
	}
}
