/*
 * Keeps items under unique non-empty string names in a private Dictionary, reports failed adds and
 * removes as false instead of throwing, and returns null for names it does not hold.
 */
using System.Collections.Generic;
using System.Linq;

namespace BradaRex.WebConfigurator
{
    public class UniqueItemCollection<T> : System.Collections.Generic.IEnumerable<KeyValuePair<string, T>> where T : class
    {
        /// <summary>
        /// A missing key yields null, which the class constraint on T allows; a null key still
        /// reaches Dictionary.ContainsKey, which throws.
        /// </summary>
        public T this[string key] { get { return _item.ContainsKey(key) ? _item[key] : null; } }

        public int Count { get { return _item.Count; } }

        /// <summary>
        /// A snapshot copy; later adds and removes do not alter it.
        /// </summary>
        public string[] KeyList { get { return _item.Keys.ToArray(); } }

        public bool Add(string name, T item)
        {
            if (name == null || name.Length == 0 || item == null || _item.ContainsKey(name)) return false;
            _item.Add(name, item);
            return true;
        }

        public bool Remove(string name)
        {
            if (name == null || name.Length == 0 || !_item.ContainsKey(name)) return false;
            return _item.Remove(name);
        }

        public void Clear() { _item.Clear(); }

        public System.Collections.Generic.IEnumerator<KeyValuePair<string, T>> GetEnumerator()
        {
            return _item.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _item.GetEnumerator();
        }

        private System.Collections.Generic.Dictionary<string, T> _item = new System.Collections.Generic.Dictionary<string, T>();
    }
}
