/*
 * Raw composition records: a composition with its own hash, names, quantity and concentration,
 * owning a list of components that starts empty. Each component inherits all substance reference
 * fields and adds the composition and substance ids it links. It also has its own quantity,
 * concentration and an optional typical value with unit.
 */
using System.Collections.Generic;
using Toolbox.General.Substance;

namespace Toolbox.General.PGRawRepresntation
{
    public class PGRawCompositionComponent : PGRawSubstanceRef
    {
        public int CompositionId { get; set; }
        public int SubstanceId { get; set; }
        public string ComponentType { get; set; }
        public string Quantity { get; set; }

        public string Concentration { get; set; }
        public string ConcentrationUnit { get; set; }
        public float? TypicalValue { get; set; }
        public string TypicalUnit { get; set; }
    }

    public class PGRawComposition
    {
        public int Id { get; set; }
        public string Hash { get; set; }
        public string IUCLIDName { get; set; }
        public string Quantity { get; set; }
        public bool Default { get; set; }
        public string Concentration { get; set; }
        public string ConcentrationUnit { get; set; }
        public string IUCLIDid { get; set; }

        public List<PGRawCompositionComponent> CompositionComponents { get; set; } = new List<PGRawCompositionComponent>();
    }
}
