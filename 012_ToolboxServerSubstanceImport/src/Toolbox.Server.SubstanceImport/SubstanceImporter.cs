/*
 * Buffers incoming substances and passes them in batches to an import unit of work. Substances
 * arrive through AddSubstance, either directly or via the OnAddSubstance event handler, and
 * undefined ones may be kept in a separate list instead. The queue is drained once it reaches
 * FlushInterval or when completion is signalled. Each substance first goes through
 * RemoveEchaDummyCompositions and then gets its Source from the current source factory.
 */
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using System;
using System.Collections.Generic;
using Toolbox.General.Substance.QA;

namespace Toolbox.Server.SubstanceImport
{
    public sealed class SubstanceImporter
    {
        #region properties
        private IImportUnitOfWork _importer;
        private ISubstanceSource _source;

        private int _flushInterval;


        public bool SkipUndefinedSubstances { get; set; }


        public bool ClearDataAfterSet { get; set; }

        private Queue<InventorySubstance2> _substanceQueue = new Queue<InventorySubstance2>();
        private List<InventorySubstance2> _undefinedSubstances = new List<InventorySubstance2>();
                       

        private Func<ISubstanceSource> _sourceLazy;
        /// <summary>
        /// The factory runs on every read, so it may yield a different source each time.
        /// </summary>
        public ISubstanceSource CurrentSource { get { return _sourceLazy(); } }

        public IList<InventorySubstance2> UndefinedSubstances { get => _undefinedSubstances; }


        #endregion


        public SubstanceImporter(Func<ISubstanceSource> source, IImportUnitOfWork importer)
        {
            this.SkipUndefinedSubstances = true;
            _importer = importer;
            _sourceLazy = source;
            FlushInterval = 100;
            ClearDataAfterSet = true;
        }

        public void SetCurrentSource(ISubstanceSource source)
        {
            // Later flushes will stamp this one source on every substance.
            _sourceLazy = () => { return source; };


        }

        public int FlushInterval
        {
            get
            {
                return _flushInterval;
            }
            set
            {
                // Values outside 1 to 9999 are ignored and the previous interval stays.
                if (value > 0 && value < 10000) _flushInterval = value;
            }
        }
        public void FlushQueue(bool force = false)
        {
            // With the default of 100, the hundredth queued substance triggers a full drain; force
            // drains even a partial queue.
            if (_substanceQueue.Count >= FlushInterval | force)
            {               
                while (_substanceQueue.Count > 0)
                {
                    var substance=_substanceQueue.Dequeue();   

                    var s1=InventorySubstance2Extension.RemoveEchaDummyCompositions(substance);
                   s1.Source=_sourceLazy.Invoke();
                    _importer.Add(s1);
                    if (ClearDataAfterSet)
                    {
                        // When no copy was made, substance and s1 are the same object.
                        substance.DataPoints.Clear();
                        s1.DataPoints.Clear();
                    }
                }
                
            }
        }
        public void AddSubstance(InventorySubstance2 subst, bool importCompleted)
        {
            try
            {
                if (subst != null)
                {                   
                    if (SkipUndefinedSubstances) {                        
                        // Undefined substances kept here are never imported by this class.
                        if (subst.UndefinedSubstance) _undefinedSubstances.Add(subst);
                        else _substanceQueue.Enqueue(subst);
                    }
                    else _substanceQueue.Enqueue(subst);                       
                }
            }
            catch (Exception)
            {
            }
                // This runs even when the substance is null, so a final call with importCompleted
                // true flushes whatever remains.
                FlushQueue(importCompleted);
        }

        public void OnAddSubstance(object sender, InputSubstanceEventArgs eventArgs)
        {
            AddSubstance(eventArgs.Substance, eventArgs.ImportCompleted);
        }



    }

}
