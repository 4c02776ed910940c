using System;

namespace Ixtador.Impl
{
    /// <summary>
    /// A table of the host's server, keyed by instance ID, one column per parameter ID.
    /// </summary>
    public interface IDataTable
    {
        double Get(uint id, uint param);

        IntPtr RawAddress();
    }
}
