using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using RENDALOR.Tools.IDNumbers;
using Toolbox.General.ChemId;
using Toolbox.General.Chemical;
using Toolbox.General.IUCLID.Id;
using Toolbox.General.Substance.Id;

namespace Toolbox.General.Substance
{
  /// <summary>
  /// A base abstract class for chemical substance,
  /// including monoconstituents, multiconstituents, UCBVs, mixture, etc.
  /// </summary>
  [DataContract]
  public abstract class BaseSubstance : ICasRegistred, ISubstanceIdentity, IIUCLIDIds
  {
    /// <summary>
    /// The element name "IUCLIDid" must stay as it is to read existing serialized data. It is
    /// omitted while no IUCLID id has been added.
    /// </summary>
    [DataMember(IsRequired = false, Name = "IUCLIDid", EmitDefaultValue = false)]
    private IUCLIDIds _iuclidIds;

    /// <summary>
    /// SMILES strucuture
    /// </summary>
    public abstract string StructureAsSmiles { get; }

    /// <summary>
    /// Toolbox Substance type
    /// </summary>
    public abstract SubstanceType SubstanceTypeTB { get; }

    #region IIUCLIDIDs

    /// <summary>
    /// List of IUCLID ids to which current substance is linked
    /// </summary>
    public IEnumerable<IIUCLIDIdPath> IUCLIDId => this._iuclidIds?.IUCLIDId ?? Enumerable.Empty<IIUCLIDIdPath>();

    /// <summary>
    /// Add new IUCLID id to the list
    /// </summary>
    /// <param name="id">IUCLID id to be added</param>
    public void AddIUCLIDId(IIUCLIDIdPath id)
    {
      if (this._iuclidIds == null)
      {
        this._iuclidIds = new IUCLIDIds();
      }

      this._iuclidIds.AddIUCLIDId(id);
    }

    #endregion

    #region Id

    /// <summary>
    /// Shared by every substance that has no ids of its own. The Add and Set methods create a
    /// private collection first, so this instance is not written through them.
    /// </summary>
    private static readonly IIdCollection EmptyId = new IDCollection();

    /// <summary>
    /// ChemIDs
    /// </summary>
    protected IIdCollection ChemIDs => this._idCollection ?? EmptyId;

    /// <summary>
    /// This is created only on the first added id, so a substance without ids serializes without a
    /// ChemicalIDs element.
    /// </summary>
    [DataMember(IsRequired = false, Name = "ChemicalIDs", EmitDefaultValue = false)]
    private IDCollection _idCollection;

    #endregion

    protected BaseSubstance(long? cas)
    {
      if (cas != null)
      {
        // The CAS number is stored as an int id under ToolboxConsts.ChemIdCas, and only when one
        // is given.
        this.AddIntId(ToolboxConsts.ChemIdCas, cas.Value);
      }
    }

    /// <summary>
    /// add IntId
    /// </summary>
    /// <param name="idName">id name</param>
    /// <param name="idValue">id value</param>
    public void AddIntId(string idName, long? idValue)
    {
      // A null value is ignored and does not create the collection.
      if (idValue == null)
      {
        return;
      }
      if (this._idCollection == null)
      {
        this._idCollection = new IDCollection();
      }
      this._idCollection.AddIntId(idName, idValue);

    }

    /// <summary>
    /// set CAS
    /// </summary>
    /// <param name="Cas">CAS number</param>
    public void SetCas(long? Cas)
    {
      // The collection is created even when Cas is null.
      if (this._idCollection == null)
      {
        this._idCollection = new IDCollection();
      }
      this._idCollection.SetCas(Cas);
    }

    /// <summary>
    /// add StringId
    /// </summary>
    public void AddStringId(string idName, string idValue)
    {
      // Null, empty or whitespace-only values are ignored.
      if (string.IsNullOrWhiteSpace(idValue))
      {
        return;
      }
      if (this._idCollection == null)
      {
        this._idCollection = new IDCollection();
      }
      this._idCollection.AddStringId(idName, idValue);
    }

    /// <summary>
    /// Add IdsCollection
    /// </summary>
    public void AddIDs(IIdCollection ids)
    {
      // A null or empty source adds nothing and does not create the collection.
      if (ids == null || ids.IsEmpty)
      {
        return;
      }
      if (this._idCollection == null)
      {
        this._idCollection = new IDCollection();
      }
      this._idCollection.Add(ids);
    }


    /// <summary>
    /// get id hash string
    /// </summary>
    public string HashString => this.Hash.ToString("N");

    /// <summary>
    /// Previously computed hash for current substance (used in equality members)
    /// </summary>
    protected Guid HashedSubstance = Guid.Empty;

    /// <summary>
    /// get final substance hash
    /// </summary>
    public virtual Guid Hash
    {
      // The hash is computed lazily and cached. Guid.Empty means not computed yet, so changes to
      // key data need ResetHash before the next read.
      get
      {
        if (this.HashedSubstance.Equals(Guid.Empty))
        {
          this.HashedSubstance = this.ComputeHash(this.GetStringHash);
        }

        return this.HashedSubstance;
      }
    }

    /// <summary>
    /// Fill main data that define substance for hashing
    /// </summary>
    public virtual void FillKeyData(StringBuilder sBuilder, Func<BaseSubstance, string> structKeySelector)
    {
      // The order is CAS, then structure key, then substance type. Changing the order or content
      // changes every hash, so earlier stored hashes would no longer match.
      sBuilder.Append(this.Cas.Value);
      sBuilder.Append(structKeySelector.Invoke(this));
      sBuilder.Append(this.SubstanceTypeTB);
    }

    /// <summary>
    /// Fill all related data for hashing
    /// </summary>
    public virtual void FillFullData(StringBuilder sBuilder, Func<BaseSubstance, string> structKeySelector)
    {
      this.FillKeyData(sBuilder, structKeySelector);
    }


    /// <summary>
    /// Reset hash for current substance
    /// </summary>
    protected virtual void ResetHash()
    {
      this.HashedSubstance = Guid.Empty;
    }

    /// <summary>
    /// Compute hash for current substance
    /// </summary>
    protected Guid ComputeHash(Func<BaseSubstance, string> structKeySelector)
    {
      // The full data string is hashed with 128-bit CityHash over its UTF-8 bytes, and the 16
      // bytes become the Guid.
      StringBuilder sb = new StringBuilder();
      this.FillFullData(sb, structKeySelector);
      var config = new global::System.Data.HashFunction.CityHash.CityHashConfig
      {
        HashSizeInBits = 128
      };
      return CitiHashExtensions.ComputeHashGuid(global::System.Data.HashFunction.CityHash.CityHashFactory.Instance.Create(config),sb.ToString());
    }

    /// <summary>
    /// Get SMILES as a string for hashing, might be overridden in derived classes
    /// </summary>
    /// <returns>SMILES as string</returns>
    protected virtual string GetStringHash(BaseSubstance substance)
    {
      // This uses this instance's StructureAsSmiles, not the argument.
      return this.StructureAsSmiles;
    }

    /// <summary>
    /// CAS number
    /// </summary>
    public CasNumber Cas => this.ChemIDs.Cas;

    /// <summary>
    /// EC number
    /// </summary>
    public long ECNumber => this.ChemIDs.EC;

    /// <summary>
    /// get all ids
    /// </summary>
    public IIdCollection SubstanceIDs => this.ChemIDs;

    /// <summary>
    /// get all ids as SubstanceIDs
    /// </summary>
    public IDCollection IdCollection { get => this._idCollection; set => this._idCollection = value; }
  }

  public static class CitiHashExtensions
  {
    /// <summary>
    /// One 64-bit hasher is created once and reused for every call.
    /// </summary>
    static readonly global::System.Data.HashFunction.CityHash.ICityHash lhasher;

    #region constructor

    static CitiHashExtensions()
    {
      var config = new global::System.Data.HashFunction.CityHash.CityHashConfig
      {
        HashSizeInBits = 64
      };
      lhasher = global::System.Data.HashFunction.CityHash.CityHashFactory.Instance.Create(config);
    }

    #endregion

    /// <summary>
    /// Hash 64 bits
    /// </summary>
    public static long GetConsistentHashCode(this string s)
    {
      // The 8 hash bytes are read as an Int64. Unlike string.GetHashCode, the value is the same
      // across processes. A null string throws ArgumentNullException.
      return BitConverter.ToInt64(lhasher
        .ComputeHash(global::System.Text.Encoding.UTF8.GetBytes(s)).Hash, 0);
    }

    /// <summary>
    /// compute string hash
    /// </summary>
    public static string ComputeHash(this global::System.Data.HashFunction.CityHash.ICityHash hasher, string s)
    {
      var hash = hasher.ComputeHashGuid(s);
      return hash.ToString("N");
    }

    /// <summary>
    /// compute string hash
    /// </summary>
    public static Guid ComputeHashGuid(this global::System.Data.HashFunction.CityHash.ICityHash hasher, string s)
    {
      // Guid(byte[]) needs exactly 16 bytes, so the hasher must be configured for 128 bits; the
      // 64-bit hasher above would throw ArgumentException.
      var result = hasher.ComputeHash(global::System.Text.Encoding.UTF8.GetBytes(s));
      return new Guid(result.Hash);
    }

    /// <summary>
    /// compute StringBuulder hash
    /// </summary>
    public static string ComputeHash(this global::System.Data.HashFunction.CityHash.ICityHash hasher, StringBuilder sb)
    {
      return ComputeHash(hasher, sb.ToString());
    }
  }
}
