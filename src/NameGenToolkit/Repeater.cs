/*
 * Calls one source generator a random number of times and joins the outputs with Separator.
 */
using System;
using UnityEngine;

namespace NameGenToolkit
{
	[CreateAssetMenu(menuName = "Name Generators/Repeater")]
	[Description("Repeatedly calls a generator a variable number of times")]
	public class Repeater : NameGenerator
	{
		public NameGenerator Source;
		public int Min = 1;
		public int Max = 3;
		public string Separator = " ";

		protected override string GenerateImpl(string defaultVal, System.Random random)
		{
			if (Source == null)
			{
				return defaultVal;
			}

			// A negative Min, or a Max below Min, returns the fallback. Min 0 is allowed and can
			// give an empty string.
			if (Min < 0 || Max < Min)
			{
				return defaultVal;
			}

			var repeats = random.Next(Min, Max + 1);
			var output = "";
			for (int i = 0; i < repeats; i++)
			{
				output += Source.Generate(defaultVal, random);
				// The separator goes only between outputs: three repeats give "a b c", with no
				// trailing separator.
				if (i < repeats - 1)
				{
					output += Separator;
				}
			}

			return output;
		}
	}
}
