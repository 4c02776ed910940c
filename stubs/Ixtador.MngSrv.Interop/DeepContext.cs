// Stand-in for the host's managed server: a context on the table row its SetID names.
using Ixtador.Impl;
using System;

namespace ixtador.mngsrv.impl
{
    public class DeepContext : IDeepContext
    {
        private (uint table, uint id)? point;

        private (uint table, uint id) Point => point ?? throw new InvalidOperationException("SetID has not been called");

        public void SetID(uint tableId, uint instanceId)
        {
            point = (tableId, instanceId);
            Testing.CurrentPoint = point;
        }

        public double GetParam(uint param) => Testing.GetParam(Point, param);

        public double GetPrevStepParam(uint param) => Testing.GetPrevStepParam(Point, param);

        public void SetParam(uint param, double value) => Testing.SetParam(Point, param, value);
    }
}
