/*
 * Identifies a data matrix column by ID within a given chemical list.
 */
using System;
using System.Collections.Generic;
using Toolbox.Client.Declarations;

namespace Toolbox.Infrastructure.Events.EventArgs
{
    public class DataMatrixSelectColumnArgs
    {
        public int ColumnId { get; set; }
        public IChemicalList List { get; set; }
    }
}
