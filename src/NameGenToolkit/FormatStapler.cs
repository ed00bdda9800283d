/*
 * Fills a format string with one output from each source generator. All sources draw from the same
 * random, so a given seed gives a repeatable result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NameGenToolkit
{
	[CreateAssetMenu(menuName = "Name Generators/Format Stapler")]
	[Description("Combines multiple Name Generators together using a format string (ie. use {0} to insert the result from the first source, {1} for the second, etc)")]
	public class FormatStapler : NameGenerator
	{
		public List<NameGenerator> Sources = new List<NameGenerator>();
		public string FormatString = "{0}";

		protected override string GenerateImpl(string defaultVal, System.Random random)
		{
			// A single null source makes the whole result the fallback, never a partial string.
			if (Sources.Count == 0 || Sources.Any(item => item == null))
			{
				return defaultVal;
			}

			string[] strings = new string[Sources.Count];
			for (int i = 0; i < Sources.Count; i++)
			{
				strings[i] = Sources[i].Generate(defaultVal, random);
			}

			// Placeholder {0} takes the first source's output; an index at or above Sources.Count
			// makes string.Format throw a FormatException.
			return string.Format(FormatString, strings);
		}
	}
}
