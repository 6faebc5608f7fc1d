/*
 * Holds one metabolism outcome: the parent quantity, products keyed by Guid with a string each, a
 * list of product quantities and a remark. Data contract members are the private fields, and the
 * public properties only read them. The constructor copies the products and quantities and turns
 * null into empty collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Toolbox.General.Metabolism
{
    [DataContract(Name="TbMetabolismResult", Namespace="")]
    public class TbMetabolismResult
    {
        /// <summary>
        /// The serializer fills these fields directly and does not run the constructor, so the
        /// null-to-empty defaults hold only for instances built in code.
        /// </summary>
        [DataMember(Name = "ParentQuantity")]
        float? _parentQuantity;
        [DataMember(Name = "Products")]
        Dictionary<Guid, string> _products;
        [DataMember(Name = "ProductsQuantities")]
        List<float?> _productsQuantities;
        [DataMember(Name = "Remark")]
        string _remark;

        public TbMetabolismResult(float? parentQuantity, IReadOnlyDictionary<Guid, string> products, IEnumerable<float?> productsQuantities, string remark)
        {
            this._parentQuantity = parentQuantity;
            // Copied into a new dictionary so the caller's collection cannot change this result
            // afterwards.
            this._products = products?.ToDictionary(kvp=> kvp.Key, kvp=>kvp.Value) ?? new Dictionary<Guid, string>();
            // Kept as a separate list; nothing here ties its entries to the product entries.
            this._productsQuantities = productsQuantities?.ToList() ?? new List<float?>();
            this._remark = remark;
        }

        public float? ParentQuantity => _parentQuantity;

        public IReadOnlyDictionary<Guid, string> Products => _products;

        public IReadOnlyList<float?> ProductsQuantities => _productsQuantities;

        public string Remark => _remark;
    }
}
