/*
 * Buffers distinct strings in a static set and, once more than 100 are held, appends them to a
 * fixed text file and empties the set, even after an IOException.
 */
using System.Collections.Generic;
using System.IO;

namespace RENDALOR.MolGraph.Smart
{
    public static class SmartSave
    {
        private static HashSet<string> _back = new HashSet<string>();

        public static void Save(string smart)
        {
            _back.Add(smart);

            if (_back.Count > 100)
            {
                try
                {
                    File.AppendAllLines(@"D:\WorkFolder\TB4smarts.txt", _back);
                }
                catch (IOException)
                {
                }
                _back.Clear();
            }

        }
    }
}
