// Stand-in for VectorDraw Professional (not the real library): resource string dictionary, written from the program's calls.
using System;
using System.Collections.Generic;
using System.IO;

namespace VectorDraw.Generics
{
    /// <summary>
    /// Translations of the engine's own strings, read from a UTF-8 text file of "key=value" lines ('#' starts a comment).
    /// A missing file gives an empty dictionary; an unknown key translates to itself.
    /// </summary>
    public partial class GlobalizedDictionary
    {
        readonly Dictionary<string, string> map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>The dictionary in use.</summary>
        public static GlobalizedDictionary Dictionary { get; set; } = new GlobalizedDictionary();
        public GlobalizedDictionary() { }
        public GlobalizedDictionary(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName)) return;
            foreach (string line in File.ReadAllLines(fileName))
            {
                int i = line.IndexOf('=');
                if (i > 0 && !line.StartsWith("#")) map[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
            }
        }
        public string this[string key] => key != null && map.TryGetValue(key, out string v) ? v : key;
        public int Count => map.Count;
    }
}
