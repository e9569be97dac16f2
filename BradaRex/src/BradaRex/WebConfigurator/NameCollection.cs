/*
 * Keeps an ordered list of distinct strings. Add refuses a name that is already present, and
 * Remove reports whether it found the name. The indexer, Count, NameList and both enumerators all
 * read the same backing list in insertion order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BradaRex.WebConfigurator
{
    public class NameCollection: IEnumerable<string>
    {
        /// <summary>
        /// Names stay unique only because Add checks Contains first. That check uses default string
        /// equality, so it is case-sensitive, and a null name can be stored once.
        /// </summary>
        List<string> _item = new List<string>();

        public string this[int index]
        {
            get
            {
                return _item[index];
            }
        }
        public int Count
        {
            get
            {
                return _item.Count;
            }
        }
        public string[] NameList
        {
            get
            {
                // NameList returns a new array on each call, so a caller can change it without
                // affecting the collection.
                return _item.ToArray();
            }
        }
        public bool Add(string name)
        {
            if (_item.Contains(name))
            {
                return false;
            }
            _item.Add(name);
            return true;
        }
        public bool Remove(string name)
        {
            if (_item.Contains(name))
            {
                // List.Remove drops only the first match, but since Add keeps names unique there
                // is only ever one.
                _item.Remove(name);
                return true;
            }
            return false;
        }
        public void Clear()
        {
            _item.Clear();
        }

        public IEnumerator<string> GetEnumerator()
        {
            return _item.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _item.GetEnumerator();
        }
    }
}
