// Stand-in for the host's managed server: a context on the current point.
using Ixtador.Impl;
using System;

namespace ixtador.mngsrv.impl
{
    public class ShallowContext : IShallowContext
    {
        private static (uint table, uint id) Point => Testing.CurrentPoint ?? throw new InvalidOperationException("There is no current point");

        public double GetParam(uint param) => Testing.GetParam(Point, param);

        public double GetPrevStepParam(uint param) => Testing.GetPrevStepParam(Point, param);

        public void SetParam(uint param, double value) => Testing.SetParam(Point, param, value);
    }
}
