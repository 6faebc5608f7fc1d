/*
 * Base for format-specific substance writers. Each writer emits a substance's properties into an
 * already opened JSON object, using a shared JsonWriter and JsonSerializer. Subclasses implement
 * WriteSubstance and set Version, and the converter writes that Version next to the body.
 */
using System;
using Newtonsoft.Json;
using Toolbox.General.Data;

namespace Toolbox.General.Substance.Storage
{
  public abstract class SubstanceWriter<T, SMI, UNIT> where T : AbstractSubstance<SMI, UNIT>
  {
    protected JsonWriter Writer;
    protected JsonSerializer Serializer;
    protected Func<T, string> SmilesExtractor;
    protected Func<UNIT, string> UnitExtractor;

    public int Version { get; protected set; }

    public SubstanceWriter(JsonWriter writer, JsonSerializer serializer,
      Func<T, string> smilesExtractor, Func<UNIT,string> unitExtractor)
    {
      this.Writer = writer;
      this.Serializer = serializer;
      this.SmilesExtractor = smilesExtractor;
      this.UnitExtractor = unitExtractor;
    }

    /// <summary>
    /// Null values are skipped and no property name is written for them. When toString is given,
    /// the value is converted first and also skipped if the text is null or empty; otherwise the
    /// raw value is serialized.
    /// </summary>
    protected void WriteProperty<PROP>(string label, PROP prop, Func<PROP, string> toString = null )
    {
      if (prop == null)
      {
        return;
      }

      if (toString != null)
      {
        var stringVal = toString(prop);
        if (string.IsNullOrEmpty(stringVal))
        {
          return;
        }
        Writer.WritePropertyName(label);
        Serializer.Serialize(Writer, stringVal);
      }
      else
      {
        Writer.WritePropertyName(label);
        Serializer.Serialize(Writer, prop);
      }
    }

    /// <summary>
    /// DataQualifier.None is left out; any other qualifier is written as its text form.
    /// </summary>
    protected void WriteQualifier(string label, DataQualifier prop)
    {
      if (prop == DataQualifier.None)
        return;

      var textVal = DataQualifierExtensions.ToText(prop);
      Writer.WritePropertyName(label);
      Serializer.Serialize(Writer, textVal);
    }

    public abstract void WriteSubstance(T substance);
  }
}
