using System;

namespace Toolbox.General.Objects.Qsars
{
    /// <summary>
    /// Every member declared here except QmrfDate is a string, so the content is free text that
    /// this type does not check.
    /// </summary>
    public interface IToolboxQmrfData : IToolboxQmrf
    {
        // AUTHORS and CONTACT INFORMATION for the QMRF (section 1.6)
        string OtherRelatedModels { get; }

        // SOFTWARE NAME and VERSION USED TO BUILD THE QMRF (for section 2)
        string SoftwareNameVersion { get; }

        // CUURENT DATE as well as AUTHORS and CONTACT INFORMATION for the QMRF (section 1.6)
        DateTime QmrfDate { get; }
        string QmrfAuthorsNamesContacts { get; }

        // SECOND thru nth UPDATES to the QMRF
        string QmrfUpdates { get; }
        /// <summary>
        /// Kept as text, unlike QmrfDate, which is a DateTime.
        /// </summary>
        string DateOfQmrfUpdates { get; }

        // MODEL DEVELOPER AUTHORS and CONTACT INFORMATION (for section 1.3)
        string ModelDevelopersNamesContacts { get; }

        // YEAR OF RELEASE/PUBLICATION OF MODEL (for section 1.3)
        string ModelYearOfReleaseOrPublication { get; }
        string ModelReferencesToPapersAndSoftware { get; }
        string ModelInformationAvailability { get; }

        // QMRF DEVELOPED BY ANOTHER ORGANIZATION (section 1.6)
        string AnotherQmrfForTheSameModel { get; }

        /// <summary>
        /// The endpoint block holds species, endpoint, comment and units, all plain strings.
        /// </summary>
        string EndpointSpecies { get; }
        string Endpoint { get; }
        string EndpointComment { get; }
        string EndpointUnits { get; }
        // What is predicted
        string DependentVariable { get; }
        string ExperimentalProtocol { get; }
        string EndpointDataQualityAndVariability { get; }
        
        // Type of algorithm used for modeling
        string Type { get; }
        string AlgorithmDescription { get; }
        string Descriptors { get; }
        string DescriptorSelection { get; }
        string DescriptorGenerationAlgorithm { get; }
        string DescriptorGenerationSoftwareNameVersion { get; }
        string ApplicabilityDomainDescription { get; }
        string ApplicabilityDomainAssessmentMethod { get; }
        string ApplicabilityDomainAssessmentSoftwareNameVersion { get; }
        string ApplicabilityLimits { get; }
        string TrainingSetAvailability { get; }
        string TrainingSetInformation { get; }
        string TrainingSetDescriptorsData { get; }
        string TrainingSetResponseData { get; }
        // NOT within the TS but could be QSAR_TAB
        string TrainingSetOtherInformation { get; }

        // Example: Mangeling descriptors according to a procedure.
        string PreprocessingBeforeModeling { get; }
        /// <summary>
        /// Statistics are text here, not numbers; counts live separately in
        /// IToolboxModelStatistics.
        /// </summary>
        string StatisticsGoodnessOfFit { get; }
        string StatisticsLeaveOneOutCrossValidation { get; }
        string StatisticsLeaveManyOutCrossValidation { get; }
        string StatisticsYScrambling { get; }
        // Resampling
        string StatisticsBootstrap { get; }
        // NOT within the above
        string StatisticsOther { get; }
        /// <summary>
        /// The external validation set fields parallel the training set fields above.
        /// </summary>
        string ExternalValidationSetAvailability { get; }
        string ExternalValidationSetInformation { get; }
        string ExternalValidationSetDescriptorsData { get; }
        string ExternalValidationSetResponseData { get; }
        string ExternalValidationSetOtherInfo { get; }
        string TestSetExperimentalDesign { get; }
        string ExternalValidationPredictivityStatistics { get; }
        string ExternalValidationSetPredictivityAssessment { get; }
        string ExternalValidationComments { get; }
        /// <summary>
        /// The mechanistic interpretation block follows, then general comments and references.
        /// </summary>
        string MechanisticBasis { get; }
        string MechanisticInterpretationPrioriOrPosteriori { get; }
        string MechanisticInterpretationOtherInfo { get; }
        string Comments { get; }
        string Bibliography { get; }
        string SupportingInfo { get; }
    }
}
