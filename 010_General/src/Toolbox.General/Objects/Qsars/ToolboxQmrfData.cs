/*
 * Carries the text sections of a QMRF on top of the caption, version and content location
 * inherited from ToolboxQmrf, and adds helpers that turn a QMRF into display text or a document
 * location. FromAbout builds an instance by reflection from an about block's extra label/value
 * pairs: each public property is looked up under the label qmrf_data_ followed by its name. The
 * copy constructor duplicates every property from an IToolboxQmrfData. ToolboxQmrfTools works on
 * any IToolboxQmrf and uses the extra fields only when the object also implements
 * IToolboxQmrfData.
 */
using System;
using System.Linq;
using Lamar;

namespace Toolbox.General.Objects.Qsars
{
    /// <summary>
    /// Sealed and serializable; the fields hold all state, and every property is a plain
    /// pass-through with no checks.
    /// </summary>
    [Serializable]
    public sealed class ToolboxQmrfData : ToolboxQmrf, IToolboxQmrfData
    {
        /// <summary>
        /// Every field except _qmrfDate is a string that stays null until a setter, the copy
        /// constructor or FromAbout assigns it.
        /// </summary>
        private string _otherRelatedModels;
        private string _softwareNameVersion;
        /// <summary>
        /// Holds default(DateTime) until set, and keeps it when FromAbout finds a date label it
        /// cannot parse.
        /// </summary>
        private DateTime _qmrfDate;
        private string _qmrfAuthorsNamesContacts;
        private string _qmrfUpdates;
        /// <summary>
        /// Unlike _qmrfDate this is kept as raw text, so FromAbout stores it without any date
        /// parsing.
        /// </summary>
        private string _dateOfQmrfUpdates;
        private string _modelDevelopersNamesContacts;
        /// <summary>
        /// Also raw text; no year format is enforced.
        /// </summary>
        private string _modelYearOfReleaseOrPublication;
        private string _modelReferencesToPapersAndSoftware;
        private string _modelInformationAvailability;
        private string _anotherQmrfForTheSameModel;
        private string _endpointSpecies;
        private string _endpoint;
        private string _endpointComment;
        private string _endpointUnits;
        private string _dependentVariable;
        private string _experimentalProtocol;
        private string _endpointDataQualityAndVariability;
        private string _type;
        private string _algorithmDescription;
        private string _descriptors;
        private string _descriptorSelection;
        private string _descriptorGenerationAlgorithm;
        private string _descriptorGenerationSoftwareNameVersion;
        private string _applicabilityDomainDescription;
        private string _applicabilityDomainAssessmentMethod;
        private string _applicabilityDomainAssessmentSoftwareNameVersion;
        private string _applicabilityLimits;
        private string _trainingSetAvailability;
        private string _trainingSetInformation;
        private string _trainingSetDescriptorsData;
        private string _trainingSetResponseData;
        private string _trainingSetOtherInformation;
        private string _preprocessingBeforeModeling;
        private string _statisticsGoodnessOfFit;
        private string _statisticsLeaveOneOutCrossValidation;
        private string _statisticsLeaveManyOutCrossValidation;
        private string _statisticsYScrambling;
        private string _statisticsBootstrap;
        private string _statisticsOther;
        private string _externalValidationSetAvailability;
        private string _externalValidationSetInformation;
        private string _externalValidationSetDescriptorsData;
        private string _externalValidationSetResponseData;
        private string _externalValidationSetOtherInfo;
        private string _testSetExperimentalDesign;
        private string _externalValidationPredictivityStatistics;
        private string _externalValidationSetPredictivityAssessment;
        private string _externalValidationComments;
        private string _mechanisticBasis;
        private string _mechanisticInterpretationOtherInfo;
        private string _mechanisticInterpretationPrioriOrPosteriori;
        private string _comments;
        private string _bibliography;
        private string _supportingInfo;

        /// <summary>
        /// Property names matter beyond this class: FromAbout reads each one from the label
        /// qmrf_data_ plus the name, e.g. qmrf_data_OtherRelatedModels, so renaming a property
        /// stops it from being filled from existing label data.
        /// </summary>
        public string OtherRelatedModels
        {
            get => _otherRelatedModels;
            set => _otherRelatedModels = value;
        }

        public string SoftwareNameVersion
        {
            get => _softwareNameVersion;
            set => _softwareNameVersion = value;
        }

        /// <summary>
        /// The only non-string property; FromAbout parses text into it instead of copying the text.
        /// </summary>
        public DateTime QmrfDate
        {
            get => _qmrfDate;
            set => _qmrfDate = value;
        }

        public string QmrfAuthorsNamesContacts
        {
            get => _qmrfAuthorsNamesContacts;
            set => _qmrfAuthorsNamesContacts = value;
        }

        public string QmrfUpdates
        {
            get => _qmrfUpdates;
            set => _qmrfUpdates = value;
        }

        /// <summary>
        /// A string, so FromAbout copies any text here unchanged even when it looks like a date.
        /// </summary>
        public string DateOfQmrfUpdates
        {
            get => _dateOfQmrfUpdates;
            set => _dateOfQmrfUpdates = value;
        }

        public string ModelDevelopersNamesContacts
        {
            get => _modelDevelopersNamesContacts;
            set => _modelDevelopersNamesContacts = value;
        }

        public string ModelYearOfReleaseOrPublication
        {
            get => _modelYearOfReleaseOrPublication;
            set => _modelYearOfReleaseOrPublication = value;
        }

        public string ModelReferencesToPapersAndSoftware
        {
            get => _modelReferencesToPapersAndSoftware;
            set => _modelReferencesToPapersAndSoftware = value;
        }

        public string ModelInformationAvailability
        {
            get => _modelInformationAvailability;
            set => _modelInformationAvailability = value;
        }

        public string AnotherQmrfForTheSameModel
        {
            get => _anotherQmrfForTheSameModel;
            set => _anotherQmrfForTheSameModel = value;
        }

        /// <summary>
        /// The endpoint fields through data quality are free text, filled by FromAbout from labels
        /// such as qmrf_data_EndpointUnits.
        /// </summary>
        public string EndpointSpecies
        {
            get => _endpointSpecies;
            set => _endpointSpecies = value;
        }

        public string Endpoint
        {
            get => _endpoint;
            set => _endpoint = value;
        }

        public string EndpointComment
        {
            get => _endpointComment;
            set => _endpointComment = value;
        }

        public string EndpointUnits
        {
            get => _endpointUnits;
            set => _endpointUnits = value;
        }

        public string DependentVariable
        {
            get => _dependentVariable;
            set => _dependentVariable = value;
        }

        public string ExperimentalProtocol
        {
            get => _experimentalProtocol;
            set => _experimentalProtocol = value;
        }

        public string EndpointDataQualityAndVariability
        {
            get => _endpointDataQualityAndVariability;
            set => _endpointDataQualityAndVariability = value;
        }

        /// <summary>
        /// Inside this class the bare identifier Type refers to this property, not System.Type;
        /// FromAbout reads it from qmrf_data_Type.
        /// </summary>
        public string Type
        {
            get => _type;
            set => _type = value;
        }

        public string AlgorithmDescription
        {
            get => _algorithmDescription;
            set => _algorithmDescription = value;
        }

        /// <summary>
        /// The descriptor and applicability-domain texts follow the same label scheme, e.g.
        /// qmrf_data_DescriptorSelection.
        /// </summary>
        public string Descriptors
        {
            get => _descriptors;
            set => _descriptors = value;
        }

        public string DescriptorSelection
        {
            get => _descriptorSelection;
            set => _descriptorSelection = value;
        }

        public string DescriptorGenerationAlgorithm
        {
            get => _descriptorGenerationAlgorithm;
            set => _descriptorGenerationAlgorithm = value;
        }

        public string DescriptorGenerationSoftwareNameVersion
        {
            get => _descriptorGenerationSoftwareNameVersion;
            set => _descriptorGenerationSoftwareNameVersion = value;
        }

        public string ApplicabilityDomainDescription
        {
            get => _applicabilityDomainDescription;
            set => _applicabilityDomainDescription = value;
        }

        public string ApplicabilityDomainAssessmentMethod
        {
            get => _applicabilityDomainAssessmentMethod;
            set => _applicabilityDomainAssessmentMethod = value;
        }

        public string ApplicabilityDomainAssessmentSoftwareNameVersion
        {
            get => _applicabilityDomainAssessmentSoftwareNameVersion;
            set => _applicabilityDomainAssessmentSoftwareNameVersion = value;
        }

        public string ApplicabilityLimits
        {
            get => _applicabilityLimits;
            set => _applicabilityLimits = value;
        }

        /// <summary>
        /// Training-set fields are free text; availability is not a flag but whatever text the
        /// source supplied.
        /// </summary>
        public string TrainingSetAvailability
        {
            get => _trainingSetAvailability;
            set => _trainingSetAvailability = value;
        }

        public string TrainingSetInformation
        {
            get => _trainingSetInformation;
            set => _trainingSetInformation = value;
        }

        public string TrainingSetDescriptorsData
        {
            get => _trainingSetDescriptorsData;
            set => _trainingSetDescriptorsData = value;
        }

        public string TrainingSetResponseData
        {
            get => _trainingSetResponseData;
            set => _trainingSetResponseData = value;
        }

        public string TrainingSetOtherInformation
        {
            get => _trainingSetOtherInformation;
            set => _trainingSetOtherInformation = value;
        }

        public string PreprocessingBeforeModeling
        {
            get => _preprocessingBeforeModeling;
            set => _preprocessingBeforeModeling = value;
        }

        /// <summary>
        /// Statistics are kept as text, not numbers, so a goodness-of-fit figure is stored exactly
        /// as written.
        /// </summary>
        public string StatisticsGoodnessOfFit
        {
            get => _statisticsGoodnessOfFit;
            set => _statisticsGoodnessOfFit = value;
        }

        public string StatisticsLeaveOneOutCrossValidation
        {
            get => _statisticsLeaveOneOutCrossValidation;
            set => _statisticsLeaveOneOutCrossValidation = value;
        }

        public string StatisticsLeaveManyOutCrossValidation
        {
            get => _statisticsLeaveManyOutCrossValidation;
            set => _statisticsLeaveManyOutCrossValidation = value;
        }

        public string StatisticsYScrambling
        {
            get => _statisticsYScrambling;
            set => _statisticsYScrambling = value;
        }

        public string StatisticsBootstrap
        {
            get => _statisticsBootstrap;
            set => _statisticsBootstrap = value;
        }

        public string StatisticsOther
        {
            get => _statisticsOther;
            set => _statisticsOther = value;
        }

        /// <summary>
        /// External-validation fields mirror the training-set group and are read from qmrf_data_
        /// labels in the same way.
        /// </summary>
        public string ExternalValidationSetAvailability
        {
            get => _externalValidationSetAvailability;
            set => _externalValidationSetAvailability = value;
        }

        public string ExternalValidationSetInformation
        {
            get => _externalValidationSetInformation;
            set => _externalValidationSetInformation = value;
        }

        public string ExternalValidationSetDescriptorsData
        {
            get => _externalValidationSetDescriptorsData;
            set => _externalValidationSetDescriptorsData = value;
        }

        public string ExternalValidationSetResponseData
        {
            get => _externalValidationSetResponseData;
            set => _externalValidationSetResponseData = value;
        }

        public string ExternalValidationSetOtherInfo
        {
            get => _externalValidationSetOtherInfo;
            set => _externalValidationSetOtherInfo = value;
        }

        public string TestSetExperimentalDesign
        {
            get => _testSetExperimentalDesign;
            set => _testSetExperimentalDesign = value;
        }

        public string ExternalValidationPredictivityStatistics
        {
            get => _externalValidationPredictivityStatistics;
            set => _externalValidationPredictivityStatistics = value;
        }

        public string ExternalValidationSetPredictivityAssessment
        {
            get => _externalValidationSetPredictivityAssessment;
            set => _externalValidationSetPredictivityAssessment = value;
        }

        public string ExternalValidationComments
        {
            get => _externalValidationComments;
            set => _externalValidationComments = value;
        }

        public string MechanisticBasis
        {
            get => _mechanisticBasis;
            set => _mechanisticBasis = value;
        }

        /// <summary>
        /// Declared in the opposite order to its field; FromAbout matches by name only, so
        /// declaration order has no effect on loading.
        /// </summary>
        public string MechanisticInterpretationPrioriOrPosteriori
        {
            get => _mechanisticInterpretationPrioriOrPosteriori;
            set => _mechanisticInterpretationPrioriOrPosteriori = value;
        }

        public string MechanisticInterpretationOtherInfo
        {
            get => _mechanisticInterpretationOtherInfo;
            set => _mechanisticInterpretationOtherInfo = value;
        }

        public string Comments
        {
            get => _comments;
            set => _comments = value;
        }

        public string Bibliography
        {
            get => _bibliography;
            set => _bibliography = value;
        }

        /// <summary>
        /// Last of the text sections; FromAbout reads it from qmrf_data_SupportingInfo.
        /// </summary>
        public string SupportingInfo
        {
            get => _supportingInfo;
            set => _supportingInfo = value;
        }

        /// <summary>
        /// Lamar's DefaultConstructor attribute makes the container build instances through this
        /// parameterless constructor rather than the copy constructor; all fields start null or
        /// default.
        /// </summary>
        [DefaultConstructor]
        public ToolboxQmrfData()
        {
        }

        /// <summary>
        /// Copies the three inherited values through the base copy constructor, then each property
        /// of this class one by one. A property added to the class but not assigned here is left
        /// null in copies.
        /// </summary>
        public ToolboxQmrfData(IToolboxQmrfData other) 
            : base(other)
        {
            OtherRelatedModels = other.OtherRelatedModels;
            SoftwareNameVersion = other.SoftwareNameVersion;
            // QmrfDate is a value type, so the copy holds its own value.
            QmrfDate = other.QmrfDate;
            QmrfAuthorsNamesContacts = other.QmrfAuthorsNamesContacts;
            QmrfUpdates = other.QmrfUpdates;
            DateOfQmrfUpdates = other.DateOfQmrfUpdates;
            ModelDevelopersNamesContacts = other.ModelDevelopersNamesContacts;
            ModelYearOfReleaseOrPublication = other.ModelYearOfReleaseOrPublication;
            ModelReferencesToPapersAndSoftware = other.ModelReferencesToPapersAndSoftware;
            ModelInformationAvailability = other.ModelInformationAvailability;
            AnotherQmrfForTheSameModel = other.AnotherQmrfForTheSameModel;
            EndpointSpecies = other.EndpointSpecies;
            Endpoint = other.Endpoint;
            EndpointComment = other.EndpointComment;
            EndpointUnits = other.EndpointUnits;
            DependentVariable = other.DependentVariable;
            ExperimentalProtocol = other.ExperimentalProtocol;
            EndpointDataQualityAndVariability = other.EndpointDataQualityAndVariability;
            Type = other.Type;
            AlgorithmDescription = other.AlgorithmDescription;
            Descriptors = other.Descriptors;
            DescriptorSelection = other.DescriptorSelection;
            DescriptorGenerationAlgorithm = other.DescriptorGenerationAlgorithm;
            DescriptorGenerationSoftwareNameVersion = other.DescriptorGenerationSoftwareNameVersion;
            ApplicabilityDomainDescription = other.ApplicabilityDomainDescription;
            ApplicabilityDomainAssessmentMethod = other.ApplicabilityDomainAssessmentMethod;
            ApplicabilityDomainAssessmentSoftwareNameVersion = other.ApplicabilityDomainAssessmentSoftwareNameVersion;
            ApplicabilityLimits = other.ApplicabilityLimits;
            TrainingSetAvailability = other.TrainingSetAvailability;
            TrainingSetInformation = other.TrainingSetInformation;
            TrainingSetDescriptorsData = other.TrainingSetDescriptorsData;
            TrainingSetResponseData = other.TrainingSetResponseData;
            TrainingSetOtherInformation = other.TrainingSetOtherInformation;
            PreprocessingBeforeModeling = other.PreprocessingBeforeModeling;
            StatisticsGoodnessOfFit = other.StatisticsGoodnessOfFit;
            StatisticsLeaveOneOutCrossValidation = other.StatisticsLeaveOneOutCrossValidation;
            StatisticsLeaveManyOutCrossValidation = other.StatisticsLeaveManyOutCrossValidation;
            StatisticsYScrambling = other.StatisticsYScrambling;
            StatisticsBootstrap = other.StatisticsBootstrap;
            StatisticsOther = other.StatisticsOther;
            ExternalValidationSetAvailability = other.ExternalValidationSetAvailability;
            ExternalValidationSetInformation = other.ExternalValidationSetInformation;
            ExternalValidationSetDescriptorsData = other.ExternalValidationSetDescriptorsData;
            ExternalValidationSetResponseData = other.ExternalValidationSetResponseData;
            ExternalValidationSetOtherInfo = other.ExternalValidationSetOtherInfo;
            TestSetExperimentalDesign = other.TestSetExperimentalDesign;
            ExternalValidationPredictivityStatistics = other.ExternalValidationPredictivityStatistics;
            ExternalValidationSetPredictivityAssessment = other.ExternalValidationSetPredictivityAssessment;
            ExternalValidationComments = other.ExternalValidationComments;
            MechanisticBasis = other.MechanisticBasis;
            MechanisticInterpretationOtherInfo = other.MechanisticInterpretationOtherInfo;
            MechanisticInterpretationPrioriOrPosteriori = other.MechanisticInterpretationPrioriOrPosteriori;
            Comments = other.Comments;
            Bibliography = other.Bibliography;
            SupportingInfo = other.SupportingInfo;
        }

        /// <summary>
        /// Returns null when the about block has no extra pairs, or when no property found a
        /// non-empty value under its label; otherwise returns a new instance with the matched
        /// properties set.
        /// </summary>
        public static ToolboxQmrfData FromAbout(ITbObjectAbout about)
        {
            if (about.AdditionalInfo == null || about.AdditionalInfo.Count == 0)
            {
                return null;
            }

            var qsarData = new ToolboxQmrfData();
            // GetProperties includes the inherited public properties, so labels such as
            // qmrf_data_Caption and qmrf_data_ContentLocation are looked up too.
            var properties = qsarData.GetType().GetProperties();
            // Labels are matched ignoring case, so QMRF_DATA_ENDPOINT fills Endpoint; two pairs
            // whose labels differ only in case make ToDictionary throw ArgumentException.
            var dict = about.AdditionalInfo.ToDictionary(p => p.Label, p => p.Value, StringComparer.InvariantCultureIgnoreCase);

            var matchingCount = 0;
            foreach (var propertyInfo in properties)
            {
                // A property whose label is absent keeps its default.
                if (dict.TryGetValue("qmrf_data_" + propertyInfo.Name, out var value))
                {
                    // Empty values are skipped and do not count as a match.
                    if (!string.IsNullOrEmpty(value))
                    {
                        if (propertyInfo.PropertyType == typeof(DateTime))
                        {
                            // The formats are tried in this order and the first that fits wins, so
                            // text valid in both slash forms is read day first: 03/04/yyyy gives
                            // day 3, month 4.
                            var formats = new[] { "dd/MM/yyyy", "MM/dd/yyyy", "yyyy-MM-dd" };

                            // On a parse failure the property keeps default(DateTime), yet the
                            // label still counts toward matchingCount below.
                            if (DateTime.TryParseExact(value, formats, global::System.Globalization.CultureInfo.InvariantCulture, global::System.Globalization.DateTimeStyles.None, out var dt))
                            {
                                propertyInfo.SetValue(qsarData, dt);
                            }
                        }
                        else
                        {
                            // Every other property receives the raw string value.
                            propertyInfo.SetValue(qsarData, value);
                        }
                        matchingCount++;
                    }
                }
            }

            // Only non-empty values count, so pairs whose labels all carry empty text yield null
            // rather than an empty instance.
            if (matchingCount == 0)
            {
                return null;
            }

            return qsarData;
        }
    }

    /// <summary>
    /// Static helpers that accept any IToolboxQmrf; the class holds no state.
    /// </summary>
    public class ToolboxQmrfTools
    {
        /// <summary>
        /// Combines the content location and the availability text. With both present it returns
        /// the location, a newline, then the availability text; with one missing it returns the
        /// other; with both missing it returns ContentLocation as it is, which may be null or
        /// empty.
        /// </summary>
        public static string QmrfModelAvailabilityInfo(IToolboxQmrf qmrf)
        {
            // Objects that are only IToolboxQmrf have no availability text, so they always get
            // ContentLocation back.
            if (!(qmrf is IToolboxQmrfData qmrfData) || string.IsNullOrEmpty(qmrfData.ModelInformationAvailability))
            {
                return qmrf.ContentLocation;
            }
            if (string.IsNullOrEmpty(qmrf.ContentLocation))
            {
                return qmrfData.ModelInformationAvailability;
            }

            return qmrf.ContentLocation + Environment.NewLine + qmrfData.ModelInformationAvailability;
        }

        public static string GetFullQmrfContentLocation(IToolboxQmrf qmrf, string qsarConfigFolder, bool filePathsAsLink)
        {
            if (string.IsNullOrEmpty(qmrf?.ContentLocation))
            {
                return null;
            }

            if (IsHttpOrHttpsLink(qmrf.ContentLocation))
            {
                return qmrf.ContentLocation;
            }

            var link = filePathsAsLink ? "file:///" : "";
            if (global::System.IO.Path.IsPathRooted(qmrf.ContentLocation))
            {
                link += qmrf.ContentLocation;
            }
            else
            {
                // Plain concatenation with no separator added, so qsarConfigFolder must end with a
                // path separator: folder cfg\ and location a.pdf give cfg\a.pdf, but folder cfg
                // gives cfga.pdf.
                link += qsarConfigFolder + qmrf.ContentLocation;
            }

            return link;
        }

        /// <summary>
        /// True only for an absolute URI with scheme http or https; relative paths, rooted file
        /// paths, other schemes and null give false.
        /// </summary>
        public static bool IsHttpOrHttpsLink(string link)
        {
            return Uri.TryCreate(link, UriKind.Absolute, out var uri) && (
                   uri.Scheme == Uri.UriSchemeHttp ||
                   uri.Scheme == Uri.UriSchemeHttps);
        }
    }
}
