/*
 * Hands generation to one source chosen uniformly at random, passing the same fallback string and
 * random on to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NameGenToolkit
{
	[CreateAssetMenu(menuName = "Name Generators/Random Selector")]
	[Description("Picks a sub-generator at random to generate the final name from.")]
	public class RandomSelector : NameGenerator
	{
		public List<NameGenerator> Sources = new List<NameGenerator>();

		protected override string GenerateImpl(string defaultVal, System.Random random)
		{
			// A list that is empty or holds any null entry returns the fallback before any pick is
			// made.
			if (Sources.Count == 0 || Sources.Any(item => item == null))
			{
				return defaultVal;
			}

			return Sources.RandomElement(random).Generate(defaultVal, random);
		}
	}
}
