using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Toolbox.General.ChemId;
using Toolbox.General.Chemical;
using Toolbox.General.Substance.Connectivity;
using Toolbox.General.Substance.Data;
using Toolbox.General.IUCLID;
using Toolbox.General.IUCLID.Id;
using Toolbox.General.Substance.Id;
using Newtonsoft.Json;
using RENDALOR.Tools.IDNumbers;

namespace Toolbox.General.Substance
{
  /// <summary>
  /// Side table from a substance to an IUCLID UUID, shared process-wide and safe to use from
  /// several threads. Keys are matched by the dictionary's equality for InputSubstance.
  /// </summary>
  public static class InputSubstanceToIUCLIDUUIDHelper
  {
    private static readonly ConcurrentDictionary<InputSubstance, string> InputSubstanceToIUCLIDSource
      = new ConcurrentDictionary<InputSubstance, string>();

    public static void AddUUID(this InputSubstance subst, string uuid)
    {
      // A later call for the same substance replaces the UUID stored earlier.
      InputSubstanceToIUCLIDSource.AddOrUpdate(subst, invsubsst => uuid, (invsubsst, oldStr) => uuid);
    }

    public static string GetUUID(this InputSubstance subst)
    {
      // Reading removes the entry, so each stored UUID is returned once. A second call, or a
      // substance never added, gives an empty string.
      if (!InputSubstanceToIUCLIDSource.TryRemove(subst, out var uuid))
      {
        return "";
      }

      return uuid;
    }
  }


  /// <summary>
  /// provides an abstraction of substance loaded from a text file 
  /// (information might be insufficient to calculate it's unique 4 parameters
  /// CAS, Name, Molecular formula and SMILES)
  /// </summary>
  [Serializable]
  public class InputSubstance : AbstractSubstance<string, string>, IChemicalNames, IIUCLIDEntityId, IUCLID.Id.IIUCLIDNamedEntity
  {
    /// <summary>
    /// Copy constructor. Data is copied into a new list, so adding points to the copy leaves the
    /// original's list alone. The other members are assigned as they are.
    /// </summary>
    public InputSubstance(InputSubstance other)
      : this((long)other.Cas, other.AllNames, other.Smiles)
    {
      this.Data = other.Data.ToList();
      this.SubstanceType = other.SubstanceType;
      this.InChi = other.InChi;
      this.Composition = other.Composition;
      this.AddIDs(other.ChemIDs);
    }

    public bool IsTestMaterial;

    #region IIIUCLIDEntityId

    private IIUCLIDEntityId _iuclidEntity;

    public IIUCLIDEntityId IIUCLIDIdenity => _iuclidEntity;

    /// <summary>
    /// The IUCLID entity can be set only once; a second call throws. A null id leaves it unset, so
    /// a later call may still set it.
    /// </summary>
    public void SetIUCLIDntity(string id, IUCLIDIdType type, string dossierId, string name)
    {
      if (_iuclidEntity != null)
        throw new ArgumentException();

      if (id != null)
        _iuclidEntity = new IUCLIDEntityId(id, type, dossierId, name);
    }

    /// <summary>
    /// With no entity set, these members give null, Undefined or false.
    /// </summary>
    public string IUCLIDEntityId => _iuclidEntity?.IUCLIDEntityId;
    public IUCLIDIdType Type => _iuclidEntity?.Type ?? IUCLIDIdType.Undefined;

    public string IUCLIDName => _iuclidEntity?.IUCLIDName ?? null;

    public string DossierId => _iuclidEntity?.DossierId ?? null;

    public bool BelongsToDossier => _iuclidEntity?.BelongsToDossier ?? false;


    #endregion

    #region Fields.

    private ChemId.NamesCollection _names = new ChemId.NamesCollection();
    private List<InputDataPoint> _data = new List<InputDataPoint>();

    public InputSubstance(string smiles, Composition<AbstractSubstance<string, string>, string> composition,
      IDCollection idCollection
      ) : base(smiles)
    {
      this.Composition = composition;
      this.AddIDs(idCollection);
    }
    #endregion

    #region Constructor.
    /// <summary>
    /// Sets Smiles again after the base constructor has been given the same value.
    /// </summary>
    public InputSubstance(string smiles)
      : base(smiles)
    {
      this.Smiles = smiles;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="cas">CAS Number.</param>
    /// <param name="name">Chemical name.</param>
    /// <param name="smiles">SMILES notation from original source.</param>
    public InputSubstance(long cas, string name, string smiles)
      : base(cas, smiles)
    {
      this.Names.ChemicalName = name;
    }

    /// <summary>
    /// FilterNames
    /// </summary>
    /// <param name="listSeparator">Split of the names into set of names incase data contats listSeparator</param>
    public void FilterNames(string listSeparator)
    {
      this.Names.Filter(listSeparator);

    }
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="cas">CAS Number.</param>
    /// <param name="names">Chemical names.</param>
    /// <param name="smiles">SMILES notation from original source.</param>
    public InputSubstance(long cas, IEnumerable<string> names, string smiles)
      : base(cas, smiles)
    {
      // Every given name becomes a synonym; no chemical name is set here.
      this.Names.AddSynonims(names);
    }

    #endregion

    #region IChemStruct Members.
    /// <summary>
    /// Gets or sets the data for the chemical.
    /// </summary>
    public List<InputDataPoint> Data
    {
      get { return this._data; }
      set { this._data = value; }
    }

    public InputSubstanceType SubstanceType
    { get => _substanceType; set => _substanceType = value; }

    private InputSubstanceType _substanceType;

    /// <summary>
    /// Gets or sets the Names object that contains all chemical's names/synonyms.
    /// </summary>
    public ChemId.NamesCollection Names
    {
      get { return this._names; }
      set { this._names = value; }
    }

    public override string StructureAsSmiles => Smiles;
    /// <summary>
    /// A SubstanceType value outside the known members makes this getter throw.
    /// </summary>
    public override SubstanceType SubstanceTypeTB => _substanceType.ToSusbtanceType();

    /// <summary>
    /// Gets or sets the InChi string for the chemical.
    /// </summary>
    public string InChi
    {
      get { return this._inChi; }
      set { this._inChi = value; }
    }

    /// <summary>
    /// Gets the general name of the chemical.
    /// </summary>
    public string ChemicalName
    {
      get { return this.Names.ChemicalName; }
    }

    /// <summary>
    /// Gets the IUPAC name of the chemical.
    /// </summary>
    public string IupacName
    {
      get { return this.Names.IupacName; }
    }

    /// <summary>
    /// Gets the chemical synonyms from the database.
    /// </summary>
    public IEnumerable<string> Synonims
    {
      get { return this.Names.Synonims; }
    }

    public IEnumerable<string> AllNames => Names.AllNames;

    public bool Equals(IChemicalNames other)
    {
      return this.Names.Equals(other);
    }


    #endregion IChemStruct Members.

    #region Properties.

    private string _inChi;


    #endregion Properties.

    public string ToolboxSmiles { get; set; }

    public string Source { get; set; }


    public void UpdateSmiles(string smiles)
    {
      this.Smiles = smiles;
    }

    public IUCLIDIdPathLinkReady IUCLIDLink { get; set; }

    public int? RefId;
  }


  /// <summary>
  /// Maps each InputSubstanceType member one to one onto SubstanceType.
  /// </summary>
  public static class InputSubstanceTypeTraslate
  {
    public static SubstanceType ToSusbtanceType(this InputSubstanceType substanceType)
    {
      switch (substanceType)
      {
        case InputSubstanceType.Unknown:
          return SubstanceType.Unknown;
        case InputSubstanceType.MonoConstituent:
          return SubstanceType.MonoConstituent;
        case InputSubstanceType.MultiConstituent:
          return SubstanceType.MultiConstituent;
        case InputSubstanceType.Polymer:
          return SubstanceType.Polymer;
        case InputSubstanceType.Uvcb:
          return SubstanceType.Uvcb;
        case InputSubstanceType.Microorganism:
          return SubstanceType.Microorganism;
        case InputSubstanceType.Other:
          return SubstanceType.Other;
        default:
          // Any value not listed above, such as a cast integer, throws rather than falling back to
          // Unknown.
          throw new ArgumentOutOfRangeException(nameof(substanceType));
      }
    }

  }
}
