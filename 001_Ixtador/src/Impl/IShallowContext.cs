namespace Ixtador.Impl
{
    /// <summary>
    /// Parameter access of a calculation context, by parameter ID.
    /// </summary>
    public interface IShallowContext
    {
        double GetParam(uint param);

        double GetPrevStepParam(uint param);

        void SetParam(uint param, double value);
    }
}
