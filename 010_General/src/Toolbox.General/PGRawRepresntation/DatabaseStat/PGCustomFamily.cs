/*
 * Plain record pairing a Guid identifier with a family name string.
 */
using System;

namespace Toolbox.General.PGRawRepresntation.DatabaseStat
{
    public class PGCustomFamily
    {
        public Guid Id { get; set; }

        public string Family {get;set;}
    }
}
