/*
 * Keeps an ordered list of media strings that may hold duplicates. Items can be added, removed,
 * moved, shuffled and cloned, and the whole list can be saved to or loaded from a file through an
 * IPlaylistFormatter. Of these operations, only the two Remove overloads raise an event:
 * MediaRemoved, carrying the removed indices and items. Clear, Move, Load and Shuffle change the
 * list silently.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace TalviBex.Playlists
{
    public class Playlist
    {

        #region event

        public event PlaylistItemChanged MediaAdded;
        protected void OnMediaAdded(int[] index, string[] media)
        {
            // The delegate is copied to a local so that a handler unsubscribing between the null
            // check and the call cannot leave a null delegate.
            var copy = MediaAdded;
            if (copy != null) copy(this, index, media);
        }

        public event PlaylistItemChanged MediaRemoved;
        protected void OnMediaRemoved(int[] index, string[] media)
        {
            var copy = MediaRemoved;
            if (copy != null) copy(this, index, media);
        }
        #endregion
        
        #region public properties

        public string this[int index]
        {
            get
            {
                // An out-of-range index returns null instead of throwing.
                if (index < 0 || index >= _list.Count) {
                    return null;
                }
                return _list[index];
            }
        }

        public int Count
        {
            get { return _list.Count; }
        }
        #endregion

        #region public methods

        public void Clear()
        {
            if (_list.Count == 0) {
                return;
            }
            _list.Clear();
        }

        public Playlist Clone()
        {
            // Only the strings are copied; subscribers to the events are not carried over to the
            // clone.
            var pl = new Playlist();
            pl.Add(_list.ToArray());
            return pl;
        }

        public void Add(string media)
        {
            _list.Add(media);
        }

        public void Add(IEnumerable<string> media)
        {
            _list.AddRange(media);
        }

        public void Remove(int index, int count = 1)
        {
            if (_list.Count == 0 || index < 0 || index >= _list.Count) {
                return;
            }
            // The count is clamped to the end of the list. With 5 items, Remove(3, 10) removes
            // indices 3 and 4 and reports [3, 4].
            if (index + count > _list.Count) {
                count = _list.Count - index;
            }
            try {
                // The indices and items are captured before RemoveRange because they cannot be
                // read afterwards. The event fires only after the removal succeeds.
                var idx = Enumerable.Range(index, count).ToArray();
                var med = _list.GetRange(index, count).ToArray();
                _list.RemoveRange(index, count);
                OnMediaRemoved(idx, med);
            }
            catch { }
        }

        /// <summary>
        /// Moves an item by offset places; false when either end is out of range.
        /// </summary>
        public bool Move(int index, int offset)
        {
            // Example: with [a,b,c,d], Move(0, 2) removes a to give [b,c,d] and inserts it at 2,
            // giving [b,c,a,d].
            int target = index + offset;
            if (index < 0 || index >= _list.Count || target < 0 || target >= _list.Count) {
                return false;
            }
            var media = _list[index];
            _list.RemoveAt(index);
            _list.Insert(target, media);
            return true;
        }

        public void Remove(string media)
        {
            // IndexOf and List.Remove both act on the first equal entry, so the reported index is
            // the one actually removed.
            var index = _list.IndexOf(media);
            if (index < 0) {
                return;
            }
            if (_list.Remove(media)) {
                OnMediaRemoved(new[] { index }, new[] { media });
            }
        }

        public bool Save(string filename, IPlaylistFormatter formatter, bool overwrite = false)
        {
            return formatter == null ? false : formatter.Export(filename, _list, overwrite);
        }

        public bool Load(string filename, IPlaylistFormatter formatter, bool append = false)
        {
            if (formatter == null || !File.Exists(filename)) {
                return false;
            }
            try {
                var media = formatter.Import(filename).ToList();
                // A load that imports nothing or throws leaves the list as it was.
                if (media.Count == 0) {
                    return false; // failed import or file is empty
                }
                if (!append) {
                    _list.Clear();
                }
                _list.AddRange(media);
            }
            catch {
                return false;
            }
            return true;
        }

        public void Shuffle(string first = null)
        {
            if (_list.Count <= 1) {
                return;
            }
            var rand = new Random();
            // Each position is swapped with a random index anywhere in the list. A new Random is
            // created on every call.
            for (int i = 0; i < _list.Count; i++) {
                swap(i, rand.Next(_list.Count));
            }
            var idx = _list.IndexOf(first);
            // When first is found anywhere past the front, it is swapped to index 0 and the old
            // front item takes its place. A result of 0 means it is already first, and -1 means it
            // is not in the list.
            if (idx > 0) {
                swap(idx, 0);
            }
        }
        #endregion

        #region private members

        /// <summary>
        /// Holds the media strings in play order; null and duplicate entries are accepted by Add.
        /// </summary>
        private List<string> _list = new List<string>();

        #endregion

        #region private methods

        private void swap(int a, int b)
        {
            try {
                var temp = _list[a];
                _list[a] = _list[b];
                _list[b] = temp;
            }
            catch { }
        }

        #endregion
    }
}
