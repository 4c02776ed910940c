namespace Ixtador.Impl
{
    /// <summary>
    /// A calculation context that is pointed at a table's instance by SetID.
    /// </summary>
    public interface IDeepContext : IShallowContext
    {
        void SetID(uint tableId, uint instanceId);
    }
}
