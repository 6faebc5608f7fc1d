/*
 * Round-trips substances through Newtonsoft.Json using a SubstanceJsonConverter. It writes the
 * version-2 layout and reads it back, and it also reads a hand-written version-1 document; both
 * tests check that identity, names, identifiers, compositions and the substance hash come through.
 * Chemical and Of build mono-constituent chemicals and compositions without quantities, and Ids
 * flattens identifiers into sorted "name=value" strings so that their storage order does not
 * matter. The last test covers turning a weight back into a source QA flag.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Toolbox.General;
using Toolbox.General.Data;
using Toolbox.General.Substance;
using Toolbox.General.Substance.Connectivity;
using Toolbox.General.Substance.QA;
using Toolbox.General.Substance.Storage;
using Xunit;

namespace Toolbox.Tests.General
{
    /// <summary>Substance JSON (v1 read, v2 write and read) through SubstanceJsonConverter, and the source QA flag.</summary>
    public class SubstanceStorageTests
    {
        /// <summary>
        /// The converter takes two delegates, one giving a substance's Smiles and one returning a
        /// string unchanged. Being static readonly, one instance serves every test in the class.
        /// </summary>
        private static readonly SubstanceJsonConverter<InputSubstance, string, string> Converter = new(s => s.Smiles, u => u);

        private static InputSubstance Chemical(long cas, string name, string smiles) =>
            new InputSubstance(cas, name, smiles) { SubstanceType = InputSubstanceType.MonoConstituent };

        /// <summary>
        /// Each constituent becomes a composition record with no qualifiers or values, in a
        /// composition made with the parameterless constructor.
        /// </summary>
        private static Composition<AbstractSubstance<string, string>, string> Of(params InputSubstance[] constituents)
        {
            var composition = new Composition<AbstractSubstance<string, string>, string>();
            foreach (InputSubstance constituent in constituents)
            {
                composition.AddConstituent(new CompositionRecord<AbstractSubstance<string, string>, string>(constituent));
            }
            return composition;
        }

        /// <summary>
        /// Integer and string identifiers are joined into one array and sorted, so two substances
        /// compare equal whenever they hold the same pairs, whatever their order.
        /// </summary>
        private static string[] Ids(InputSubstance s) =>
            s.SubstanceIDs.IntegerIds.Select(i => i.Name + "=" + i.Value)
                .Concat(s.SubstanceIDs.StringIds.Select(i => i.Name + "=" + i.Value)).OrderBy(x => x).ToArray();

        [Fact]
        public void V2WriteThenRead_KeepsIdentityCompositionsAndHash()
        {
            // A UVCB whose SMILES is that of its first constituent, palmitic acid.
            var substance = new InputSubstance(67701035, "Fatty acids, C16-18", "CCCCCCCCCCCCCCCC(=O)O") { SubstanceType = InputSubstanceType.Uvcb };
            substance.Names.IupacName = "hexadecanoic acid";
            substance.Names.AddSynonim("Palmitic acid");
            substance.AddIntId(ToolboxConsts.ChemIdEc, 2669283);
            substance.AddStringId("InChIKey", "IPCSVZSSVZVIGE-UHFFFAOYSA-N");
            var first = Of(Chemical(57103, "Palmitic acid", "CCCCCCCCCCCCCCCC(=O)O"));
            // The second composition carries the unit "%" and the values 80 and 95, so written
            // quantities are tested as well as bare constituents.
            var second = new Composition<AbstractSubstance<string, string>, string>("%", 80f, 95f, null);
            // This record has a qualified lower, upper and typical value (≥ 40, ≤ 60, about 50),
            // each of which must survive the round trip.
            second.AddConstituent(new CompositionRecord<AbstractSubstance<string, string>, string>(Chemical(57114, "Stearic acid", "CCCCCCCCCCCCCCCCCC(=O)O"),
                DataQualifier.GreaterOrEqual, 40f, DataQualifier.LessOrEqual, 60f, DataQualifier.Circa, 50f, "%", "%"));
            second.AddConstituent(new CompositionRecord<AbstractSubstance<string, string>, string>(Chemical(112801, "Oleic acid", "CCCCCCCCC=CCCCCCCCC(=O)O")));
            // The first composition is added with true. After reading, the test expects
            // Composition to be the very object at Compositions(0).
            substance.AddComposition(first, true);
            substance.AddComposition(second, false);
            // The hashes are taken before writing, so the assertions show that reading restores
            // them and does not produce different ones.
            Guid hash = substance.Hash;
            Guid[] compositionHashes = { first.Hash, second.Hash };

            string json = JsonConvert.SerializeObject(substance, Converter);
            var read = JsonConvert.DeserializeObject<InputSubstance>(json, Converter);

            Assert.True(Converter.IsSubstance(json));
            // The written JSON stores the substance hash as a GUID string under
            // substance.substance_id.
            Assert.Equal(hash, Guid.Parse((string)JObject.Parse(json)["substance"]["substance_id"]));
            Assert.Equal(67701035, read.Cas.Value);
            Assert.Equal("CCCCCCCCCCCCCCCC(=O)O", read.Smiles);
            Assert.Equal(InputSubstanceType.Uvcb, read.SubstanceType);
            Assert.Equal(substance.AllNames, read.AllNames);
            Assert.Equal(Ids(substance), Ids(read));
            // Both compositions come back in their original order, which the hash array below
            // checks pairwise.
            Assert.Equal(2, read.CompositionCount);
            Assert.Same(read.Compositions(0), read.Composition);
            Assert.Equal(compositionHashes, new[] { read.Compositions(0).Hash, read.Compositions(1).Hash });
            Assert.Equal(hash, read.Hash);
        }

        [Fact]
        public void V1Read_KeepsIdentityAndItsCompositionAsDefault()
        {
            // The version-1 layout splits identifiers into numerical and textual lists with
            // numbers written as strings, and has a single composition with constituents and
            // impurities.
            const string json = @"{ ""version"": 1, ""substance"": {
                ""smiles"": ""CCO"", ""substance_type"": ""MonoConstituent"",
                ""identifiers"": {
                    ""numerical"": [ { ""id"": ""CAS"", ""value"": ""64175"" }, { ""id"": ""EC"", ""value"": ""2005786"" } ],
                    ""textual"": [ { ""id"": ""InChIKey"", ""value"": ""LFQSCWFLJHTTHZ-UHFFFAOYSA-N"" } ] },
                ""chemical_names"": { ""name"": ""Ethanol"", ""iupac_name"": ""ethanol"", ""synonyms"": [ ""Ethyl alcohol"" ] },
                ""composition"": {
                    ""constituents"": [ { ""substance"": { ""smiles"": ""CCO"", ""substance_type"": ""MonoConstituent"",
                        ""identifiers"": { ""numerical"": [ { ""id"": ""CAS"", ""value"": ""64175"" } ] } } } ],
                    ""impurities"": [ { ""substance"": { ""smiles"": ""O"", ""substance_type"": ""MonoConstituent"",
                        ""identifiers"": { ""numerical"": [ { ""id"": ""CAS"", ""value"": ""7732185"" } ] } } } ] } } }";

            var read = JsonConvert.DeserializeObject<InputSubstance>(json, Converter);

            Assert.Equal(64175, read.Cas.Value);
            Assert.Equal("CCO", read.Smiles);
            // AllNames lists the name first, then the IUPAC name, then the synonyms.
            Assert.Equal(new[] { "Ethanol", "ethanol", "Ethyl alcohol" }, read.AllNames);
            // The CAS read from the numerical list appears among the identifiers as well as in
            // Cas.
            Assert.Equal(new[] { "CAS=64175", "EC=2005786", "InChIKey=LFQSCWFLJHTTHZ-UHFFFAOYSA-N" }, Ids(read));
            Assert.Equal(1, read.CompositionCount);
            Assert.Same(read.Compositions(0), read.Composition);
            Assert.Equal(64175, read.Composition.Constituents.Single().Component.Cas.Value);
            Assert.Equal(7732185, read.Composition.Impurities.Single().Component.Cas.Value);
            // The hash must equal that of a substance built from CAS, name and SMILES alone. The
            // extra identifiers, names and composition read here must therefore leave it
            // unchanged.
            Assert.Equal(Chemical(64175, "Ethanol", "CCO").Hash, read.Hash);
        }

        [Fact]
        public void SourceQaFlag_FromWeightSetsTheFlagAndRejectsUnknownWeights()
        {
            var flag = SubstanceSourceQaFlag.None;
            // FromWeight is expected to change the local variable it is called on. Feeding back
            // High's own weight must give High.
            flag.FromWeight(SubstanceSourceQaFlag.High.Weight());
            Assert.Equal(SubstanceSourceQaFlag.High, flag);

            // A weight that belongs to no flag must raise ArgumentException rather than leave the
            // flag as it was.
            Assert.Throws<ArgumentException>(() => flag.FromWeight(7));
        }
    }
}
