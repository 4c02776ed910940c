/*
 * Reports the current result type and the instance number that goes with it. Type calls a delegate
 * bound to the interop ResultContext type. One shallow context, made once when the class
 * initializes, is shared by every ID call.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Ixtador.Impl;

namespace Ixtador
{
    public static class ResultContext
    {
        private static Type functionType = Factory.GetType("ResultContext");
        private delegate ResultType GetContextType();
        private static GetContextType typeMethod = Factory.CreateDelegate<GetContextType>(functionType, "Type");
        private static Type shallowContextType = Factory.GetType("ShallowContext");
        private static IShallowContext impl = Factory.CreateObject<IShallowContext>(shallowContextType, new object[]{});

        public static ResultType Type()
        {
            return typeMethod();
        }

        public static uint ID()
        {
            uint instanceId = 0u;

            // Only four types map to a parameter, and any other type, such as Time, leaves 0. The
            // double that is read is cast to uint, so 12.0 becomes 12.
            switch (Type())
            {
            case ResultType.Nodes:
              instanceId = (uint)impl.GetParam(DataParamType.eCommonNodeNum.ID);
              break;
            case ResultType.Gauss:
              instanceId = (uint)impl.GetParam(DataParamType.eCommonGaussPointNum.ID);
              break;
            case ResultType.Elements:
                instanceId = (uint)impl.GetParam(DataParamType.eCommonElemNum.ID);
                break;
            case ResultType.ElementNodes:
                instanceId = (uint)impl.GetParam(DataParamType.eCommonElemNodeNum.ID);
                break;
            default:
                break;
            }

            return instanceId;
        }
    }
}
