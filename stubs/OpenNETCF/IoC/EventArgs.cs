// Stands in for OpenNETCF.IoC's event argument classes carrying one value.
using System;
using System.ComponentModel;

namespace OpenNETCF.IoC
{
    public class GenericEventArgs<T> : EventArgs
    {
        public GenericEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; set; }
    }

    public class GenericCancelEventArgs<T> : CancelEventArgs
    {
        public GenericCancelEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; set; }
    }

    public class DataEventArgs<T> : EventArgs
    {
        public DataEventArgs(T data)
        {
            Data = data;
        }

        public T Data { get; private set; }
    }
}
