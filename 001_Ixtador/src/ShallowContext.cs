/*
 * Each instance gets its own shallow context object from the interop assembly and forwards
 * parameter reads and writes to it, passing each DataParamType as its ID. Unlike DeepContext, it
 * has no way to set table or instance IDs.
 */
#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using Ixtador.Impl;

#endregion

namespace Ixtador
{
    public class ShallowContext
    {
        private static Type functionType = Factory.GetType("ShallowContext");

        internal IShallowContext impl;

        public ShallowContext()
        {
            impl = Factory.CreateObject<IShallowContext>(functionType, new object[]{});
        }

        public double GetParam(DataParamType param)
        {
            return impl.GetParam(param.ID);
        }

        public double GetPrevStepParam(DataParamType param)
        {
            return impl.GetPrevStepParam(param.ID);
        }

        public void SetParam(DataParamType param, double value)
        {
            impl.SetParam(param.ID, value);
        }
    }
}
