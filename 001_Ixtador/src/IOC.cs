using System;
using System.Collections;
using System.Collections.Generic;

namespace Ixtador
{
    /// <summary>
    /// A node in a tree of named values; it is disposable, so nodes should be disposed when no
    /// longer needed. Add returns the new child's index, which can be used with this[int]. GetValue
    /// cannot take object as the result type, because an arbitrary object has no marshalling to C#.
    /// </summary>
    public interface IOC : IDisposable
    {
        /// <summary>
        /// Retrieves the name of this IOC.
        /// </summary>
        string Name
        {
            get;
        }
        
        /// <summary>
        /// Returns the value of this IOC node.
        /// </summary>
        /// <param name="resultType">The type to which you wish to convert the return value. Please note that object
        /// cannot be specified as the result type because there is no reasonable way to marshal an arbitrary object to
        /// C#.</param>
        /// <returns>An instance of resultType representing the value of this IOC node.</returns>
        object GetValue (Type resultType);

        /// <summary>
        /// Generic version of GetValue. It is slightly more convenient to use.
        /// </summary>
        T GetValue<T> ();

        /// <summary>
        /// Sets the value of this IOC node.
        /// </summary>
        /// <param name="value">A value to fit into this node.</param>
        void SetValue (object value);

        /// <summary>
        /// Generic version of SetValue. It is slightly more convenient to use.
        /// </summary>
        void SetValue<T>(T value);

        /// <summary>
        /// Resizes this IOC node to contain count children.
        /// </summary>
        /// <param name="count">Number of children this node should have.</param>
        void Resize(int count);

        /// <summary>
        /// Adds a child onto the end of this IOC node's list of children.
        /// </summary>
        /// <returns>The index of the added child.</returns>
        int Add();

        /// <summary>
        /// Adds a child onto the end of this IOC node's list of children and sets its value.
        /// </summary>
        /// <param name="value">A value to fit into this node.</param>
        /// <returns>The index of the added child.</returns>
        int Add(object value);

        /// <summary>
        /// Generic version of Add. It is slightly more convenient to use.
        /// </summary>
        int Add<T>(T value);

        /// <summary>
        /// Adds a field that belongs on this IOC node.
        /// </summary>
        /// <param name="field">The name of the field to add to this node.</param>
        /// <param name="value">A value to fit into this node.</param>
        /// <returns>The index of the added child.</returns>
        int Add(String field, object value);

        /// <summary>
        /// Generic version of Add. It is slightly more convenient to use.
        /// </summary>
        int Add<T>(String field, T value);

        /// <summary>
        /// Adds an array of fields to this IOC node.
        /// </summary>
        void AddRange(ICollection collection);

        /// <summary>
        /// A collection of IOC nodes that are children of this node.
        /// </summary>
        IEnumerable<IOC> Children
        {
            // Children of this node, also reachable by index or by tag through the indexers below.
            get;
        }

        /// <summary>
        /// Retrieves the child of this node with the given index.
        /// </summary>
        /// <param name="index">The index of the child you wish to retrieve.</param>
        /// <returns>The IOC node with the given index.</returns>
        IOC this[int index]
        {
            get;
        }

        /// <summary>
        /// Retrieves a child of this node with the given tag.
        /// </summary>
        IOC this[String subTag]
        {
            get;
        }
    }
}
