/*
 * Serialises substances to JSON in a version 2 layout through a Newtonsoft JsonWriter.
 * WriteSubstance writes one object per substance with its id, identifiers, SMILES, type, optional
 * names and compositions. Each composition lists its constituents, additives and impurities, and
 * each such record nests a full substance by calling WriteSubstance again, so the output recurses
 * through the composition tree. Every method opens and closes its own object or array, so the
 * calls must stay balanced for the writer to produce valid JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Toolbox.General.ChemId;
using Toolbox.General.Data;
using Toolbox.General.Substance.Connectivity;
using Toolbox.General.Substance.Data;

namespace Toolbox.General.Substance.Storage;

public class SubstanceWriterV2<T, SMI, UNIT> : SubstanceWriter<T, SMI, UNIT> where T : AbstractSubstance<SMI, UNIT>
{
    public SubstanceWriterV2(JsonWriter writer, JsonSerializer serializer, Func<T, string> smilesExtractor, Func<UNIT, string> unitExtractor)
        : base(writer, serializer, smilesExtractor, unitExtractor)
    {
        // Version is assigned after the base constructor has run, so 2 is the value this writer
        // holds.
        Version = 2;
    }

    protected void WriteComponent(CompositionRecord<AbstractSubstance<SMI, UNIT>, UNIT> record)
    {
        Writer.WriteStartObject();

        // Writes the range bounds first and then the typical value; each qualifier is turned into
        // text by the selector before it is written.
        WriteProperty("min_value", record.Min);
        WriteProperty("min_qualifier", record.MinQualifier, q => q.ToText());
        WriteProperty("max_value", record.Max);
        WriteProperty("max_qualifier", record.MaxQualifier, q => q.ToText());
        WriteProperty("unit", record.UnitRealAsText);

        WriteProperty("typical_value", record.TypicalValue);
        WriteProperty("typical_qualifier", record.TypicalQualifier, q => q.ToText());
        WriteProperty("typical_unit", record.UnitTypicalAsText);

        // The property name is followed directly by the substance object, which becomes its value.
        // The cast throws InvalidCastException if the component is not a T.
        Writer.WritePropertyName("substance");
        WriteSubstance((T)record.Component);

        Writer.WriteEndObject();
    }

    /// <summary>
    /// Writes a named array with one object per record. An empty list would produce an empty array,
    /// so WriteComposition skips empty lists before calling this method.
    /// </summary>
    protected void WriteComponents(string label, IReadOnlyList<CompositionRecord<AbstractSubstance<SMI, UNIT>, UNIT>> component)
    {
        Writer.WritePropertyName(label);

        Writer.WriteStartArray();

        foreach (var record in component)
        {
            WriteComponent(record);
        }

        Writer.WriteEndArray();
    }

    protected void WriteComposition(Composition<AbstractSubstance<SMI, UNIT>, UNIT> composition)
    {
        Writer.WriteStartObject();

        WriteProperty("max", composition.DegreeOfPuritiMax);
        WriteProperty("min", composition.DegreeOfPuritiMin);
        WriteProperty("unit", composition.UnitAsText);

        // Each list is written only when it is non-null and non-empty, so a reader of the output
        // must treat a missing key as having no entries.
        if (composition.Constituents != null && composition.Constituents.Count > 0)
        {
            WriteComponents("constituents", composition.Constituents);
        }

        if (composition.Additives != null && composition.Additives.Count > 0)
        {
            WriteComponents("additives", composition.Additives);
        }

        if (composition.Impurities != null && composition.Impurities.Count > 0)
        {
            WriteComponents("impurities", composition.Impurities);
        }

        Writer.WriteEndObject();
    }

    /// <summary>
    /// The chemical_names object is always written, but blank names and an empty synonym list are
    /// left out, so the object can be empty.
    /// </summary>
    public void WriteSubstanceNames(IChemicalNames names)
    {
        Writer.WritePropertyName("chemical_names");
        Writer.WriteStartObject();

        if (!string.IsNullOrEmpty(names.ChemicalName))
        {
            WriteProperty("name", names.ChemicalName);
        }

        if (!string.IsNullOrEmpty(names.IupacName))
        {
            WriteProperty("iupac_name", names.IupacName);
        }

        if (names.Synonims.Any())
        {
            Writer.WritePropertyName("synonyms");
            Writer.WriteStartArray();

            foreach (var name in names.Synonims)
            {
                Writer.WriteValue(name);
            }

            Writer.WriteEndArray();
        }

        Writer.WriteEndObject();
    }

    /// <summary>
    /// The numerical and textual arrays are both always written, even when they are empty. Numeric
    /// id values are converted with ToString before writing.
    /// </summary>
    public void WriteSubstanceIdentifiers(Id.IIdCollection ids)
    {
        Writer.WritePropertyName("identifiers");
        Writer.WriteStartObject();

        Writer.WritePropertyName("numerical");

        Writer.WriteStartArray();

        foreach (var value in ids.IntegerIds)
        {
            Writer.WriteStartObject();

            WriteProperty("id", value.Name);
            WriteProperty("value", value.Value, x => x.ToString());

            Writer.WriteEndObject();
        }

        Writer.WriteEndArray();

        Writer.WritePropertyName("textual");
        Writer.WriteStartArray();

        foreach (var value in ids.StringIds)
        {
            Writer.WriteStartObject();

            WriteProperty("id", value.Name);
            WriteProperty("value", value.Value);

            Writer.WriteEndObject();
        }

        Writer.WriteEndArray();


        Writer.WriteEndObject();
    }

    public virtual void WriteCompositions(T substance)
    {
        // A substance without compositions gets no compositions property at all. Otherwise every
        // index from 0 to count-1 is fetched and written in order.
        if (substance.CompositionCount >= 1)
        {
            Writer.WritePropertyName("compositions");
            Writer.WriteStartArray();

            for (int i = 0; i < substance.CompositionCount; i++)
            {
                var composition = substance.Compositions(i);
                WriteComposition(composition);
            }

            Writer.WriteEndArray();
        }
    }

    /// <summary>
    /// Properties are written in a fixed order: id, identifiers, smiles, type, names, then
    /// compositions.
    /// </summary>
    public override void WriteSubstance(T substance)
    {
        Writer.WriteStartObject();

        WriteProperty("substance_id", substance.Hash);

        WriteSubstanceIdentifiers(substance.SubstanceIDs);

        var smiles = SmilesExtractor(substance);
        WriteProperty("smiles", smiles);

        WriteProperty("substance_type", substance.SubstanceTypeTB.ToString());

        // Only substances that also implement IChemicalNames get a chemical_names block.
        if (substance is IChemicalNames names)
        {
            WriteSubstanceNames(names);
        }

        WriteCompositions(substance);

        Writer.WriteEndObject();
    }
}
