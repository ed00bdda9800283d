/*
 * Returns one string chosen uniformly from the Strings array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NameGenToolkit
{
	[CreateAssetMenu(menuName = "Name Generators/String List Generator")]
	[Description("Picks a string at random from the supplied list.")]
	public class StringList : NameGenerator
	{
		public string[] Strings;

		protected override string GenerateImpl(string defaultVal, System.Random random)
		{
			// A null or empty array returns the fallback, so RandomElement is never called on an
			// empty array and never logs its error.
			if (Strings == null || Strings.Length == 0)
			{
				return defaultVal;
			}

			return Strings.RandomElement(random);
		}
	}
}
