/*
 * Serializable kind of study: experimental, calculated or summary, numbered from 1.
 */
using System;

namespace Toolbox.General.Data
{
    [Serializable]
    public enum StudyType { Experimental = 1, Calculated = 2, Summary = 3, }
}
