/*
 * Joins one output from each source, in list order, with Separator between them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NameGenToolkit
{
	[CreateAssetMenu(menuName = "Name Generators/Stapler")]
	[Description("Joins two or more generators together using a supplied separator string")]
	public class Stapler : NameGenerator
	{
		public List<NameGenerator> Sources = new List<NameGenerator>();
		public string Separator = " ";

		protected override string GenerateImpl(string defaultVal, System.Random random)
		{
			if (Sources.Count == 0 || Sources.Any(item => item == null))
			{
				return defaultVal;
			}

			// The first output is added without a separator, so two sources give "first second"
			// when Separator is a space.
			string result = Sources[0].Generate(defaultVal, random);
			for (int i = 1; i < Sources.Count; i++)
			{
				result += Separator + Sources[i].Generate(defaultVal, random);
			}
			return result;
		}
	}
}
