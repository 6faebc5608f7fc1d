namespace Toolbox.General.Substance.Connectivity
{
    using global::System;
    using RENDALOR.UoM.Interfaces;
    using Toolbox.General.IUCLID.Id;
    /// <summary>
    /// UNder construction The idea was to present a composition, which is intended to receive a cleaver setter for components with their componet type
    /// </summary>
    [Serializable()]
    public class TestMaterial<T, TK> : Composition<T , TK>  where T : BaseSubstance
    {
        public Int32? Id { get; set; }
 

        /// <param name="componentRecord"><see cref="CompositionRecord{T,TK}"/></param>
        /// <param name="componentType"><see cref="ComponentType"/></param>
        public void AddCompositionRecord(CompositionRecord < T , TK> componentRecord , ComponentType componentType)
        {
            this.AddComponent(componentType , componentRecord );
        }

        public string Purity { get; set; }
        public string Details { get; set; }
        public string Form { get; set; }
        public string TestMatirialId { get; set; }
    }
}
