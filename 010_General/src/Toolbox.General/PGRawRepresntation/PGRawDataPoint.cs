/*
 * One raw measurement: optional mean, minimum and maximum values, each with its own integer
 * qualifier. It also holds unit, descriptor and metadata text, plus keys to an endpoint path and
 * an optional test material.
 */
namespace Toolbox.General.PGRawRepresntation
{
    public class PGRawDataPoint
    {
        public double? MeanData { get; set; }
        public double? MinData { get; set; }
        public double? MaxData { get; set; }
        public int MeanQualifier { get; set; }
        public int MinQualifier { get; set; }
        public int MaxQualifier { get; set; }
        public bool SameTestMaterial { get; set; }
        public string StudyType { get; set; }
        public string Unit { get; set; }
        public int EndpointPathId { get; set; }
        public string MetaData { get; set; }
        public string Descriptor { get; set; }
        public string Searchabledata { get; set; }
        public string IuclidId { get; set; }
        public int? TestMaterialId { get; set; }
    }

    /// <summary>
    /// Has no members.
    /// </summary>
    public class PGRawEndpointDataAsJson
    {
        
    }
}
