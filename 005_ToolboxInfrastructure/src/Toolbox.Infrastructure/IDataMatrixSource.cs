/*
 * Operations on a data matrix: reading the selected cell, expanding, collapsing or hiding
 * producers, filtering empty rows, opening a path, following a chemical, and locking or unlocking
 * chemicals. ExpandAll and CollapseAll take an optional producer set named except, which defaults
 * to null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Toolbox.Client.Declarations;
using Toolbox.Infrastructure.Declarations;

namespace Toolbox.Infrastructure
{
	public interface IDataMatrixSource
	{
		DataMatrixCell GetSelectedCell();
		void CollapseAll(HashSet<IResultProducer> except = null);
		void ExpandAll(HashSet<IResultProducer> except = null);

        void ExpandAllDescendants(int producerId);

        void CollapseAllDescendants(int producerId);
        void HideProducer(int producerId);
		bool FilterEmptyRows();
		void ShowAllRows();
		bool OpenPath(string path);
        void Follow(int producerId, Guid chemId);
        void Invalidate();
		ICollection<IResultProducer> GetFilteredProducers();
		bool HasBeenFilteredBySUI { get; set; }
        Task LockChemicalAsync(IChemical chem);
        void LockFromBeginning(IChemical chem);
		void UnlockChemical(IChemical chem);
		void UnlockChemicals();
	}
}
