using System;

namespace Ixtador
{
    /// <summary>
    /// An attribute used to specify the purpose for a parameter or value in a plugin
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field, Inherited=false, AllowMultiple=false)]
    public sealed class LabelAttribute : System.Attribute
    {
        /// <summary>
        /// Storage for the label to be displayed in the user interface
        /// </summary>
        private string label;

        /// <summary>
        /// Create a new label attribute
        /// </summary>
        /// <param name="label">The label contained in this attribute</param>
        public LabelAttribute(String label)
        {
            // Stored as given, null included; a target carries at most one label, and derived
            // classes do not inherit it.
            this.label = label;
        }

        /// <summary>
        /// Accessor for this attribute's contents
        /// </summary>
        public String Label
        {
            // Read-only, so the label cannot change after the attribute is built.
            get { return label; }
        }
    }
}
