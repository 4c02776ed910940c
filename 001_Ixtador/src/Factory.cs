/*
 * Loads the interop assembly from the directory of the executing assembly, then builds objects and
 * delegates from its types. The static constructor runs before any member is used. Every other
 * wrapper's static field that calls GetType or CreateDelegate depends on that load succeeding.
 */
using System;
using System.Reflection;

namespace Ixtador
{
    internal static class Factory
    {
        static BindingFlags flags = BindingFlags.Static | BindingFlags.Public;

        static Assembly asmMngSrv;

        static Factory()
        {
            string assemblyDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string mngSrvPath = System.IO.Path.Combine(assemblyDirectory, "Ixtador.MngSrv.Interop.dll");
            asmMngSrv = Assembly.LoadFrom(mngSrvPath);
        }

        public static Type GetType(string name)
        {
            // Only types under this namespace prefix are found, and a name with no match yields
            // null.
            return asmMngSrv.GetType("ixtador.mngsrv.impl." + name);
        }

        public static Interface CreateObject<Interface>(Type type, params object[] args)
            where Interface : class
        {
            return Activator.CreateInstance(type, args) as Interface;
        }

        public static Signature CreateDelegate<Signature>(Type type, string name)
            where Signature : class
        {
            MethodInfo method = type.GetMethod(name, flags);
            return Delegate.CreateDelegate(typeof(Signature), method) as Signature;
        }
    }
}
