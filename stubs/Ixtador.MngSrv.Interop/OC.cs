// Stand-in for the host's managed server: a document item and its child items, in memory.
using Ixtador;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace ixtador.mngsrv.impl
{
    public class OC : IOC
    {
        private readonly List<IOC> children = new List<IOC>();
        private string value;

        internal OC(string name, object value)
        {
            Name = name;
            SetValue(value);
        }

        internal static OC From(XElement item)
        {
            var oc = new OC((string)item.Attribute("Name"), (string)item.Attribute("Value"));
            oc.children.AddRange(item.Elements("Item").Select(From));
            return oc;
        }

        public string Name { get; }

        public IEnumerable<IOC> Children => children;

        public IOC this[int index] => children[index];

        public IOC this[string subTag] => children.FirstOrDefault(child => child.Name == subTag);

        public object GetValue(Type resultType)
        {
            if (resultType == typeof(object))
                throw new ArgumentException("object can't be the result type", nameof(resultType));
            if (resultType.IsEnum)
                return Enum.Parse(resultType, value);
            return Convert.ChangeType(value, resultType, CultureInfo.InvariantCulture);
        }

        public T GetValue<T>() => (T)GetValue(typeof(T));

        public void SetValue(object value)
        {
            this.value = Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public void SetValue<T>(T value) => SetValue((object)value);

        public void Resize(int count)
        {
            if (count < children.Count)
                children.RemoveRange(count, children.Count - count);
            while (children.Count < count)
                Add();
        }

        public int Add() => Add(null, null);

        public int Add(object value) => Add(null, value);

        public int Add<T>(T value) => Add(null, value);

        public int Add(string field, object value)
        {
            children.Add(new OC(field, value));
            return children.Count - 1;
        }

        public int Add<T>(string field, T value) => Add(field, (object)value);

        public void AddRange(ICollection collection)
        {
            foreach (object item in collection)
                Add(item);
        }

        public void Dispose()
        {
        }
    }
}
