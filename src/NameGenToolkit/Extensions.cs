/*
 * Extension methods that pick one random element from any sequence and return default(T) after
 * logging an error when the sequence is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NameGenToolkit
{
	public static class Extensions
	{
		public static T RandomElement<T>(this IEnumerable<T> set)
		{
			if (set.Count() == 0)
			{
				Debug.LogError("Random element called on empty list");
				return default(T);
			}
			// UnityEngine.Random.Range with ints excludes the upper bound, so every index from 0
			// to Count - 1 can be drawn.
			return set.ElementAt(UnityEngine.Random.Range(0, set.Count()));
		}

		/// <summary>
		/// A null random falls back to Unity's shared generator.
		/// </summary>
		public static T RandomElement<T>(this IEnumerable<T> set, System.Random random)
		{
			if (random == null)
			{
				return set.RandomElement();
			}

			if (set.Count() == 0)
			{
				Debug.LogError("Random element called on empty list");
				return default(T);
			}
			return set.ElementAt(random.Next(0, set.Count()));
		}
	}
}
