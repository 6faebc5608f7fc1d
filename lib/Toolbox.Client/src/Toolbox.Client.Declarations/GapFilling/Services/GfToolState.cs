using System;

namespace Toolbox.Client.Declarations.GapFilling.Services
{
    /// <summary>
    /// The state of the gap filling tool: the data source, the reference and hold-out data and the QMRF chosen.
    /// </summary>
    public class GfToolState
    {
        public Guid DataId { get; set; }

        public Guid ReferenceDataId { get; set; }

        public Guid ReferenceHoldoutSetDataId { get; set; }

        public string SelectedQmrfStateDescriptorName { get; set; }

        public bool LinkToQmrfData { get; set; }

        public bool LinkToHoldOutData { get; set; }

        public int? Position { get; set; }

        public byte LoadedStateFilter { get; set; }
    }
}
