/*
 * A full raw substance: reference fields plus optional parent ids and a new id. Its composition
 * and data point lists start empty, and IsRoot defaults to true.
 */
using System.Collections.Generic;

namespace Toolbox.General.PGRawRepresntation
{
    public class PGRawSubstance : PGRawSubstanceRef
    {
        public int NewId { get; set; }
        public int? ParentSubstanceId { get; set; }
        public int? NewParentSubstanceId { get; set; }
        public bool IsRoot { get; set; } = true;
        public List<PGRawComposition> Compositions { get; set; } = new List<PGRawComposition>();
        public List<PGRawDataPoint> Data { get; set; } = new List<PGRawDataPoint>();
    }
}
