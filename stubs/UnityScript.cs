// Stand-in for the UnityScript/Boo runtime: a small working replacement of the members that
// the decompiled scripts in src/ call, written from those calls alone.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
    public static class Builtins
    {
        // The whole numbers from begin up to, not including, end
        public static IEnumerable<int> range(int begin, int end)
        {
            for (int i = begin; i < end; i++)
            {
                yield return i;
            }
        }
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // == between two untyped values: numbers compare by value, whatever their boxed type
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (Equals(lhs, rhs))
            {
                return true;
            }
            return lhs is IConvertible && rhs is IConvertible && !(lhs is string) && !(rhs is string) && Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
        }

        public static int UnboxInt32(object value)
        {
            return Convert.ToInt32(value);
        }

        // Turns a value into toType through toType's own implicit conversion
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value))
            {
                return value;
            }
            return toType.GetMethod("op_Implicit", new Type[] { value.GetType() }).Invoke(null, new object[] { value });
        }
    }
}

namespace UnityScript.Lang
{
    // UnityScript's untyped array
    public class Array
    {
        private object[] items;

        public Array(params object[] items)
        {
            this.items = items;
        }

        public object this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public static implicit operator Array(System.Array array)
        {
            object[] items = new object[array.Length];
            array.CopyTo(items, 0);
            return new Array(items);
        }

        public override string ToString()
        {
            return string.Join(", ", items);
        }
    }

    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object collection)
        {
            return ((IEnumerable) collection).GetEnumerator();
        }

        // Writes a changed loop variable back into the collection walked; the ranges that the
        // scripts walk are made on the fly and hold nothing to write back into.
        public static void Update(IEnumerator enumerator, object newValue)
        {
        }
    }
}
