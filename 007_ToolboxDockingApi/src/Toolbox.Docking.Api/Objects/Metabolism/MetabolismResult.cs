using System;
using System.Collections.Generic;
using System.Linq;

namespace Toolbox.Docking.Api.Objects.Metabolism
{
    /// <summary>
    /// Result of a metabolism simulator.
    /// </summary>
    [Serializable]
    public sealed class MetabolResult
    {
        /// <summary>
        /// These shared empty lists are returned whenever a backing field is null, so Products and
        /// ProductsQuantities never return null.
        /// </summary>
        private static readonly IReadOnlyList<string> NoProducts = new List<string>();
        private static readonly IReadOnlyList<float?> NoProductsQ = new List<float?>();

        private readonly IReadOnlyList<string> _products;
        private readonly IReadOnlyList<float?> _productsQuantities;

        /// <summary>
        /// What products were produced?
        /// </summary>
        public IReadOnlyList<string> Products => _products ?? NoProducts;

        /// <summary>
        /// How large was the quantity of each product?
        /// </summary>
        public IReadOnlyList<float?> ProductsQuantities => _productsQuantities ?? NoProductsQ;

        /// <summary>
        /// Maybe a remark about additional info.
        /// </summary>
        public readonly string Remark;

        /// <summary>
        /// How much of parent remained in simulated system?
        /// </summary>
        public readonly float? ParentQuantity;

        /// <summary>
        /// Error result constructor. All other properties are null.
        /// </summary>
        /// <param name="problem">A maybe exception or a log item describing that calculation was not performed.</param>
        public MetabolResult(string problem)
        {
            // For an error result both lists are empty and ParentQuantity stays null. A null
            // problem becomes an empty Remark, so Remark is never null.
            _products = NoProducts;
            _productsQuantities = NoProductsQ;
            Remark = problem ?? string.Empty;
        }

        /// <summary>
        /// Constructor for a regular result of metabolism simulation and the context for simulated quantitites.
        /// </summary>
        /// <param name="parentQuantity">How much of parent remained in simulated system?</param>
        /// <param name="products">What products were produced?</param>
        /// <param name="productsQuantities">How large was the quantity of each product?</param>
        public MetabolResult(float? parentQuantity, IEnumerable<string> products, IEnumerable<float?> productsQuantities)
        {
            Remark = string.Empty;
            ParentQuantity = parentQuantity;
            // Products and quantities must be given together or both be null. Each input is copied
            // into a List before the checks, so a lazy sequence is enumerated only once.
            if (products != null)
            {
                this._products = new List<string>(products);
                if (productsQuantities == null)
                    throw new ArgumentException("Metabolism products but not quantities!");
            }
            else _products = null;
            if (productsQuantities != null)
            {
                this._productsQuantities = new List<float?>(productsQuantities);
                if (products == null)
                    throw new ArgumentException("Metabolism quantities but not products!");
                // The counts must match because quantities pair with products by index; for
                // example, 3 products with 2 quantities throws. When both inputs are null the
                // fields stay null and the getters fall back to the shared empty lists.
                if (Products.Count != ProductsQuantities.Count)
                    throw new ArgumentException("Metabolism products and quantities count not match!");
            }
            else _productsQuantities = null;
        }
    }
}
