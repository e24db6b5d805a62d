/*
 * Represents a workspace document as a list container that, besides its normal child lists, keeps
 * a bounded queue of orphan lists. Orphans can be found by id but are ignored by child-list add
 * and delete, and are left out of export because ToTransportDoc only walks ChildLists. When the
 * queue is full, the oldest non-persistent orphan moves into a timestamped deleted map, which
 * RemoveDeletedList later empties once entries are older than the keep-alive span. Static counters
 * track documents constructed and documents not yet finalized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Session;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Tools.Workflow;
using RENDALOR.Toolbox.Server.Declarations.Interfaces;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using Toolbox.General;
using Toolbox.General.ChemicalList;
using System.Collections.Concurrent;

namespace RENDALOR.Toolbox.Server.Declarations.ChemList
{
   public class Document : AbstractListContainer
   {
      public readonly ActionStack<IToolboxAction> ActionsStack;

      public DocCreationOptions DocOptions { get; }
      public IDomainObjectSource ObjectSource { get; }
      public StereoMode WorkSpaceMode => ObjectSource.WorkSpaceMode;

      /// <summary>
      /// Counts every Document ever constructed and is never decremented; Interlocked keeps the
      /// count correct when documents are created on several threads.
      /// </summary>
      private static int _docCounter;

      /// <summary>
      /// Raised in the constructor and lowered only in the finalizer, so it counts instances the
      /// garbage collector has not yet finalized, not documents still in use.
      /// </summary>
      private static int _activeDocumentsCount;

      public static int GetCreatedDocuments()
      {
         return _docCounter;
      }

      public static int GetActiveDocuments()
      {
         return _activeDocumentsCount;
      }

      readonly List<StructureList> _orphanChemLists = new List<StructureList>();
      readonly ConcurrentDictionary<int, StructureList> _deletedOrphanLists = new ConcurrentDictionary<int, StructureList>();

      /// <summary>
      /// cretas the Document from document options
      /// </summary>
      /// <param name="createOptions"></param>
      /// <param name="objSource"></param>
      public Document(DocCreationOptions createOptions, IDomainObjectSource objSource)
         : base(new GeneralChemicalGroup((IListCreationOptions)null,
                                         createOptions.DocCaption,
                                         ChemListTypeHelper.DocumentTypeFromStereoMode(createOptions.StereoMode),
                                         PredefinedResultProviderType.None),
                null,
                null)
      {
         DocOptions = createOptions;
         ActionsStack = new ActionStack<IToolboxAction>(1);
         Interlocked.Increment(ref _docCounter);
         Interlocked.Increment(ref _activeDocumentsCount);
         ObjectSource = objSource;
      }

      ~Document()
      {
         Interlocked.Decrement(ref _activeDocumentsCount);
      }

      public void RemoveOrphanLit(StructureList anOrphanList)
      {
         lock(_orphanChemLists)
            _orphanChemLists.Remove(anOrphanList);
      }

      public void AddOrphanLit(StructureList anOrphanList)
      {
         lock (_orphanChemLists)
         {
            // The flag is set before the list is queued, so AddChildList and DeleteChildList
            // ignore it from then on.
            anOrphanList.IsOrphan = true;

            // With the limit at 3 and 3 orphans held, a fourth evicts index 0 first; if that
            // oldest one is persistent, nothing is evicted and the queue ends up holding 4.
            if (_orphanChemLists.Count >= ToolboxConsts.MaxOrphanListPerDocument)
            {
               var orphanToDelete = _orphanChemLists[0];

               if (!orphanToDelete.IsPersistOrphan)
               {
                  _orphanChemLists.RemoveAt(0);

                  orphanToDelete.DeleteTime = DateTime.Now;
                  // Keyed by Id; if an entry with the same Id is already present, TryAdd leaves
                  // that earlier entry in place.
                  _deletedOrphanLists.TryAdd(orphanToDelete.Id, orphanToDelete);
               }
            }
            _orphanChemLists.Add(anOrphanList);
         }
      }

      public override void AddChildList(StructureList childList)
      {
         if (!childList.IsOrphan)
            base.AddChildList(childList);
      }

      public override void DeleteChildList(StructureList childList)
      {
         if (!childList.IsOrphan)
            base.DeleteChildList(childList);
      }

      /// <summary>
      /// Returns the base count plus the number of deleted orphans cleared here. Example: an orphan
      /// deleted at 10:00 with a 30-minute keep-alive is kept when time is 10:30 (not strictly
      /// greater) and removed at 10:31.
      /// </summary>
      public override int RemoveDeletedList(DateTime time, TimeSpan keepLiveTime)
      {
         var delNumber = base.RemoveDeletedList(time, keepLiveTime);
         // Iterates over a snapshot so entries can be removed from the dictionary during the loop.
         var orphans = _deletedOrphanLists.Values.ToList();

         foreach (var chemList in orphans)
         {
            if (time - chemList.DeleteTime > keepLiveTime)
            {
               StructureList clRemoved;
               // Only entries this call actually removes are cleared and counted, so a concurrent
               // removal is not counted twice.
               if (_deletedOrphanLists.TryRemove(chemList.Id, out clRemoved))
               {
                  clRemoved.Clear();
                  delNumber++;
               }
            }
         }

         return delNumber;
      }

      /// <summary>
      /// searches the given ChemicalGroup or the whole UsersChemListStore to find the ChemicalGroup
      /// with the given listId
      /// </summary>
      /// <param name="listId">ID of the group to find</param>
      /// <returns>The ChemicalGroup with the given id, if it is available, otherwise Null is 
      /// returned</returns>
      public override StructureList FindChemicalList(int listId)
      {
         // Orphans, including lists nested inside them, are searched before the base lists while
         // the lock is held; deleted orphans are not searched.
         lock (_orphanChemLists)
            foreach (var orphanList in _orphanChemLists)
            {
               if (orphanList.Id == listId)
                  return orphanList;
               var cl = orphanList.FindChemicalList(listId);
               if (cl != null)
                  return cl;
            }
         return base.FindChemicalList(listId);
      }

      public override string ToString()
      {
         return $"Document: Id={Id}; Caption={Caption}";
      }

      /// <summary>
      /// Exports all lists - not the orphans 
      /// </summary>
      /// <returns></returns>
      public DocumentRef ToTransportDoc()
      {
         var doc = new DocumentRef(Caption, Id, WorkSpaceMode);

         //return document that all Changes are true
         foreach (var chemList in ChildLists)
         {
            // ChangeAll marks every part of each list as changed, so the receiver gets a full copy
            // rather than a delta.
            doc.ChildLists.Add(chemList.ToTransportList(ListChangeEnum.ChangeAll));
         }

         return doc;
      }

      public override void Clear()
      {
         base.Clear();
         lock (_orphanChemLists)
         {
            foreach (var orphanList in _orphanChemLists)
            {
               orphanList.Clear();
            }

            _orphanChemLists.Clear();
         }

         // The deleted-orphan map is a concurrent dictionary, so it is cleared outside the orphan
         // lock.
         foreach (var chemList in _deletedOrphanLists.Values)
         {
            chemList.Clear();
         }

         _deletedOrphanLists.Clear();

         ActionsStack.Clear();
      }
   }
}
