using System;

namespace TORBENIX.Basics
{
    /// <summary>
    /// Event arguments carrying one value of the given type.
    /// </summary>
    public class GenericEventArgs<T> : EventArgs
    {
        private T value;

        /// <summary>
        /// Without a value, Value returns default(T), such as null or 0.
        /// </summary>
        public GenericEventArgs()
        {
        }

        public GenericEventArgs(T value)
        {
            this.value = value;
        }

        public T Value
        {
            get { return value; }
        }
    }
}
