/*
 * Looks up values by name on the interop Document type. Each of the three delegates is bound once,
 * when the class initializes, to a public static method of that type. A method name that cannot be
 * bound therefore fails as a type initialization error on first use of the class, not when the
 * lookup is called.
 */
#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace Ixtador
{
    public static class Document
    {
        private static Type documentType = Factory.GetType("Document");
        private delegate string FnGetType(string name);
        private delegate IOC FnGetOC(string name);
        private delegate IFn2D FnGetIFn2D(string name);

        private static FnGetType fnGet = Factory.CreateDelegate<FnGetType>(documentType, "Get");
        private static FnGetOC fnGetOC = Factory.CreateDelegate<FnGetOC>(documentType, "GetOC");
        private static FnGetIFn2D fnGetFunction2D = Factory.CreateDelegate<FnGetIFn2D>(documentType, "GetFunction2D");

        public static string Get(string name)
        {
            return fnGet(name);
        }

        public static IOC GetOC(string name)
        {
            return fnGetOC(name);
        }

        public static IFn2D GetFunction2D(string name)
        {
            return fnGetFunction2D(name);
        }
    }
}
