using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace VelriTra.PopEnhance
{
    /// <summary>
    /// Used to instantiate classes inherited off a certain class.
    /// </summary>
    class PluginLoader
    {
        private Type mType;

        /// <summary>
        /// Creates instances of all the plugins initially within the current assembly.
        /// </summary>
        /// <param name="type">The type of the base class to inherit off.</param>
        /// <returns></returns>
        public object[] CreateInstances(Type type)
        {
            // The type is kept in a field so both LoadTypes overloads can filter on it. Built-in
            // patches come first in the result, followed by those from DLLs.
            mType = type;
            List<object> createdObjects = new List<object>();
            createdObjects.AddRange(LoadTypes(Assembly.GetExecutingAssembly()));
            // The path is relative to the current working directory, not to the executable's
            // folder. If that folder is missing, no plugins are added.
            createdObjects.AddRange(LoadTypes("patches"));
            return createdObjects.ToArray();
        }

        /// <summary>
        /// Loads all types from assemblies in the specified directory.
        /// </summary>
        /// <param name="path">The path to load.</param>
        /// <returns></returns>
        private object[] LoadTypes(string path)
        {
            if (!Directory.Exists(path))
                return new object[] { };

            path = Path.GetFullPath(path);
            List<object> createdObjects = new List<object>();
            string[] files = Directory.GetFiles(path, "*.dll");
            foreach (string file in files)
            {
                // A DLL that fails to load or to list its types is reported and skipped, so the
                // remaining plugins still load.
                try
                {
                    createdObjects.AddRange(LoadTypes(Assembly.LoadFile(file)));
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
            }
            return createdObjects.ToArray();
        }

        /// <summary>
        /// Loads all types from the assembly specified.
        /// </summary>
        /// <param name="assembly">The assembly to load from.</param>
        /// <returns></returns>
        private object[] LoadTypes(Assembly assembly)
        {
            List<object> createdObjects = new List<object>();
            Type[] types = assembly.GetTypes();
            foreach (Type type in types)
            {
                // Only direct subclasses that are public qualify, so a class deriving from another
                // subclass is not picked up. Each one needs a public parameterless constructor for
                // Activator.CreateInstance.
                if (type.BaseType != null && type.BaseType.Equals(mType) && !type.IsNotPublic)
                {
                    object obj = CreateType(type);
                    if (obj != null)
                        createdObjects.Add(obj);
                }
            }
            return createdObjects.ToArray();
        }

        /// <summary>
        /// Creates an instance of the specified type.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private object CreateType(Type type)
        {
            return Activator.CreateInstance(type);
        }
    }
}
