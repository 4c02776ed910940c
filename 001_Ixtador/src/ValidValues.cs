using System;

namespace Ixtador
{
    /// <summary>
    /// An attribute to inform what values for a property are valid
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class ValidValues : System.Attribute
    {
        /// <summary>
        /// Store the valid data values
        /// </summary>
        private object[] valids_ = null;

        /// <summary>
        /// Constructor for this attribute
        /// </summary>
        /// <param name="input">The variable length list of valid values</param>
        public ValidValues(params object[] input)
        {
            // The params array is kept by reference; no arguments give an empty array, while an
            // explicit null is stored as null.
            this.valids_ = input;
        }

        /// <summary>
        /// Retrieve a collection containing the valid values contained in this attribute
        /// </summary>
        /// <returns></returns>
        public object[] ValidList()
        {
            // Returns the stored array itself, so changes a caller makes to it are seen by later
            // calls.
            return this.valids_;
        }
    }
}
