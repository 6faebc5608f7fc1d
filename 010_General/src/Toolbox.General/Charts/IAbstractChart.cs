/*
 * Contract for a disposable chart. It can be built, exposes its UI object, exports to a stream,
 * toggles named boolean options and selects items by context id. It raises SelectionChanged with
 * ChartSelectionChangedEventArgs.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Toolbox.General.Charts
{
    public interface IAbstractChart : IDisposable
    {
        object ChartUI { get; }
        void Build();
        Stream ToStream();
        IEnumerable<string> GetOptions();
        void SetOption(string opt, bool value);
        void SelectContextObjects(IEnumerable<int> indices);
        List<object> GetActions();
        event EventHandler<ChartSelectionChangedEventArgs> SelectionChanged;
    }
}
