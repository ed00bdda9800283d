/*
 * Returns a random integer in the range from Min to Max, as text.
 */
using System;
using UnityEngine;

namespace NameGenToolkit
{
	[CreateAssetMenu(menuName = "Name Generators/Random Number")]
	[Description("Generates a random number between the specified Min and Max values (inclusive)")]
	public class RandomInteger : NameGenerator
	{
		public int Min;
		public int Max = 99;

		protected override string GenerateImpl(string defaultVal, System.Random random)
		{
			// Max + 1 makes Max inclusive: Min 0 and Max 99 can yield "0" through "99".
			return random.Next(Min, Max + 1).ToString();
		}
	}
}
