/*
 * Holds the outcome of a metabolism run: the parent quantity, distinct product structures,
 * optional per-product quantities and a remark. It can be built from a problem message, from a raw
 * MetabolResult whose products are turned into structures by the task, or from ready lists.
 * SetValues checks that products and quantities pair up and sorts the products by ordinal RSmiles,
 * keeping each quantity with its product.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Control;
using Toolbox.Docking.Api.Objects.Metabolism;

namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects.Metabolism
{
  public class MetabolismResult
  {
    public float? ParentQuantity;

    /// <summary>
    /// Never null: callers get a shared empty list when no products were set.
    /// </summary>
    public IReadOnlyList<IStructure> Products => _products ?? NoProducts;

    private List<IStructure> _products;

    private static readonly IReadOnlyList<IStructure> NoProducts = new List<IStructure>();

    /// <summary>
    /// Null when no quantities were given or when all of them were null.
    /// </summary>
    public IReadOnlyList<float?> ProductsQuantities => _productsQuantities;

    private List<float?> _productsQuantities;

    public string Remark { get => _remark ?? string.Empty; private set => _remark = value; }

    private string _remark;

    public MetabolismResult(string problem)
    {
      Remark = problem;
    }

    public MetabolismResult(MetabolResult smiResult, IToolboxTask task)
    {
      // With no products only the remark is kept, and ParentQuantity stays null.
      if (smiResult.Products.Count == 0)
      {
        Remark = smiResult.Remark;
        return;
      }

      var quantities = new List<float?>();
      var products = new List<IStructure>(smiResult.Products.Count);
      for (int i = 0; i < smiResult.Products.Count; i++)
      {
        // Products equal to, or with the same RSmiles as, an earlier one are skipped; the quantity
        // is read at the same index, so only the first occurrence's quantity is kept.
        var str = task.CreateStructure(smiResult.Products[i], out _);
        if (products.Contains(str)) { continue; }
        if (products.Any(x => x.RSmiles == str.RSmiles)) { continue; }
        products.Add(str);
        quantities.Add(smiResult.ProductsQuantities[i]);
      }

      SetValues(smiResult.ParentQuantity, products, quantities, smiResult.Remark);
    }


    public MetabolismResult(float? parentQuantity, IEnumerable<IStructure> products, IEnumerable<float?> productsQuantities)
    {
      SetValues(parentQuantity, products, productsQuantities, string.Empty);
    }

    private void SetValues(float? parentQuantity, IEnumerable<IStructure> products, IEnumerable<float?> productsQuantities, string remark)
    {
      Remark = remark;
      ParentQuantity = parentQuantity;
      if (products != null)
        _products = new List<IStructure>(products);
      if (productsQuantities != null)
      {
        _productsQuantities = new List<float?>(productsQuantities);

        // Checked only after the quantities were stored, so a quantities list without products
        // always fails here.
        if (products == null) throw new ArgumentException("Metabolism quantities but not products!");
        if (Products.Count != ProductsQuantities.Count) throw new ArgumentException("Metabolism products and quantities count not match!");
        // Quantities that are all null carry no information and are dropped.
        if (_productsQuantities.All(x => !x.HasValue)) _productsQuantities = null;
      }

      if (_products != null)
      {
        if (_productsQuantities == null)
          _products.Sort((a, b) => StringComparer.Ordinal.Compare(a.RSmiles, b.RSmiles));
        else
        {
          // Pairs keep quantities aligned while sorting; products "O" and "C" with quantities 0.3
          // and 0.7 become "C" 0.7 and "O" 0.3.
          var pairs = _products.Select((t, i) => new Tuple<IStructure, float?>(t, _productsQuantities[i])).ToList();
          pairs.Sort((a, b) => StringComparer.Ordinal.Compare(a.Item1.RSmiles, b.Item1.RSmiles));
          _products = pairs.Select(b => b.Item1).ToList();
          _productsQuantities = pairs.Select(b => b.Item2).ToList();
        }
      }
    }
  }
}
