/*
 * Connects substance storage to Newtonsoft.Json. Writing wraps a substance in an object that holds
 * a version number and a substance body produced by the version 2 writer. Reading loads that
 * object, picks a reader from its version and rebuilds an InputSubstance from the body. The
 * extractor delegates given to the constructor are passed on to the writer, which uses them to
 * turn structures and units into text.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Toolbox.General.Substance.Storage.V2;

namespace Toolbox.General.Substance.Storage
{
  /// <summary>
  /// Converter for JSON (de)serialization of ISubstance class.
  /// </summary>
  public class SubstanceJsonConverter<T, SMI, UNIT> : JsonConverter, ISimpleSubstanceChecker where T : AbstractSubstance<SMI, UNIT>
  {
    protected Func<T, string> SmilesExtractor;
    protected Func<UNIT, string> UnitExtractor;

    public SubstanceJsonConverter(Func<T, string> smilesExtractor, Func<UNIT, string> unitExtractor)
      : base()
    {
      this.SmilesExtractor = smilesExtractor;
      this.UnitExtractor = unitExtractor;
    }

    public bool IsSubstance(string json)
    {
      return new SimpleSubstanceChecker().IsSubstance(json);
    }

    /// <inheritdoc />
    public override bool CanConvert(Type objectType)
    {
      // InputSubstance is accepted besides T because reading yields an InputSubstance.
      return typeof(T).IsAssignableFrom(objectType) || objectType == typeof(InputSubstance);
    }

    /// <inheritdoc />
    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
      if (reader.TokenType == JsonToken.Null)
      {
        return null;
      }

      var jobj = JObject.Load(reader);
      var nVersion = jobj.SelectToken("version").Value<int>();
      SubstanceReader substanceReader;
      // Version 1 uses the original reader; 2 and any other number, for example 3, fall through to
      // the version 2 reader.
      switch (nVersion)
      {
        case 1:
          substanceReader = new SubstanceReader();
          break;
        case 2:
        default:
          substanceReader = new SubstanceReaderV2();
          break;
      }

      var jsub = jobj.SelectToken("substance") as JObject;

      var substance = substanceReader.Read(jsub);

      return substance;
    }

    /// <inheritdoc />
    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
      // Only values of type T can be written; anything else raises ArgumentException.
      var sub = value as T;
      if (sub == null)
      {
        throw new ArgumentException();
      }

      // The written version number is taken from the writer, so it matches the body format that
      // the writer produces.
      var super = new SubstanceWriterV2<T, SMI, UNIT>(writer, serializer, this.SmilesExtractor, this.UnitExtractor);

      writer.WriteStartObject();

      writer.WritePropertyName("version");
      writer.WriteValue(super.Version);

      writer.WritePropertyName("substance");
      super.WriteSubstance(sub);

      writer.WriteEndObject();
    }
  }
}
