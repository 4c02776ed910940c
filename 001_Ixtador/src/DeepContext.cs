/*
 * Each instance holds its own parameter context object from the interop assembly and forwards
 * reads, writes and ID setting to it, passing each DataParamType as its ID. GetPrevStepParam reads
 * through the same object as GetParam, and Testing.SetFunctionInstance reaches that object through
 * the internal impl field.
 */
#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using Ixtador.Impl;
using System.Security.Permissions;

#endregion

namespace Ixtador
{
    public class DeepContext
    {
        private static Type functionType = Factory.GetType("DeepContext");

        internal IDeepContext impl;

        public DeepContext()
        {
            impl = Factory.CreateObject<IDeepContext>(functionType, new object[]{});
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

        public void SetID (uint tableId, uint instanceId)
        {
            impl.SetID (tableId, instanceId);
        }
    }
}
