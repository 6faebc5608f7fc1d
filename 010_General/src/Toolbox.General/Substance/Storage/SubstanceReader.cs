/*
 * Rebuilds an InputSubstance from the version 1 JSON body. ReadSubstance creates the substance
 * from smiles and substance_type, then fills in identifiers, names and the composition, in that
 * order. Each composition component reads its nested substance through ReadSubstance again, so the
 * nesting can go to any depth. ReadValue is the shared lookup: it reports a missing key through
 * ReadResut.IsOk instead of failing, so absent optional fields are skipped. Most steps are
 * virtual, so a derived reader can replace them one at a time.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Toolbox.General.Data;
using Toolbox.General.Substance.Connectivity;

namespace Toolbox.General.Substance.Storage
{
  public class SubstanceReader
  {
    /// <summary>
    /// Pairs a looked-up value with whether its key was found, so a missing key can be told apart
    /// from a found key whose value is a default.
    /// </summary>
    public class ReadResut<T>
    {
      public bool IsOk { get; set; }
      public T Result { get; set; }

      public ReadResut()
      {
        this.IsOk = false;
      }
    }

    public virtual int Version => 1;

    public InputSubstance Read(JObject obj)
    {
      return ReadSubstance(obj);
    }

    /// <summary>
    /// An absent qualifier becomes DataQualifier.None; a present one is parsed from its text with
    /// FromString.
    /// </summary>
    private DataQualifier ProecessQualfier(ReadResut<string> qual)
    {
      return qual.IsOk ? DataQualifierExtensions.FromString(qual.Result, false) : DataQualifier.None;
    }
        
    /// <summary>
    /// Reads one component: min, max and typical bounds, each with an optional qualifier, plus one
    /// unit shared by min and max, a separate typical unit and the nested substance.
    /// </summary>
    protected virtual CompositionRecord<AbstractSubstance<string, string>, string> ReadComponent(JObject obj)
    {
      ReadResut<float> minFloat = this.ReadValue<float>(obj, "min_value");
      ReadResut<string> minQualifier = this.ReadValue<string>(obj, "min_qualifier");

      DataQualifier finalMinQualifier = ProecessQualfier(minQualifier);
      

      ReadResut<float> maxValue = this.ReadValue<float>(obj, "max_value");
      ReadResut<string> maxQualifier = this.ReadValue<string>(obj, "max_qualifier");
      DataQualifier finalMaxQualifier = ProecessQualfier(maxQualifier);
      ReadResut<string> minMaxUnit = this.ReadValue<string>(obj, "unit");

      ReadResut<float> typFloat = this.ReadValue<float>(obj, "typical_value");
      ReadResut<string> typQualifier = this.ReadValue<string>(obj, "typical_qualifier");
      DataQualifier finalTypQualifier = ProecessQualfier(typQualifier);
      ReadResut<string> typUnit = this.ReadValue<string>(obj, "typical_unit");

      // Every component must carry a substance object; it is read with the full ReadSubstance, so
      // a component can hold its own compositions.
      var substance = this.ReadValue<JObject>(obj, "substance");
      var substanceInSubstance = ReadSubstance(substance.Result);

      // Absent bounds become null rather than 0, and missing units stay null; for example,
      // min_value 10 with no max_value gives min 10 and max null.
      return new CompositionRecord<AbstractSubstance<string, string>, string>(substanceInSubstance, finalMinQualifier, minFloat.IsOk ? minFloat.Result : null, finalMaxQualifier, maxValue.IsOk ? maxValue.Result : null, finalTypQualifier, typFloat.IsOk ? typFloat.Result : null, typUnit.Result, minMaxUnit.Result);
    }

    /// <summary>
    /// Does nothing when the array key was absent; otherwise each element is read as a component
    /// and filed under the given component type.
    /// </summary>
    protected virtual void ReadAndAddComponents(ComponentType compType, ReadResut<JArray> jarr, Composition<AbstractSubstance<string, string>, string> composition)
    {
      if (!jarr.IsOk)
      {
        return;
      }

      foreach (var obj in jarr.Result)
      {
        CompositionRecord<AbstractSubstance<string, string>, string> comp = this.ReadComponent(obj as JObject);
        composition.AddComponent(compType, comp);
      }

    }

    /// <summary>
    /// The composition is attached to the substance before its components are read; defaultC is
    /// passed unchanged to AddComposition.
    /// </summary>
    protected virtual void ReadComposition(JObject obj, InputSubstance substance, bool defaultC)
    {
      ReadResut<float> cf = this.ReadValue<float>(obj, "max");
      
      ReadResut<float> mf = this.ReadValue<float>(obj, "min");
      ReadResut<string> ms = this.ReadValue<string>(obj, "unit");
      var composition = new Composition<AbstractSubstance<string, string>, string>(ms.Result, mf.IsOk ? mf.Result : null, cf.IsOk ? cf.Result : null, null);
      substance.AddComposition(composition,defaultC);

      // Each of the three lists is optional; ReadAndAddComponents skips any list that is missing.
      ReadResut<JArray> ca = this.ReadValue<JArray>(obj, "constituents");
      ReadResut<JArray> cb = this.ReadValue<JArray>(obj, "additives");
      ReadResut<JArray> cc = this.ReadValue<JArray>(obj, "impurities");

      ReadAndAddComponents(ComponentType.Constituent, ca, composition);
      ReadAndAddComponents(ComponentType.Aditive, cb, composition);
      ReadAndAddComponents(ComponentType.Impurity, cc, composition);
    }

    /// <summary>
    /// Calls process with the id and value of each entry that has both; entries missing either one
    /// are skipped, and a null array does nothing.
    /// </summary>
    private void ProcessIdentifiers(JArray identifiers, Action<string, string> process)
    {
      if (identifiers == null)
      {
        return;
      }

      foreach (var identifier in identifiers)
      {
        ReadResut<string> idl = this.ReadValue<string>(identifier as JObject, "id");
        ReadResut<string> val = this.ReadValue<string>(identifier as JObject, "value");
        if (idl.IsOk && val.IsOk)
        {
          process(idl.Result, val.Result);
        }
      }
    }

    /// <summary>
    /// Names are optional. When chemical_names is present, name and iupac_name replace the
    /// substance's current values, and each synonyms element is added as its string form.
    /// </summary>
    protected virtual void ReadSubstanceNames(JObject obj, InputSubstance substance)
    {
      ReadResut<JObject> names = this.ReadValue<JObject>(obj, "chemical_names");

      if (!names.IsOk)
      {
        return;
      }

      ReadResut<string> label = this.ReadValue<string>(names.Result, "name");
      if (label.IsOk)
      {
        substance.Names.ChemicalName = label.Result;
      }

      ReadResut<string> iupac = this.ReadValue<string>(names.Result, "iupac_name");

      if (iupac.IsOk)
      {
        substance.Names.IupacName = iupac.Result;
      }

      var synonyms = this.ReadValue<JArray>(names.Result, "synonyms");

      if (synonyms.IsOk)
      {
        foreach (var synonym in synonyms.Result)
        {
          string synStr = synonym.ToString();

          substance.Names.AddSynonim(synStr);
        }
      }
    }

    protected virtual void ReadIdentifiers(JObject obj, InputSubstance substance)
    {
      ReadResut<JObject> identifiers = this.ReadValue<JObject>(obj, "identifiers");
      if (!identifiers.IsOk)
      {
        return;
      }

      var numerical = this.ReadValue<JArray>(identifiers.Result, "numerical");
      // Each numerical value must be an integer string, since long.Parse throws on anything else;
      // for example "50000" becomes 50000. A missing numerical array gives null here, and
      // ProcessIdentifiers ignores it.
      ProcessIdentifiers(numerical.Result,
        (name, value) => { substance.AddIntId(name, long.Parse(value)); });

      ReadResut<JArray> textual = this.ReadValue<JArray>(identifiers.Result, "textual");

      ProcessIdentifiers(textual.Result,
        (name, value) => { substance.AddStringId(name, value); });
    }
    /// <summary>
    /// A version 1 body holds at most one composition object, and it is read as the default
    /// composition (defaultC true).
    /// </summary>
    protected virtual void ReadCompositions(Newtonsoft.Json.Linq.JObject obj, InputSubstance substance)
    {
      ReadResut<JObject> compJcosn = ReadValue<JObject>(obj, "composition");

      if (!compJcosn.IsOk)
      {
        return;
      }
      // case of substannce has single composition
      ReadComposition(compJcosn.Result, substance, true);
    }
    protected virtual InputSubstance ReadSubstance(JObject obj)
    {
      ReadResut<string> smiles = this.ReadValue<string>(obj, "smiles");
      ReadResut<string> type = this.ReadValue<string>(obj, "substance_type");

      // The substance is created with CAS 0 and an empty name before identifiers and names are
      // read; a missing smiles value becomes an empty string.
      var substance = new InputSubstance(0, string.Empty, smiles.Result ?? "");
      // substance_type must be present and must match an InputSubstanceType member name exactly,
      // because this Enum.Parse overload is case-sensitive and throws otherwise.
      substance.SubstanceType = (InputSubstanceType)Enum.Parse(typeof(InputSubstanceType), type.Result);

      ReadIdentifiers(obj, substance);

      ReadSubstanceNames(obj, substance);

      ReadCompositions(obj, substance);

      return substance;
    }

    /// <summary>
    /// Looks up label as a JSON path on obj. A label that contains whitespace is wrapped in bracket
    /// notation, for example "typical value" becomes ['typical value'], so the whole label is
    /// treated as one property name.
    /// </summary>
    protected ReadResut<T> ReadValue<T>(JObject obj, string label)
    {
      if (label.Any(x => char.IsWhiteSpace(x)))
      {
        label = "['" + label+"']";
      }

      var item = obj.SelectToken(label);
      if (item == null)
      {
        return new ReadResut<T>();
      }

      // A found token is converted to T, so a token that cannot be converted throws instead of
      // returning IsOk false.
      var val = item.Value<T>();

      return new ReadResut<T>() { IsOk = true, Result = val };
    }
  }
}
