/*
 * Saves an object graph to a file with the binary formatter and reads one back as a given type.
 * Reading goes through a nested binder that checks each type name in the stream against a short
 * list before the formatter makes an object of it. Writing uses no such check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace CalveLix.Serializer
{
    class Serializer
    {
        public static void WriteToBinaryFile<T>(string filePath, T objectToWrite, bool append = false)
        {
            // With append, a further graph is added after the existing bytes; otherwise the file
            // is created or emptied first. Reading takes only the first graph from the start of
            // the file.
            using (Stream stream = File.Open(filePath, append ? FileMode.Append : FileMode.Create))
            {
                var binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(stream, objectToWrite);
            }
        }

        public static T ReadFromBinaryFile<T>(string filePath)
        {
            using (Stream stream = File.Open(filePath, FileMode.Open))
            {
                var binaryFormatter = new BinaryFormatter();
                binaryFormatter.Binder = new ProjectTypesBinder();
                return (T)binaryFormatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// A file may only make the program's own types, primitives, strings and the generic
        /// collections of these; any other type stops the reading before an object of it is made.
        /// </summary>
        class ProjectTypesBinder : SerializationBinder
        {
            private static readonly Assembly[] projectAssemblies = { typeof(ProjectData).Assembly, typeof(Evaporators.Pool).Assembly, typeof(Core.Temperature).Assembly };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // The name is resolved together with its assembly. An unknown name gives null and
                // fails the same way as a type that is not allowed.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException("A CalveLix project does not hold the type " + typeName);
                }
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                // Arrays are judged by their element type and generics by each type argument. So a
                // List of int arrays passes: the list itself, then int[], then int as a primitive.
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (type.IsGenericType)
                    return type.Assembly == typeof(List<>).Assembly && type.Namespace == "System.Collections.Generic" && type.GetGenericArguments().All(IsAllowed);
                return type.IsPrimitive || type == typeof(string) || projectAssemblies.Contains(type.Assembly);
            }
        }
    }
}
