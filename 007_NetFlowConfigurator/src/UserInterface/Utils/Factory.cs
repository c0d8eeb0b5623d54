/*
 * Creates an instance of T from a type name, optionally followed by a comma and an assembly name,
 * using Activator.CreateInstance with public and non-public constructors and case-insensitive
 * matching, then casts the unwrapped object to T.
 */
using System;
using System.Security.Permissions;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Remoting;

namespace NetFlowConfigurator.UserInterface.Utils
{
    internal class Factory<T>
    {
        #region PRIVATE CONSTANTS
        private const BindingFlags __BINDINGFLAGS = BindingFlags.IgnoreCase |
                                                    BindingFlags.Instance |
                                                    BindingFlags.Public |
                                                    BindingFlags.NonPublic |
                                                    BindingFlags.CreateInstance;
        #endregion

        #region PUBLIC METHODS
        public static T GetInstance(string fullyQualifiedName)
        {
            // Passing null as the params array selects a constructor with no arguments.
            return GetInstance(fullyQualifiedName, null);
        }

        public static T GetInstance(string fullyQualifiedName, params object[] parameters)
        {
            if (String.IsNullOrEmpty(fullyQualifiedName))
                throw new ArgumentException("Entity type could not be null or empty and must be fully qualified", fullyQualifiedName);

            // "Ns.View, Asm" gives type "Ns.View" and assembly "Asm"; parts after a second comma,
            // such as a version, are ignored.
            string[] fullName = fullyQualifiedName.Split(new char[] { ',' });
            string assemblyName = (fullName.Length > 1) ? fullName[1].Trim() : null;
            string typeName = fullName[0].Trim();

            ObjectHandle handler = Activator.CreateInstance(assemblyName, typeName, true, __BINDINGFLAGS, null,
                                                            parameters, null, null, null);
           
            // Throws InvalidCastException when the created object is not a T.
            T result = (T)handler.Unwrap();

            return result;
        }
        #endregion




    }
}
