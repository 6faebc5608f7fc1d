using System;
using System.Collections.Generic;

namespace RENDALOR.UoM.Interfaces.ScaleDeclarations
{
    /// <summary>Plain description of a unit family, as handed to other programs.</summary>
    public abstract class ScaleDeclaration
    {
        public string Name { get; set; }

        /// <summary>Gets or sets the name of the family group the family belongs to.</summary>
        public string FamilyGroup { get; set; }

        /// <summary>Gets or sets the family's guid.</summary>
        public Guid Identity { get; set; }
    }

    public class RatioScaleDeclaration : ScaleDeclaration
    {
        public string BaseUnit { get; set; }
    }

    public abstract class QualitativeScaleDeclaration : ScaleDeclaration
    {
        /// <summary>Gets or sets the labels, in the family's order.</summary>
        public List<string> Labels { get; set; }
    }

    public class NominalScaleDeclaration : QualitativeScaleDeclaration
    {
    }

    public class OrdinalScaleDeclaration : QualitativeScaleDeclaration
    {
    }
}
