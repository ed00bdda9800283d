using System;
using UnityEngine;

namespace NameGenToolkit
{
	/// <summary>
	/// Base of the generators. Each draws from the System.Random it is handed, so a seeded one
	/// gives the same names again.
	/// </summary>
	public abstract class NameGenerator : ScriptableObject
	{
		private static System.Random sharedRandom = new System.Random();

		protected abstract string GenerateImpl(string defaultVal, System.Random random);

		/// <summary>
		/// A null random gets the shared one. The default is returned where the generator is not
		/// set up to make a name.
		/// </summary>
		public string Generate(string defaultVal, System.Random random)
		{
			return GenerateImpl(defaultVal, random ?? sharedRandom);
		}

		public string Generate()
		{
			return Generate("", null);
		}
	}
}
