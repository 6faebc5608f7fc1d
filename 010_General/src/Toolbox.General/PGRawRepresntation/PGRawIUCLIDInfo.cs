/*
 * Links an IUCLID identifier, its type and path to a record and its owner, keeping current and new
 * ids side by side, none of them nullable.
 */
namespace Toolbox.General.PGRawRepresntation
{
    public class PGRawIUCLIDInfo
    {
        public int Id { get; set; }

        public int NewId { get; set; }

        public int OwnerId {get; set;}

        public int NewOwnerId {get; set;}

        public string IUCLIDId { get; set; }

        public string IUCLIDIdType { get; set; }

        public string Path { get; set; }
    }
}
