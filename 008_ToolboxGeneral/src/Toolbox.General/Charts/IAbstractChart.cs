/*
 * Declares a disposable chart contract: build it, export it to a stream, toggle named boolean
 * options, select context objects by index, and raise SelectionChanged with the selected ids.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Toolbox.General.Charts {
    public interface IAbstractChart : IDisposable {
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
