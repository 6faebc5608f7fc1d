/*
 * Extends ToolboxData with a nullable MolWeight taken from another IDataWithMolWeight at
 * construction and fixed afterwards.
 */
using System;
using RENDALOR.UoM.Interfaces;

namespace Toolbox.General.Data
{
  [Serializable]
  public class ToolboxDataWithMolWeight : ToolboxData, IDataWithMolWeight
  {
    private readonly double? _molWeight;

    public ToolboxDataWithMolWeight(IDataWithMolWeight other)
      : base(other)
    {
      _molWeight = other.MolWeight;
    }

    public double? MolWeight
    {
      get { return _molWeight; }
    }

    public override object Clone()
    {
      // Cloning goes through the copy constructor, so MolWeight carries over, null included.
      return new ToolboxDataWithMolWeight(this);
    }
  }
}
