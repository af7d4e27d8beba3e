/*
 * Loads in three steps: BeginLoadAppend clears the rows, each LoadFromAssetPath parses one text
 * asset and appends its rows, and EndLoadAppend marks the table loaded and calls OnDataLoaded,
 * where subclasses build their indexes. An index maps a field's value to its rows in file order
 * and changes only when RebuildIndexField runs, so lookups reflect the rows as they were at that
 * call.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using FileHelpers;
using UnityEngine;

namespace GFramework
{
    /// <summary>
    /// Rows of TRecord read with FileHelpers from the text assets under Resources, with lookups by
    /// the value of a field (an index is built by RebuildIndexField).
    /// </summary>
    public class GConfigDataTable<TRecord> : IConfigDataTable where TRecord : class
    {
        private string name;
        protected List<TRecord> records = new List<TRecord>();
        public bool isLoaded;
        /// <summary>
        /// Keyed by field name; each value is a Dictionary&lt;K, List&lt;TRecord&gt;&gt;, and
        /// lookups must use the same K that RebuildIndexField was given.
        /// </summary>
        private Dictionary<string, IDictionary> indexes = new Dictionary<string, IDictionary>();

        public GConfigDataTable(string _name)
        {
            name = _name;
        }

        public string GetName()
        {
            return name;
        }

        public void BeginLoadAppend()
        {
            isLoaded = false;
            records.Clear();
        }

        public void LoadFromAssetPath(string path)
        {
            // The path is relative to a Resources folder and has no file extension.
            TextAsset asset = (TextAsset)Resources.Load(path, typeof(TextAsset));
            if (asset == null)
            {
                throw new System.IO.FileNotFoundException("No config asset at " + path);
            }
            FileHelperEngine<TRecord> engine = new FileHelperEngine<TRecord>();
            // Rows are appended, so several assets loaded between Begin and End form one table.
            records.AddRange(engine.ReadString(asset.text));
        }

        public void EndLoadAppend()
        {
            isLoaded = true;
            OnDataLoaded();
        }

        protected virtual void OnDataLoaded()
        {
        }

        protected void RebuildIndexField<K>(string fieldName)
        {
            FieldInfo field = typeof(TRecord).GetField(fieldName);
            Dictionary<K, List<TRecord>> index = new Dictionary<K, List<TRecord>>();
            foreach (TRecord record in records)
            {
                // The cast unboxes the field's value, so K must be the field's exact type, such as
                // int for an int field.
                K key = (K)field.GetValue(record);
                if (!index.ContainsKey(key))
                {
                    index[key] = new List<TRecord>();
                }
                index[key].Add(record);
            }
            // Replaces any earlier index of that field, so a reload leaves no rows of the previous
            // load in it.
            indexes[fieldName] = index;
        }

        /// <summary>
        /// The records whose field holds that key, in file order; an empty list when none does.
        /// </summary>
        protected List<TRecord> FindRecordsByIndex<K>(string fieldName, K key)
        {
            // RebuildIndexField must have run for fieldName; otherwise this lookup throws
            // KeyNotFoundException.
            Dictionary<K, List<TRecord>> index = (Dictionary<K, List<TRecord>>)indexes[fieldName];
            List<TRecord> found;
            // A null key gets an empty list, since the dictionary does not take null keys.
            if (key != null && index.TryGetValue(key, out found))
            {
                return found;
            }
            return new List<TRecord>();
        }

        protected TRecord FindRecordByIndex<K>(string fieldName, K key)
        {
            List<TRecord> found = FindRecordsByIndex<K>(fieldName, key);
            // With duplicate keys the first row in file order wins.
            return found.Count > 0 ? found[0] : null;
        }
    }
}
