/*
 * Describes a data source as plain text fields plus an integer quality, a database flag and an
 * optional new id. UpdateDate is kept as a string, so nothing here parses or checks it.
 */
namespace Toolbox.General.PGRawRepresntation
{
    public class PGRawSource
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Disclaimer { get; set; }
        public string Donator { get; set; }
        public string Authors { get; set; }
        public string Version { get; set; }
        public string Adopted { get; set; }
        public string Url { get; set; }
        public int Quality { get; set; }
        public int? NewId { get; set; }
        public bool IsDatabase { get; set; }
        public string IUCLIDLink { get; set; }
        public string UpdateDate { get; set; }
        public string IUCLIDFilter { get; set; }
    }
}
