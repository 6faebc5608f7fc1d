/*
 * Serializable substance kinds with explicit numeric values: 0 to 5 run consecutively, the set
 * kinds start at 100, and Other is 255. Renumbering would change what stored values mean.
 */
using System;

namespace Toolbox.General.Chemical
{
    [Serializable]
    public enum SubstanceType // 75 - IUCLID code ss.
    {
        Unknown = 0,
        MonoConstituent = 1,
        MultiConstituent = 2,
        Polymer = 3,
        Uvcb = 4,
        Microorganism = 5, // micoorganism // biotechnological products

        MetaboliteSet = 100,
        TautomericSet = 101,
        Other = 255
    }
}
