// Stands in for the Toolbox server: the report layouts it offers and the reports it makes. A report is made from the
// call's layout (its shown sections in order, and what the user set in them), the data of the store and the session's
// predictions with the gap filling states they were made in, as a plain text file named for the report; the stand-in
// renders no PDF or spreadsheet.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using RENDALOR.Toolbox.CS.Declarations.Reporting;
using RENDALOR.Toolbox.CS.Declarations.Reporting.InfoItems;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Components;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Components.SectionItem;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.DataMatrix;
using RENDALOR.Toolbox.CS.Declarations.Reporting.Layout.Prediction;
using RENDALOR.Toolbox.CS.Declarations.Reporting.RAAF;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Documents;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GapFilling;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.RAAF;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Reporting;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Wizard.InfoItems;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItemElements;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.SectionItems;
using RENDALOR.Toolbox.CS.Declarations.Wizard.Layout.Components.Sections;
using Toolbox.Client.Declarations.Report;
using Toolbox.General;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.Metadata;
using Toolbox.General.Objects.Qsars;
using Toolbox.General.Predictions;
using Toolbox.General.Reporting.Content;
using Toolbox.General.Reporting;
using Toolbox.General.UserData;

namespace ToolboxServer
{
    public partial class ToolboxServer
    {
        /// <summary>
        /// Section type of the chemicals of the list with their data (the data matrix).
        /// </summary>
        private const string ChemicalsDataSection = "DataMatrix.ChemicalsData";

        /// <summary>
        /// Section type of the predictions of the list's chemicals on the endpoint that the section is named after.
        /// </summary>
        private const string PredictionsDataSection = "DataMatrix.Predictions";

        /// <summary>
        /// The last gap filling state of each list: (document, list) -> the state's parameters and result.
        /// </summary>
        private readonly Dictionary<(int document, int list), (SessionGapFillingStateParameters State, SessionGapFillingStateResult Result)> _gapFillingStates =
            new Dictionary<(int, int), (SessionGapFillingStateParameters, SessionGapFillingStateResult)>();

        /// <summary>
        /// The gap filling state in which each accepted prediction was made: prediction id -> the state's parameters and result.
        /// </summary>
        private readonly Dictionary<int, (SessionGapFillingStateParameters State, SessionGapFillingStateResult Result)> _predictionStates =
            new Dictionary<int, (SessionGapFillingStateParameters, SessionGapFillingStateResult)>();

        #region Default Layout Methods

        private GetDefaultPredictionReportLayoutResult Answer(GetDefaultPredictionReportLayoutParameters parameters)
        {
            var list = FindList(parameters.DocumentId, parameters.ListId);
            var chemical = Store.Find(parameters.Chemical.ChemId);
            if (list == null || chemical == null || !list.Chemicals.Contains(new ChemicalRef(chemical.Id)))
            {
                return Failed(new GetDefaultPredictionReportLayoutResult(), $"The list {parameters.ListId} has no chemical {parameters.Chemical.ChemId}.");
            }

            return new GetDefaultPredictionReportLayoutResult
            {
                ReportLayout = PredictionLayout(parameters.DataId, parameters.ProducerPath),
                UserData = { [parameters.DataId] = new RAPredictionUserDataTB4() },
                PredictionIds = { new PredictionRef(parameters.DataId, parameters.Chemical) }
            };
        }

        private GetDefaultDataMatrixReportLayoutResult Answer(GetDefaultDataMatrixReportLayoutParameters parameters)
        {
            var list = FindList(parameters.DocumentId, parameters.ListId);
            if (list == null)
            {
                return Failed(new GetDefaultDataMatrixReportLayoutResult(), $"There is no list {parameters.ListId}.");
            }

            var layout = new DataMatrixReportLayout { Caption = $"Data matrix - {list.Caption}", Details = list.Caption };
            // One section for each endpoint of which the list's chemicals have measured data, and one for each endpoint they have predictions of
            if (parameters.IncludeMeasuredData)
            {
                foreach (var endpoint in Store.Endpoints.Where(e => list.Chemicals.Any(c => Store.Find(c.Id)?.Data.ContainsKey(e.Key) == true)))
                {
                    AddSection(layout, string.Join(" / ", endpoint.Path), "Endpoints", ChemicalsDataSection, false);
                }
            }

            if (parameters.IncludePredictions)
            {
                foreach (var endpoint in Store.Endpoints.Where(e => _predictions.Any(p => p.Endpoint.Key == e.Key && list.Chemicals.Contains(new ChemicalRef(p.ChemicalId)))))
                {
                    AddSection(layout, string.Join(" / ", endpoint.Path), "Predictions", PredictionsDataSection, false);
                }
            }
            return new GetDefaultDataMatrixReportLayoutResult { ReportLayout = layout };
        }

        private GetDefaultCcrfReportLayoutResult Answer(GetDefaultCcrfReportLayoutParameters parameters)
        {
            var list = FindList(parameters.DocumentId, parameters.ListId);
            if (list == null)
            {
                return Failed(new GetDefaultCcrfReportLayoutResult(), $"There is no list {parameters.ListId}.");
            }

            var profilers = Store.Profilers.Select(ObjectInfo<ProfilerToolboxObjectInfo>).ToList();
            var calculators = Store.Calculators.Select(ObjectInfo<CalculatorToolboxObjectInfo>).ToList();
            var layout = new CcrfReportLayoutTB4 { Caption = $"Category report - {list.Caption}", Details = list.Caption };
            layout.LayoutSection.SectionItems.Add(new WizardLayoutCountSectionItem
            {
                Type = ReportLayoutSectionItemType.Ccrf_Options_CategoryMembersLimit,
                Caption = "Category members to report",
                OptionValue = Math.Min(list.Chemicals.Count, DefaultReportingOptions.ChemicalsCountLimit)
            });

            AddSection(layout, "Category definition", "Category", "Ccrf.Definition", true,
                UserText("Category definition", nameof(CategoryUserDataTB4.CategoryDefinition), $"Chemicals of the list {list.Caption}", 3),
                UserText("Category hypothesis", nameof(CategoryUserDataTB4.Hypothesis), "", 3));
            AddSection(layout, "Category members", "Category", ChemicalsDataSection, true);
            AddSection(layout, "Structural similarity", "Consistency check", "Ccrf.StructuralSimilarity", false,
                new WizardLayoutProfilersRelevancySectionItem
                {
                    Type = ReportLayoutSectionItemType.Ccrf_ConsistencyCheck_StructuralSimilarity_Profilers,
                    Caption = "Relevant profilers",
                    SelectedProfilers = { profilers[0].Caption },
                    CustomInfo = CustomInfos("Profiles of the category members", parameters, new ChemicalProfileInfoItem(profilers[0], null, false, true))
                });
            AddSection(layout, "Mechanistic similarity", "Consistency check", "Ccrf.MechanisticSimilarity", false,
                new WizardLayoutProfilersRelevancySectionItem
                {
                    Type = ReportLayoutSectionItemType.Ccrf_ConsistencyCheck_MechanisticSimilarity_ProfilersAndSimulators,
                    Caption = "Relevant profilers and metabolism simulators",
                    CustomInfo = CustomInfos("Mechanistic similarity of the category members", parameters)
                });
            AddSection(layout, "Physicochemical similarity", "Consistency check", "Ccrf.PhysicochemicalSimilarity", false,
                new WizardLayoutCheckListSectionItem
                {
                    Type = ReportLayoutSectionItemType.Ccrf_ConsistencyCheck_PhysicochemicalSimilarity_Calculators,
                    Caption = "Parameters",
                    CheckList = calculators.Select(c => new CheckString { Text = c.Caption, IsChecked = true }).ToList(),
                    CustomInfo = CustomInfos("Parameters of the category members", parameters, new CalculatorsValuesInfoItem(calculators))
                },
                new WizardLayoutExperDataSelectionSectionItem
                {
                    Type = ReportLayoutSectionItemType.Ccrf_ConsistencyCheck_PhysicochemicalSimilarity_ExperData,
                    Caption = "Experimental data",
                    Designations = Store.Endpoints.Select(e => new ExperDataDesignation { Designation = Designation(e), IsSelected = true }).ToList(),
                    CustomInfo = CustomInfos("Data of the category members", parameters, new ParametersValuesInfoItem(Store.Endpoints.Select(Designation)))
                });
            AddSection(layout, "Summary", "Summary", "Ccrf.Summary", false,
                new ReportLayoutCategorySummaryTextSectionItem
                {
                    Caption = "Justification of the category",
                    TextParagraphs =
                    {
                        Paragraph(("The category members", Choice("share", "do not share"), null),
                            ("a common mode of action, namely", null, new FreeTextString { DefaultText = "mode of action", TooltipText = "The mode of action the members share" })),
                        Paragraph(("The data of the category members are", Choice("consistent", "not consistent"), null), ("with the category hypothesis.", null, null))
                    }
                },
                UserText("Comments", nameof(CategoryUserDataTB4.SummaryJustificationFreeText), "", 3));

            var userData = new CategoryUserDataTB4 { CategoryDefinition = $"Chemicals of the list {list.Caption}", Hypothesis = "" };
            return new GetDefaultCcrfReportLayoutResult { ReportLayout = layout, UserData = userData };
        }

        private GetDefaultQmrfReportLayoutResult Answer(GetDefaultQmrfReportLayoutParameters parameters)
        {
            var qsar = Store.Qsars.Select(Qsar).FirstOrDefault(q => q.Guid == parameters.QsarGuid);
            if (qsar == null)
            {
                return Failed(new GetDefaultQmrfReportLayoutResult(), $"There is no QSAR {parameters.QsarGuid}.");
            }

            var data = QmrfData(qsar);
            return new GetDefaultQmrfReportLayoutResult { ReportLayout = QmrfLayout(qsar, data), QmrfData = data };
        }

        private UpdateJustificationDocReportLayoutAPIResult Answer(UpdateJustificationDocReportLayoutAPIParameters parameters)
        {
            var layout = PredictionLayout(parameters.Layout.ObjectId, null);
            layout.Caption = parameters.Layout.Caption;
            layout.Details = parameters.Layout.Details;
            layout.JustificationType = parameters.JustificationType;
            // The layout's own sections as the user left them, then those of the justification document
            layout.Sections = parameters.Layout.Sections.Where(s => !ReportLayoutEnumerationsTools.IsJustificationSection(s.Type)).ToList();
            layout.VisibleSections = parameters.Layout.VisibleSections.Where(g => layout.Sections.Any(s => s.Guid == g)).ToList();
            if (parameters.JustificationType != JustificationDocumentType.Base)
            {
                AddSection(layout, "Justification of the prediction", "Justification", ReportLayoutEnumerationsTools.JustificationSectionPrefix + "Hypothesis", false,
                    UserText("Hypothesis", nameof(PredictionUserDataTB4.MechanisticInterpretation), "", 4));
                if (parameters.JustificationType.IsReadAcrossJustification())
                {
                    AddSection(layout, $"Read-across assessment ({parameters.JustificationType})", "Justification",
                        ReportLayoutEnumerationsTools.JustificationSectionPrefix + "Raaf", false,
                        UserText("Adequacy of the read-across", nameof(PredictionUserDataTB4.AdequacyOfPrediction), "", 4));
                }
            }
            return new UpdateJustificationDocReportLayoutAPIResult { ResultLayout = layout };
        }

        private PredictionReportLayoutTB4 PredictionLayout(int dataId, IReadOnlyList<string> producerPath)
        {
            var layout = new PredictionReportLayoutTB4
            {
                ObjectId = dataId,
                Caption = "Prediction report",
                Details = producerPath == null ? "" : string.Join(" / ", producerPath),
                CanAppendJustification = true,
                CanAppendRaafJustification = true,
                JustificationType = JustificationDocumentType.Base
            };
            AddSection(layout, "Substance", "Prediction", "Prediction.Substance", true);
            AddSection(layout, "Prediction", "Prediction", "Prediction.Result", true);
            AddSection(layout, "Summary", "Report", "Prediction.Summary", false,
                UserText("Author", nameof(PredictionUserDataTB4.Author), "", 1, dataId),
                UserText("Summary", nameof(PredictionUserDataTB4.Summary), "", 4, dataId));
            AddSection(layout, "Analogues", "Report", ChemicalsDataSection, false,
                new WizardLayoutCountSectionItem
                {
                    Caption = "Analogues to report",
                    OptionValue = Math.Min(5, _predictionStates.GetValueOrDefault(dataId).Result?.ModelChemicalIds.Count ?? 5),
                    ObjectId = dataId
                });
            AddSection(layout, "Supporting information", "Report", "Prediction.CustomInfos", false,
                new WizardLayoutCustomInfosSectionItem { Caption = "Information items", ObjectId = dataId });
            return layout;
        }

        /// <summary>
        /// The QMRF's layout, its texts those of the QMRF's data.
        /// </summary>
        private static QmrfReportLayout QmrfLayout(QsarToolboxObjectInfo qsar, ToolboxQmrfData data)
        {
            var layout = new QmrfReportLayout { Caption = $"QMRF - {qsar.Caption}", Details = qsar.Caption };
            AddSection(layout, "QSAR identifier", "QMRF", "Qmrf.Identifier", true,
                UserText("Software", nameof(ToolboxQmrfData.SoftwareNameVersion), data.SoftwareNameVersion, 1));
            AddSection(layout, "Endpoint", "QMRF", "Qmrf.Endpoint", true,
                UserText("Endpoint", nameof(ToolboxQmrfData.Endpoint), data.Endpoint, 1),
                UserText("Endpoint units", nameof(ToolboxQmrfData.EndpointUnits), data.EndpointUnits, 1));
            AddSection(layout, "Algorithm", "QMRF", "Qmrf.Algorithm", false,
                UserText("Algorithm", nameof(ToolboxQmrfData.AlgorithmDescription), data.AlgorithmDescription, 3),
                UserText("Descriptors", nameof(ToolboxQmrfData.Descriptors), data.Descriptors, 2));
            AddSection(layout, "Comments", "QMRF", "Qmrf.Comments", false,
                UserText("Comments", nameof(ToolboxQmrfData.Comments), data.Comments, 3));
            return layout;
        }

        private ToolboxQmrfData QmrfData(QsarToolboxObjectInfo qsar)
        {
            var endpoint = Store.QsarEndpoints.TryGetValue(qsar.Caption, out var key) ? Store.Endpoints.First(e => e.Key == key) : null;
            return new ToolboxQmrfData
            {
                Caption = qsar.Caption,
                Version = qsar.Version,
                SoftwareNameVersion = "Toolbox",
                Endpoint = endpoint == null ? "" : string.Join(" / ", endpoint.Path),
                EndpointUnits = endpoint?.Unit ?? "",
                AlgorithmDescription = "",
                Descriptors = "",
                Comments = ""
            };
        }

        #endregion

        #region Report Methods

        private CreatePredictionPdfReportAPIResult Answer(CreatePredictionPdfReportAPIParameters parameters)
        {
            var list = FindList(parameters.DocumentId, parameters.ListId);
            var chemical = Store.Find(parameters.ChemicalId);
            if (list == null || chemical == null)
            {
                return Failed(new CreatePredictionPdfReportAPIResult(), $"The list {parameters.ListId} has no chemical {parameters.ChemicalId}.");
            }

            var layouts = parameters.Layout?.SingleLayouts.OfType<SingleReportLayout>().GroupBy(l => l.ObjectId).Select(g => g.First()).ToList()
                ?? new List<SingleReportLayout> { PredictionLayout(parameters.DataId, null) };
            var text = new StringBuilder();
            foreach (var layout in layouts)
            {
                PredictionUserDataTB4 userData = null;
                parameters.UserData?.TryGetValue(layout.ObjectId, out userData);

                text.AppendLine($"{layout.Caption}: {layout.Details}");
                text.AppendLine($"Prediction {layout.ObjectId} of {chemical.Names[0]}");
                WriteSections(text, layout, userData, list, chemical);
            }

            var result = new CreatePredictionPdfReportAPIResult();
            result.FullContent = TextContent($"Prediction report - {chemical.Names[0]}", text);
            return result;
        }

        private CreateDataMatrixReportAPIResult Answer(CreateDataMatrixReportAPIParameters parameters)
        {
            var list = FindList(parameters.DocumentId, parameters.ListId);
            if (list == null)
            {
                return Failed(new CreateDataMatrixReportAPIResult(), $"There is no list {parameters.ListId}.");
            }

            var sections = parameters.Layout.GetVisibleSections().ToList();
            var endpoints = sections
                .Select(s => Store.Endpoints.FirstOrDefault(e => string.Join(" / ", e.Path) == s.Name))
                .Where(e => e != null)
                .Distinct()
                .ToList();
            var text = new StringBuilder();
            text.AppendLine(string.Join("\t", new[] { "CAS", "Name", "SMILES" }.Concat(endpoints.Select(e => $"{string.Join(" / ", e.Path)} [{e.Unit}]"))));
            foreach (var chemical in list.Chemicals.Select(c => Store.Find(c.Id)).Where(c => c != null))
            {
                text.AppendLine(string.Join("\t", new[] { Cas(chemical), chemical.Names[0], chemical.Smiles }.Concat(endpoints.Select(e => Values(chemical, e, sections)))));
            }

            return new CreateDataMatrixReportAPIResult { FullContent = TextContent($"Data matrix - {list.Caption}", text) };
        }

        private CreateChemicalCategoryReportAPIResult Answer(CreateChemicalCategoryReportAPIParameters parameters)
        {
            var list = FindList(parameters.DocumentId, parameters.ListId);
            if (list == null)
            {
                return Failed(new CreateChemicalCategoryReportAPIResult(), $"There is no list {parameters.ListId}.");
            }

            var text = new StringBuilder();
            text.AppendLine($"{parameters.Layout.Caption}: {list.Chemicals.Count} category members");
            WriteItems(text, parameters.Layout.LayoutSection, parameters.UserData, list);
            WriteSections(text, parameters.Layout, parameters.UserData, list, null);
            return new CreateChemicalCategoryReportAPIResult { FullContent = TextContent($"Category report - {list.Caption}", text) };
        }

        private CreateQmrfReportAPIResult Answer(CreateQmrfReportAPIParameters parameters)
        {
            var qsar = Store.Qsars.Select(Qsar).FirstOrDefault(q => q.Guid == parameters.QsarGuid);
            if (qsar == null)
            {
                return new CreateQmrfReportAPIResult { NoQmrfMsg = $"There is no QMRF for the QSAR {parameters.QsarGuid}: the server has no such QSAR." };
            }

            var layout = parameters.Layout ?? QmrfLayout(qsar, QmrfData(qsar));
            var text = new StringBuilder();
            text.AppendLine($"{layout.Caption}, version {qsar.Version}");
            WriteSections(text, layout, parameters.QmrfData ?? QmrfData(qsar), null, null);
            return new CreateQmrfReportAPIResult { FullContent = TextContent($"QMRF - {qsar.Caption}", text) };
        }

        private CreateInformationItemReportAPIResult Answer(CreateInformationItemReportAPIParameters parameters)
        {
            var list = FindList(parameters.DocumentId, parameters.ListId);
            if (list == null)
            {
                return Failed(new CreateInformationItemReportAPIResult(), $"There is no list {parameters.ListId}.");
            }

            var text = new StringBuilder();
            foreach (var item in parameters.InfoItems)
            {
                WriteInfoItem(text, item.InfoItem, list, parameters.ChemicalsToUse);
            }

            return new CreateInformationItemReportAPIResult { PdfMemoryStream = new MemoryStream(Encoding.UTF8.GetBytes(text.ToString())) };
        }

        /// <summary>
        /// The shown sections of the layout, in order, each with what it reports.
        /// </summary>
        private void WriteSections(StringBuilder text, SingleWizardLayout layout, object userData, SessionListInfo list, StoreChemical chemical)
        {
            var limit = (layout.LayoutSection.GetSectionItem(ReportLayoutSectionItemType.Ccrf_Options_CategoryMembersLimit, "") as WizardLayoutCountSectionItem)?.OptionValue;
            foreach (var section in layout.GetVisibleSections())
            {
                text.AppendLine().AppendLine($"== {section.Name} ==");
                if (section.Type == "Prediction.Substance" && chemical != null)
                {
                    text.AppendLine($"CAS {Cas(chemical)}, {string.Join(", ", chemical.Names)}, SMILES {chemical.Smiles}");
                }
                else if (section.Type == "Prediction.Result" && chemical != null)
                {
                    text.AppendLine($"Predicted endpoint: {((SingleReportLayout)layout).Details}");
                    WritePrediction(text, layout.ObjectId, chemical);
                }
                else if (section.Type == ChemicalsDataSection && list != null)
                {
                    WriteChemicals(text, chemical == null ? list.Chemicals.Select(c => c.Id) : Analogues(layout.ObjectId, list, chemical), section,
                        chemical == null ? limit : (section.SectionItems.OfType<WizardLayoutCountSectionItem>().FirstOrDefault()?.OptionValue));
                }

                WriteItems(text, section, userData, list);
            }
        }

        /// <summary>
        /// The prediction's value with its unit, and the approach that made it.
        /// </summary>
        private void WritePrediction(StringBuilder text, int predictionId, StoreChemical chemical)
        {
            var prediction = _predictions.FirstOrDefault(p => p.Id == predictionId && p.ChemicalId == chemical.Id);
            if (prediction == null)
            {
                return;
            }

            var (state, result) = _predictionStates.GetValueOrDefault(predictionId);
            text.AppendLine($"Predicted value: {prediction.Data.DataPointText(new ToolboxFormatOptions(), chemical.Smiles, out _)}");
            text.AppendLine("Approach: " + (state == null ? prediction.Text
                : state.Approach == ToolboxPredictionApproach.TrendAnalysis ? $"trend analysis on {state.Descriptors[0]}"
                : $"read-across of {result.ModelChemicalIds.Count} analogues"));
        }

        /// <summary>
        /// The chemicals that the prediction was made from (the analogues of a read-across, the points of a trend); the list's other
        /// chemicals for a prediction made in no gap filling state.
        /// </summary>
        private IEnumerable<Guid> Analogues(int predictionId, SessionListInfo list, StoreChemical chemical)
        {
            return _predictionStates.GetValueOrDefault(predictionId).Result?.ModelChemicalIds ?? list.Chemicals.Select(c => c.Id).Where(id => id != chemical.Id);
        }

        private void WriteChemicals(StringBuilder text, IEnumerable<Guid> chemicals, WizardLayoutBaseSection section, int? limit)
        {
            var endpoint = Store.Endpoints.FirstOrDefault(e => string.Join(" / ", e.Path) == section.Name);
            foreach (var member in chemicals.Select(Store.Find).Where(c => c != null).Take(limit ?? int.MaxValue))
            {
                text.AppendLine($"{Cas(member)}\t{member.Names[0]}\t{member.Smiles}" + (endpoint == null ? "" : $"\t{Values(member, endpoint)} {endpoint.Unit}"));
            }
        }

        /// <summary>
        /// What the user set in the section's items.
        /// </summary>
        private void WriteItems(StringBuilder text, WizardLayoutBaseSection section, object userData, SessionListInfo list)
        {
            foreach (var item in section.SectionItems)
            {
                switch (item)
                {
                    case WizardLayoutUserTextSectionItem userText:
                        var member = userText.UserDataMember == null ? null : userData?.GetType().GetProperty(userText.UserDataMember);
                        text.AppendLine($"{userText.Caption}: {(member != null ? member.GetValue(userData) : userText.Text)}");
                        break;
                    case WizardLayoutCountSectionItem count:
                        text.AppendLine($"{count.Caption}: {count.OptionValue}");
                        break;
                    case WizardLayoutCheckListSectionItem checkList:
                        text.AppendLine($"{checkList.Caption}: {string.Join(", ", checkList.CheckList.Where(c => c.IsChecked).Select(c => c.Text))}");
                        WriteCustomInfos(text, checkList.CustomInfo, list);
                        break;
                    case WizardLayoutExperDataSelectionSectionItem experData:
                        text.AppendLine($"{experData.Caption}: {string.Join(", ", experData.Designations.Where(d => d.IsSelected).Select(d => string.Join(" / ", d.Designation.RigidPath)))}");
                        WriteCustomInfos(text, experData.CustomInfo, list);
                        break;
                    case WizardLayoutProfilersRelevancySectionItem relevancy:
                        text.AppendLine($"{relevancy.Caption}: {string.Join(", ", relevancy.SelectedProfilers.Concat(relevancy.SelectedMetabolisms))}");
                        WriteCustomInfos(text, relevancy.CustomInfo, list);
                        break;
                    case WizardLayoutCustomInfosSectionItem customInfos:
                        WriteCustomInfos(text, customInfos, list);
                        break;
                    case ReportLayoutCategorySummaryTextSectionItem summary:
                        foreach (var paragraph in summary.TextParagraphs)
                        {
                            text.AppendLine(paragraph.Text);
                        }

                        break;
                }
            }
        }

        private void WriteCustomInfos(StringBuilder text, WizardLayoutCustomInfosSectionItem customInfos, SessionListInfo list)
        {
            foreach (var item in customInfos?.CustomInfos ?? Enumerable.Empty<InfoItemRef>())
            {
                WriteInfoItem(text, item.InfoItem, list, int.MaxValue);
            }
        }

        /// <summary>
        /// An information item: its caption, and the store's data it stands for.
        /// </summary>
        private void WriteInfoItem(StringBuilder text, IInformationItem item, SessionListInfo list, int chemicalsToUse)
        {
            text.AppendLine($"[{item.Domain}] {item.Caption}");
            var members = list?.Chemicals.Select(c => Store.Find(c.Id)).Where(c => c != null).Take(chemicalsToUse).ToList() ?? new List<StoreChemical>();
            switch (item)
            {
                case ParametersValuesInfoItem parameters:
                    foreach (var endpoint in Store.Endpoints.Where(e => parameters.SelectedHangPaths.Any(p => p.RigidPath.SequenceEqual(e.Path))))
                    {
                        foreach (var member in members)
                        {
                            text.AppendLine($"  {member.Names[0]}\t{string.Join(" / ", endpoint.Path)}\t{Values(member, endpoint)} {endpoint.Unit}");
                        }
                    }

                    break;
                case CalculatorsValuesInfoItem calculators:
                    text.AppendLine($"  Parameters: {string.Join(", ", calculators.Calculators.Select(c => c.Caption))}");
                    break;
                case ChemicalProfileInfoItem profile:
                    text.AppendLine($"  Profiler: {profile.ProfilerId.Caption}; chemicals: {string.Join(", ", members.Select(m => m.Names[0]))}");
                    break;
                case MechanisticSimilarityInfoItem similarity:
                    text.AppendLine($"  Profiler: {similarity.ProfilerId.Caption}; metabolism: {similarity.MetabolismId.Caption}");
                    break;
                case UserTextInfoItem userText:
                    text.AppendLine($"  {userText.Text}");
                    break;
            }
        }

        private static ReportContent TextContent(string caption, StringBuilder text)
        {
            var content = new ReportContent();
            content.Default().Caption = caption;
            content.Default().MainContent = new StreamContent(new MemoryStream(Encoding.UTF8.GetBytes(text.ToString())), caption, caption,
                ReportSuppFileType.Unknown, "txt");
            return content;
        }

        #endregion

        #region Layout Methods

        private static WizardLayoutBaseSection AddSection(SingleWizardLayout layout, string name, string group, string type, bool isRequired,
            params WizardLayoutSectionItem[] items)
        {
            var section = new WizardLayoutBaseSection { Name = name, GroupName = group, Type = type, IsRequired = isRequired, SectionItems = items.ToList() };
            foreach (var item in items)
            {
                item.ObjectId = layout.ObjectId;
            }

            layout.Sections.Add(section);
            layout.VisibleSections.Add(section.Guid);
            return section;
        }

        private static WizardLayoutUserTextSectionItem UserText(string caption, string userDataMember, string text, int lines, int objectId = 0)
        {
            return new WizardLayoutUserTextSectionItem { Caption = caption, UserDataMember = userDataMember, Text = text, DataSize = lines, ObjectId = objectId };
        }

        /// <summary>
        /// A section item of the information items, which become items of the list, as those added from the basket are.
        /// </summary>
        private WizardLayoutCustomInfosSectionItem CustomInfos(string caption, GetDefaultCcrfReportLayoutParameters parameters, params InformationItem[] items)
        {
            ListInfoItems(parameters.DocumentId, parameters.ListId).AddRange(items);
            return new WizardLayoutCustomInfosSectionItem
            {
                Caption = caption,
                CustomInfos = items.Select(i => new InfoItemRef(i, parameters.ListId)).ToList()
            };
        }

        private static ChoiceString Choice(string first, string second) => new ChoiceString { Choice1 = first, Choice2 = second };

        private static OptionalTextParagraph Paragraph(params (string text, ChoiceString choice, FreeTextString freeText)[] pairs)
        {
            return new OptionalTextParagraph
            {
                TextPairs = pairs.Select(p => new OptionalTextPair { ImmutableText = p.text, ChoiceString = p.choice, FreeText = p.freeText }).ToList()
            };
        }

        #endregion

        #region Store Methods

        private static Designation Designation(StoreEndpoint endpoint) => new Designation(endpoint.Path, new Description());

        /// <summary>
        /// The chemical's values on the endpoint that the shown sections named after it ask for: its measured data, and its
        /// predictions marked as predicted.
        /// </summary>
        private string Values(StoreChemical chemical, StoreEndpoint endpoint, List<WizardLayoutBaseSection> sections)
        {
            var types = sections.Where(s => s.Name == string.Join(" / ", endpoint.Path)).Select(s => s.Type).ToList();
            var measured = types.Any(t => t != PredictionsDataSection) ? Values(chemical, endpoint) : "";
            var predicted = _predictions.Where(p => types.Contains(PredictionsDataSection) && p.ChemicalId == chemical.Id && p.Endpoint.Key == endpoint.Key)
                .Select(p => $"{p.Data.DataPointText(new ToolboxFormatOptions(), chemical.Smiles, out _, false, writeUnit: false)} (predicted)");
            return string.Join("; ", predicted.Prepend(measured).Where(v => v != ""));
        }

        private static string Values(StoreChemical chemical, StoreEndpoint endpoint)
        {
            return chemical.Data.TryGetValue(endpoint.Key, out var values) ? string.Join("; ", values.Select(v => v.ToString())) : "";
        }

        /// <summary>
        /// The CAS number written with its hyphens (e.g. 50-00-0).
        /// </summary>
        private static string Cas(StoreChemical chemical)
        {
            var digits = chemical.Cas.ToString();
            return $"{digits[..^3]}-{digits[^3..^1]}-{digits[^1]}";
        }

        #endregion
    }
}
