using System.Collections.Generic;
using System;
using System.Data.HashFunction.CityHash;
using System.Linq;
using System.Text;

namespace Toolbox.General.Tools
{
    /// <summary>
    /// Toolbox general Hash calculation
    /// </summary>
 public static class ToolboxHashCalculator
 {
        /// <summary>
        /// This function generates Hash of Int32 for specified list of Strings
        /// </summary>
        /// <param name="strings"></param>
        /// <returns></returns>
        public static int CalculateStringsHash (this IEnumerable<string> strings)
        {
            StringBuilder sb = new StringBuilder();
            List<string> stringsList = strings.ToList();
            // Ordinal sorting makes the result independent of input order and culture, so
            // {"b","a"} and {"a","b"} hash alike. Duplicates are kept.
            stringsList.Sort(StringComparer.Ordinal);
            foreach (var smiles in stringsList)
            {
                // No separator is used, so {"ab","c"} and {"a","bc"} produce the same hash.
                sb.Append(smiles);
            }

            // calculate Hash for concatenated SMILES
            CityHashConfig cityConfig = new CityHashConfig()
            {
                HashSizeInBits = 32, // Interested in 32 or 64 or 128
            };

            var hash = CityHashFactory.Instance.Create(cityConfig);
            var hashData = hash.ComputeHash(Encoding.UTF8.GetBytes(sb.ToString())).Hash;
            // Reads the 4-byte hash as an Int32 in machine byte order.
            var hashResult = BitConverter.ToInt32(hashData, 0);
            
            return hashResult;
        }
    }
}
