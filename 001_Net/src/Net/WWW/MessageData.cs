/*
 * Wraps request arguments in one of two shapes. Data builds a key/value Hashtable from alternating
 * arguments, and DataArray keeps a plain positional array. Each instance fills only the field its
 * factory sets and leaves the other one null. So Get, Add, Set and ToHashTable match Data
 * instances, and the indexer matches DataArray instances.
 */
using System;
using System.Collections;

namespace Net.WWW
{
    public class MessageData
    {
        private Hashtable _table;
        private object[] _argumentArray;

        private MessageData()
        {
        }

        public static MessageData Data(params object[] args)
        {
            return new MessageData
            {
                _table = Hash(args)
            };
        }

        public static MessageData DataArray(params object[] args)
        {
            return new MessageData
            {
                _argumentArray = args
            };
        }

        public Hashtable ToHashTable()
        {
            return _table;
        }

        public object this[int index]
        {
            get
            {
                // An instance built by Data has no array, so indexing it returns null instead of
                // throwing.
                if (_argumentArray == null)
                {
                    return null;
                }

                if (index < 0 || index >= _argumentArray.Length)
                {
                    throw new IndexOutOfRangeException();
                }

                return _argumentArray[index];
            }
        }

        public object Get(object key)
        {
            if (_table.Contains(key))
            {
                return _table[key];
            }

            return null;
        }

        public void Add(string key, object value)
        {
            _table.Add(key, value);
        }

        public void Set(string key, object value)
        {
            _table[key] = value;
        }

        public static Hashtable Hash(params object[] args)
        {
            // A null or odd-length argument list gives an empty table rather than an error. For
            // example, Hash("a", 1, "b") returns an empty Hashtable.
            if (args == null || args.Length % 2 != 0)
            {
                return new Hashtable();
            }

            var hash = new Hashtable(args.Length / 2);

            for (int i = 0; i < args.Length - 1; i += 2)
            {
                // Hashtable.Add throws on a repeated key, so Hash("a", 1, "a", 2) raises an
                // ArgumentException.
                hash.Add(args[i], args[i + 1]);
            }
            return hash;
        }
    }
}
