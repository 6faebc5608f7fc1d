namespace Toolbox.General.PGRawRepresntation.DatabaseStat
{
    public class PGEndpointPath
    {
        public int Id { get; set; }

        /// <summary>
        /// EndpointPath as array of endpoint names according
        /// to established tree hierarchy in endpoint level.
        /// </summary>
        public string[] Path { get; set; }

        /// <summary>
        /// Nullable, so an endpoint path may have no NewId.
        /// </summary>
        public int? NewId { get; set; }
    }
}
