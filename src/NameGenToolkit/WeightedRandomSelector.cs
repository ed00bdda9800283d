/*
 * Chooses one source with probability equal to its weight divided by the total weight, then
 * generates from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NameGenToolkit
{
	[CreateAssetMenu(menuName = "Name Generators/Weighted Random Selector")]
	[Description("Similar to the Random Selector, but each source module is assigned a weight so that some can be chosen more often than others. The weight values are relative to each other, not to an arbitrary total.")]
	public class WeightedRandomSelector : NameGenerator
	{
		[Serializable]
		public class WeightedSource
		{
			public NameGenerator Source;
			public float Weight;
		}

		public List<WeightedSource> Sources = new List<WeightedSource>();

		protected override string GenerateImpl(string defaultVal, System.Random random)
		{
			// An entry that is null, or that has no Source, returns the fallback before any
			// weights are summed.
			if (Sources.Count <= 0 || Sources.Any(item => item == null || item.Source == null))
			{
				return defaultVal;
			}

			float weightSum = Sources.Sum(item => item.Weight);

			// Example: weights 1 and 3 give a sum of 4. A draw of 0.5 scales to 2.0; subtracting 1
			// leaves 1.0, which is still positive, and subtracting 3 gives -2, so the second
			// source is chosen.
			double remainingValue = random.NextDouble() * weightSum;
			foreach (var current in Sources)
			{
				remainingValue -= current.Weight;
				if (remainingValue <= 0)
				{
					return current.Source.Generate(defaultVal, random);
				}
			}

			// Reached only when no running value drops to zero or below, for example when
			// floating-point rounding leaves a small positive remainder.
			return defaultVal;
		}
	}
}
