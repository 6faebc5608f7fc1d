// Stands in for the Toolbox server: the chemical store that the stand-in answers from,
// loaded from Store.json (a dozen chemicals with their names, SMILES and measured data).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ToolboxServer
{
    /// <summary>
    /// A chemical of the store with its measured data (endpoint key -> values).
    /// </summary>
    public class StoreChemical
    {
        public Guid Id { get; set; }

        public long Cas { get; set; }

        public IReadOnlyList<string> Names { get; set; }

        public string Smiles { get; set; }

        /// <summary>
        /// Gets or sets the EC number without its dashes (200-001-8 is 2000018), 0 for none.
        /// </summary>
        public long Ec { get; set; }

        public IReadOnlyDictionary<string, IReadOnlyList<JToken>> Data { get; set; }
    }

    /// <summary>
    /// An endpoint of the store: its path in the endpoint tree and the unit of its values.
    /// </summary>
    public class StoreEndpoint
    {
        public string Key { get; set; }

        public IReadOnlyList<string> Path { get; set; }

        public string Unit { get; set; }

        /// <summary>
        /// Gets or sets the metadata of the endpoint's values (label -> value).
        /// </summary>
        public IReadOnlyDictionary<string, string> Metadata { get; set; }
    }

    /// <summary>
    /// The chemicals, endpoints, sources and toolbox object names of the stand-in.
    /// </summary>
    public class ChemicalStore
    {
        public ChemicalStore(JObject store)
        {
            Database = (string)store["database"];
            Inventory = (string)store["inventory"];
            MetaboliteDatabase = (string)store["metaboliteDatabase"];
            IuclidServer = (string)store["iuclidServer"];
            InventoryCas = store["inventoryChemicals"]?.Select(c => (long)c).ToList() ?? new List<long>();
            MetaboliteDatabaseCas = store["metaboliteDatabaseChemicals"]?.Select(c => (long)c).ToList() ?? new List<long>();
            Identifiers = IdTable(store["identifiers"]);
            IuclidIds = IdTable(store["iuclidIds"]);
            Profilers = Names(store["profilers"]);
            Metabolisms = Names(store["metabolisms"]);
            Calculators = Names(store["calculators"]);
            Qsars = Names(store["qsars"]);
            QsarEndpoints = Map(store["qsarEndpoints"]);
            Endpoints = ((JObject)store["endpoints"]).Properties()
                .Select(p => new StoreEndpoint { Key = p.Name, Path = ((string)p.Value["path"]).Split('#'), Unit = (string)p.Value["unit"], Metadata = Map(store["metadata"]?[p.Name]) })
                .ToList();
            Chemicals = store["chemicals"].Select((c, i) => new StoreChemical
            {
                Id = IdOf(i),
                Cas = (long)c["cas"],
                Names = Names(c["names"]),
                Smiles = (string)c["smiles"],
                Ec = long.Parse(((string)store["ecNumbers"]?[c["cas"].ToString()] ?? "0").Replace("-", "")),
                Data = ((JObject)c["data"]).Properties().ToDictionary(p => p.Name, p => (IReadOnlyList<JToken>)p.Value.ToList())
            }).ToList();
            Source = store;
        }

        public string Database { get; }

        public string Inventory { get; }

        public string MetaboliteDatabase { get; }

        /// <summary>Gets the IUCLID server the database was imported from.</summary>
        public string IuclidServer { get; }

        /// <summary>Gets the CAS numbers of the chemicals of the inventory (the database holds all chemicals).</summary>
        public IReadOnlyList<long> InventoryCas { get; }

        /// <summary>Gets the CAS numbers of the chemicals of the metabolite database.</summary>
        public IReadOnlyList<long> MetaboliteDatabaseCas { get; }

        /// <summary>Gets the further identifiers of the chemicals: identifier name -> CAS number -> value.</summary>
        public IReadOnlyDictionary<string, IReadOnlyDictionary<long, string>> Identifiers { get; }

        /// <summary>Gets the IUCLID ids of the chemicals: IUCLID entity type -> CAS number -> id.</summary>
        public IReadOnlyDictionary<string, IReadOnlyDictionary<long, string>> IuclidIds { get; }

        public IReadOnlyList<string> Profilers { get; }

        public IReadOnlyList<string> Metabolisms { get; }

        public IReadOnlyList<string> Calculators { get; }

        public IReadOnlyList<string> Qsars { get; }

        /// <summary>
        /// Gets the endpoint (key) each QSAR predicts.
        /// </summary>
        public IReadOnlyDictionary<string, string> QsarEndpoints { get; }

        public IReadOnlyList<StoreEndpoint> Endpoints { get; }

        public IReadOnlyList<StoreChemical> Chemicals { get; }

        /// <summary>
        /// Gets the store as read, for the sections that only one group of calls reads (about, options, aops, descriptors).
        /// </summary>
        public JObject Source { get; }

        /// <summary>
        /// The store shipped with the stand-in.
        /// </summary>
        public static ChemicalStore Load()
        {
            using var stream = typeof(ChemicalStore).Assembly.GetManifestResourceStream("ToolboxServer.Store.json");
            using var reader = new StreamReader(stream);
            return new ChemicalStore(JObject.Parse(reader.ReadToEnd()));
        }

        public StoreChemical Find(Guid id) => Chemicals.FirstOrDefault(c => c.Id == id);

        /// <summary>
        /// The id of the store's chemical at <paramref name="index"/>: stable from one run to the next.
        /// </summary>
        private static Guid IdOf(int index) => new Guid(index + 1, 0x7b0c, 0x5e55, new byte[8]);

        private static IReadOnlyDictionary<string, IReadOnlyDictionary<long, string>> IdTable(JToken table) =>
            table == null
                ? new Dictionary<string, IReadOnlyDictionary<long, string>>()
                : ((JObject)table).Properties().ToDictionary(p => p.Name,
                    p => (IReadOnlyDictionary<long, string>)((JObject)p.Value).Properties().ToDictionary(c => long.Parse(c.Name), c => (string)c.Value));

        private static IReadOnlyList<string> Names(JToken names) => names.Select(n => (string)n).ToList();

        private static IReadOnlyDictionary<string, string> Map(JToken map) =>
            ((JObject)map)?.Properties().ToDictionary(p => p.Name, p => (string)p.Value) ?? new Dictionary<string, string>();
    }
}
