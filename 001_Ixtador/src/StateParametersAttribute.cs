using System;

namespace Ixtador
{
    /// <summary>
    /// An attribute giving the number of state parameters a class uses
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public sealed class StateParametersAttribute : System.Attribute
    {
        private int count;

        public StateParametersAttribute(int count)
        {
            this.count = count;
        }

        /// <summary>
        /// Settable after construction and never range-checked, so zero or negative counts are kept
        /// as given.
        /// </summary>
        public int Count
        {
            get { return count; }
            set { count = value; }
        }
    }
}
