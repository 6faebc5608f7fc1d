/*
 * Serializable CAS-to-SMILES relation level; values are not consecutive, and High is 100000.
 */
using System;

namespace Toolbox.General.Server
{
    [Serializable]
    public enum CasSmiRelation { None = 0, Low = 1, Moderate = 3, High = 100000 }
}
