using System;

namespace Ixtador
{
    /// <summary>
    /// A 2 dimensional function
    /// </summary>
    public interface IFn2D : IDisposable
    {
        /// <summary>
        /// Retrieve the value of this function at the given dependent variable
        /// </summary>
        /// <param name="x">The value of the dependent variable</param>
        /// <returns>The value of the function at the given dependent variable</returns>
        double Calculate(double x);
    }
}
