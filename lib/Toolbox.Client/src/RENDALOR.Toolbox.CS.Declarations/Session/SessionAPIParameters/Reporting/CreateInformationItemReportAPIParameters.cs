using System;
using System.Collections.Generic;
using System.IO;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Wizard.InfoItems;
using Toolbox.Client.Declarations;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Reporting
{
    /// <summary>
    /// Makes a preview of information items for a list, or for the prediction of a chemical.
    /// </summary>
    public class CreateInformationItemReportAPIParameters : SessionListParameters
    {
        public CreateInformationItemReportAPIParameters(IChemicalList chemList, List<InfoItemRef> infoItems, int chemicalsToUse)
            : base(chemList.Document.Id, chemList.Id)
        {
            InfoItems = infoItems;
            ChemicalsToUse = chemicalsToUse;
        }

        public CreateInformationItemReportAPIParameters(IChemical chemical, List<InfoItemRef> infoItems, int chemicalsToUse, int predictionId)
            : base(chemical.Document.Id, chemical.List.Id)
        {
            InfoItems = infoItems;
            ChemicalsToUse = chemicalsToUse;
            ChemicalId = chemical.Id;
            PredictionId = predictionId;
        }

        public List<InfoItemRef> InfoItems { get; }

        /// <summary>
        /// Gets how many chemicals of the list the items show at most.
        /// </summary>
        public int ChemicalsToUse { get; }

        public Guid? ChemicalId { get; }

        public int? PredictionId { get; }
    }

    public class CreateInformationItemReportAPIResult : SessionBasicResult
    {
        public MemoryStream PdfMemoryStream { get; set; }
    }
}
