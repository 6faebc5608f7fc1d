/*
 * Records a data source by its caption together with the sub-caption chosen under it; both values
 * are set once by the constructor and are read-only afterwards.
 */
using System;
using System.Collections.Generic;

namespace Toolbox.General.Substance
{
  [Serializable]
  public class SelectedSource
  {
    public string Caption { get; private set; }
    public string SelectedSubCaption { get; private set; }
    public IEnumerable<string> AvailableSubCaptions { get; private set; }

    public SelectedSource(string caption, string selectedSubCaption)
    {
      this.Caption = caption;
      this.SelectedSubCaption = selectedSubCaption;
    }
  }
}
