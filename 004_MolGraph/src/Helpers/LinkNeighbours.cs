/*
 * Walks the atoms reachable from one link depth-first and keeps a frontier list whose head sets
 * the link's priority. The caller fills Neighbours and can pre-mark atoms with SetVisited. Each
 * Update call marks the head as visited, removes it and pushes that atom's unvisited neighbours to
 * the front, so repeated calls descend through the graph. Neighbours joined by double-like or
 * triple bonds are inserted two or three times, so multiple bonds weigh more in the frontier.
 */
using RENDALOR.MolGraph.Declarations;
using System.Collections.Generic;
using System.Linq;

namespace RENDALOR.MolGraph
{
	public class LinkNeighbours
	{
		public IAtomLink Link { get; set; }
		public List<IConnectedAtom> Neighbours { get; set; }
		/// <summary>
		/// Zero once the frontier is empty, otherwise the atomic number of the current head.
		/// </summary>
		public int Priority => Neighbours.Count == 0 ? 0 : this.Neighbours.First().AtomicNumber;

		private readonly HashSet<IConnectedAtom> _visited;


		public LinkNeighbours()
		{
			_visited = new HashSet<IConnectedAtom>();
			Neighbours = new List<IConnectedAtom>();
		}

		private bool Visited(IConnectedAtom atom)
		{
			return _visited.Contains(atom);
		}

		public void SetVisited(IConnectedAtom atom)
		{
			_visited.Add(atom);
		}

		private void DropFirst()
		{
			SetVisited(Neighbours[0]);
			Neighbours.RemoveAt(0);
		}

		private bool AtomDoesNotHaveUnvisitedNeighbours(IConnectedAtom atom)
		{
			foreach (var link in atom.Links)
				if (!Visited(link.ToAtom))
				{
					return false;
				}
			return true;
		}

		public void Update()
		{
			if (this.Neighbours.Count == 0)
				return;
			var atom = Neighbours[0];
			SetVisited(atom);
			this.Neighbours.Remove(atom);
			// A leaf atom only shrinks the frontier by one and adds nothing new.
			if (AtomDoesNotHaveUnvisitedNeighbours(atom))
				return;

			var nextNeighbors = new List<IConnectedAtom>();
			foreach (var link in atom.Links)
			{
				var toAtom = link.ToAtom;
				if (!Visited(toAtom))
				{
					// Any bond type not listed below counts as a single entry.
					var bondMultiple = 1;
					switch (link.Bond)
					{
						case BondType.Double:
						case BondType.AltenativeDouble:
						case BondType.BetweenSingleAndDouble:
							bondMultiple = 2;
							break;
						case BondType.Triple:
							bondMultiple = 3;
							break;
					}
					for (var i = 0; i < bondMultiple; i++)
						nextNeighbors.Add(toAtom);

				}
			}
			// Heavier atoms come first. If every entry is the same element, the list is reordered
			// by link count, fewest first, so carbons with 3 and 4 links end up as 3 then 4.
			nextNeighbors = nextNeighbors.OrderByDescending(element => element.AtomicNumber).ToList();
			if (nextNeighbors.Count > 1 && nextNeighbors.All(element => element.Element == nextNeighbors[0].Element))
				nextNeighbors = nextNeighbors.OrderBy(element => element.Links.Count).ToList();
			// Inserting at index 0 rather than appending is what makes the walk depth-first.
			this.Neighbours.InsertRange(0, nextNeighbors);
		}


	}
}
