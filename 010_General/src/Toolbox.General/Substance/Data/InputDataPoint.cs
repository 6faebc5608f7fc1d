/*
 * Represents one input data value together with its study context: endpoint path, descriptor and
 * metadata lists, study type, test material composition and IUCLID ids. SetTestMatirial stores the
 * composition and decides whether it matches the substance's own one, which
 * TestMaterialEqualToSubstance then reports. IUCLID ids are kept in an IUCLIDIds holder that is
 * created lazily, filled by AddIUCLIDId and read by IUCLIDId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Data;
using Toolbox.General.Substance.Connectivity;
using Toolbox.General.IUCLID.Id;

namespace Toolbox.General.Substance.Data;

[Serializable]
public class InputDataPoint : ToolboxData, ITestMaterial, IIUCLIDIds
{
    public readonly List<LabeledData> Descriptors = new List<LabeledData>();

    public readonly List<TextData> MetaData = new List<TextData>();

    private string _endpointPath;

    private Composition<AbstractSubstance<string, string>, string> _testMatirial;

    private bool _equalToSubstance;

    private IUCLIDIds _iuclidIds;

    private StudyType _studyType;


    /// <summary>
    /// Copies a data point but gives it a different unit. List entries and the test material are
    /// carried over as they are, and IUCLID ids are re-added one by one.
    /// </summary>
    public InputDataPoint(InputDataPoint source, IUnitInfo overrideUnit) : base(source.OwnValue, source.Qualifier, overrideUnit, source.MinValue, source.MinQualifier, source.MaxValue, source.MaxQualifier)
    {
        _studyType = source.StudyType;
        EndpointPath = source.EndpointPath;

        foreach (var p in source.MetaData)
        {
            MetaData.Add(p);
        }

        foreach (var p in source.Descriptors)
        {
            Descriptors.Add(p);
        }

        _equalToSubstance = source.TestMaterialEqualToSubstance;
        _testMatirial = source._testMatirial;

        foreach (var id in source.IUCLIDId)
        {
            AddIUCLIDId(id);
        }
    }

    /// <summary>
    /// Uses the given lists themselves rather than copies, and the match flag keeps its default of
    /// false.
    /// </summary>
    public InputDataPoint(List<LabeledData> descriptors, List<TextData> metaData)
    {
        Descriptors = descriptors;
        MetaData = metaData;
    }

    public InputDataPoint()
    {
        _equalToSubstance = true;
        _studyType = StudyType.Experimental;
    }

    public string EndpointPath
    {
        get
        {
            return _endpointPath;
        }

        set
        {
            _endpointPath = value;
        }
    }

    public Composition<AbstractSubstance<string, string>, string> Composition => _testMatirial;

    /// <summary>
    /// Sets the match flag only when it can decide. Equal references give true, and two non-null
    /// compositions are compared by Hash. If just one side is null, the flag keeps its previous
    /// value.
    /// </summary>
    public void SetTestMatirial(InputSubstance subsance, Composition<AbstractSubstance<string, string>, string> testmaterial)
    {
        _testMatirial = testmaterial;

        if (subsance.Composition == testmaterial)
        {
            _equalToSubstance = true;
        }

        if (subsance.Composition != null && testmaterial != null)
        {
            _equalToSubstance = (subsance.Composition.Hash == testmaterial.Hash);
        }
    }

    public bool TestMaterialEqualToSubstance => _equalToSubstance;

    public StudyType StudyType
    {
        get
        {
            return _studyType;
        }

        set
        {
            _studyType = value;
        }
    }

    public IEnumerable<IIUCLIDIdPath> IUCLIDId => _iuclidIds?.IUCLIDId ?? Enumerable.Empty<IIUCLIDIdPath>();

    /// <summary>
    /// Copies the value, range, qualifiers and unit from another ToolboxData, leaving the study
    /// context and ids untouched.
    /// </summary>
    public void SetData(ToolboxData other)
    {
        MinValue = other.MinValue;
        MaxValue = other.MaxValue;
        OwnValue = other.OwnValue;
        MinQualifier = other.MinQualifier;
        MaxQualifier = other.MaxQualifier;
        Qualifier = other.Qualifier;
        SetUnit(other.Unit);
    }

    public void AddIUCLIDId(IIUCLIDIdPath id)
    {
        if (_iuclidIds == null)
        {
            _iuclidIds = new IUCLIDIds();
        }

        _iuclidIds.AddIUCLIDId(id);
    }
}
