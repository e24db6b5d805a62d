/*
 * Decides whether a molecular graph is a mixture of separate pieces and splits it into
 * canonicalized component molecules. Atoms are grouped by ConnectedComponent, which is computed
 * first if the first or last atom still holds zero. A component counts as charged when some
 * charged atom is not neutralized by its bonded charged neighbours. The graph is a mixture only if
 * it has more than one component and at least one of them is uncharged. For splitting, each
 * uncharged component becomes its own molecule, all charged components are merged into one, and
 * the parts are sorted by Daylight SMILES.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Declarations.Extesions;
using System.Collections.Generic;
using System.Linq;



namespace RENDALOR.MolGraph
{
	public sealed class MixtureAnylizer
	{
		class AtomState
		{
			public IConnectedAtom Atom { get; set; }
			public bool Neutral { get; set; }
		}


		/// <summary>
		/// Leaves mixtures null for null or empty input. A single component returns false, plus a
		/// one-element clone list when fillComponents is set.
		/// </summary>
		private bool IsMixture(IEditableAtomsGraph mol, out List<global::RENDALOR.MolGraph.Molecule> mixtures, bool fillComponents = false)
		{
			mixtures = null;
			if (null == mol || mol.Count == 0)
			{
				return false;
			}

			if (mol.First().ConnectedComponent == 0 || mol.Last().ConnectedComponent == 0)
				new Algorithms.ConnectedComponents().Modify(mol);

			var components = mol.GroupBy(x => x.ConnectedComponent, (component, atoms) => new
			{
				component,
				atoms
			}).ToList();

			if (components.Count() == 1)
			{
				if (fillComponents)
				{
					mixtures = new List<Molecule>() { mol.Clone() as Molecule };
				}
				return false;
			}

			var chargedComponents = new HashSet<int>();
			foreach (var component in components)
			{
				var charged = false;
				// Charged atoms are sorted by absolute charge and scanned from the largest down.
				// With charges +2, -1 and -1, the +2 atom is tested against its bonded,
				// not-yet-neutral charged neighbours; if they balance it, all of them are marked
				// neutral and skipped later.
				var atomsToCheck = component.atoms.Where(x => x.Charge != 0).OrderBy(x => x.Charge.AbsValue()).Select(x => new AtomState { Atom = x, Neutral = false }).ToList();
				for (var aI = atomsToCheck.Count - 1; aI >= 0; aI--)
				{
					if (atomsToCheck[aI].Neutral)
						continue;
					var neighbours = atomsToCheck.Where(x => !x.Neutral && atomsToCheck[aI].Atom.HasBondWith(x.Atom)).ToList();
					charged = !(atomsToCheck[aI].Atom.Charge.IsNeutralized(neighbours.Select(x => x.Atom.Charge)));
					// One unbalanced atom marks the whole component charged and ends the scan for
					// it.
					if (charged)
						break;
					atomsToCheck[aI].Neutral = true;
					foreach (var n in neighbours)
					{
						n.Neutral = true;
					}
				}
				if (charged)
					chargedComponents.Add(component.component);
			}

			var result = chargedComponents.Count != components.Count;

			if (!fillComponents)
				return result;

			List<Molecule> tmpMix = new List<Molecule>();
			foreach (var sb in components.Where(x => !chargedComponents.Contains(x.component)))
			{
				Molecule tmp = new Molecule() { { sb.atoms.ToList(), true } };
				tmp.Cannonic();
				tmpMix.Add(tmp);
			}

			// making join charged component
			Molecule mx = new Molecule();
			foreach (var sb in components.Where(x => chargedComponents.Contains(x.component)))
			{
				mx.Add(sb.atoms.ToList(), true);
			}
			// Only present when at least one component was charged.
			if (mx.Count > 0)
			{
				mx.Cannonic();
				tmpMix.Add(mx);
			}
			mixtures = tmpMix;

			return result;
		}

		public bool IsMixture(IEditableAtomsGraph mol)
		{
			// A polymer is never reported as a mixture, whatever its components.
			if (mol is Polymer)
				return false;
			return IsMixture(mol, out var _, false);
		}



		public IReadOnlyList<IEditableAtomsGraph> SplitMixture(IEditableAtomsGraph mol)
		{
			IsMixture(mol, out var mixtures, true);
			// A null list arises only for null or empty input; the input itself is then returned
			// as the single element.
			return mixtures == null ? (IReadOnlyList<IEditableAtomsGraph>)new List<IEditableAtomsGraph>() { mol } : mixtures.OrderBy(x => x.DayligthSMILES).ToList();
		}

		public IReadOnlyList<string> SplitToSmiles(Molecule mol)
		{
			if (mol is Polymer)
				return new string[] { mol.DayligthSMILES };
			return SplitMixture(mol).Select(x => x.DayligthSMILES).ToList();

		}

	}
}
