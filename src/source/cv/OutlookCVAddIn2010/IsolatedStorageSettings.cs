/*
 * Exposes the user's isolated storage for this assembly as a string dictionary, with one file per
 * key whose first line is the value. The store is opened once in a static field. If that fails,
 * its message is kept in Error, Initialised turns false and the store is null, so callers must
 * check Initialised (as HistoryModel.Available does) before using any instance member.
 * ApplicationSettings hands out a new wrapper each time, but every wrapper shares the one static
 * store and sees the same files.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.IO;
using System.Linq;
using System;

namespace OutlookCVAddIn2010
{
    public class IsolatedStorageSettings : IDictionary<string, string>
    {
        private static IsolatedStorageFile storage = Initialise();
        /// <summary>
        /// Has no initializer, so the message written by Initialise while storage is being
        /// initialized is not overwritten afterwards.
        /// </summary>
        private static string error;
        
        public static IsolatedStorageFile Initialise()
        {
            try
            {
                return IsolatedStorageFile.GetUserStoreForAssembly();
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            return null;
        }

        public static IsolatedStorageSettings ApplicationSettings
        {
            get
            {
                return new IsolatedStorageSettings();
            }
        }

        public static bool Initialised
        {
            get
            {
                return error == null;
            }
        }

        public static string Error
        {
            get
            {
                return error;
            }
        }

        public void Add(string key, string value)
        {
            this[key] = value;
        }


        /// <summary>
        /// A key is present exactly when a file of that name exists at the store's root.
        /// </summary>
        public bool ContainsKey(string key)
        {
            return storage.FileExists(key);
        }

        public ICollection<string> Keys
        {
            get 
            {
                return storage.GetFileNames();
            }
        }

        /// <summary>
        /// Any failure, including a missing key, returns false instead of throwing.
        /// </summary>
        public bool Remove(string key)
        {
            try
            {
                storage.DeleteFile(key);
                return true;
            }
            catch { }
            return false;
        }

        public bool TryGetValue(string key, out string value)
        {
            var contains = this.ContainsKey(key);
            value = contains ? this[key] : null;
            return contains;
        }

        public ICollection<string> Values
        {
            get 
            {
                List<string> keys = new List<string>(Keys);
                return keys.ConvertAll<string>(delegate(string x) { return this[x]; });
            }
        }

        public string this[string key]
        {
            get
            {
                // Opening a missing key fails, so check ContainsKey first; only the first line of
                // the file is returned.
                IsolatedStorageFileStream isfs = storage.OpenFile(key, FileMode.Open);
                StreamReader sr = new StreamReader(isfs);
                string line = sr.ReadLine();
                sr.Close();
                isfs.Close();
                return line;
            }
            set
            {
                // OpenOrCreate does not truncate, so a shorter value leaves older bytes after its
                // line break: writing "ab" over "abcdef" leaves "ab", a line break, then "ef" and
                // the old line break. The getter reads only the first line, so it still returns
                // "ab"; getter and setter must change together.
                IsolatedStorageFileStream isfs = storage.OpenFile(key, FileMode.OpenOrCreate);
                StreamWriter sw = new StreamWriter(isfs);
                sw.WriteLine(value);
                sw.Close();
                isfs.Close();
            }
        }

        public void Add(KeyValuePair<string, string> item)
        {
            this[item.Key] = item.Value;
        }

        public void Clear()
        {
            Keys.ToList().ForEach(x => this.Remove(x));
        }

        public bool Contains(KeyValuePair<string, string> item)
        {
            return ContainsKey(item.Key) && this[item.Key] == item.Value;
        }

        /// <summary>
        /// Reads every key in turn; the array must have room from arrayIndex for Count pairs.
        /// </summary>
        public void CopyTo(KeyValuePair<string, string>[] array, int arrayIndex)
        {
            foreach (var pair in this)
            {
                array[arrayIndex++] = pair;
            }
        }

        public int Count
        {
            get 
            {
                return this.Keys.Count;
            }
        }

        public bool IsReadOnly
        {
            get 
            {
                return false;
            }
        }

        public bool Remove(KeyValuePair<string, string> item)
        {
            var contains = Contains(item);
            if (contains)
            {
                Remove(item.Key);
            }
            return contains;
        }

        #region IEnumerable<KeyValuePair<string,string>> Members

        /// <summary>
        /// Each value is read from its file only when the enumeration reaches that key.
        /// </summary>
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            foreach (var key in Keys)
            {
                yield return new KeyValuePair<string, string>(key, this[key]);
            }
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
    }
}
