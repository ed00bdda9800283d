/*
 * Builds a random word by alternating consonants and vowels, starting with a consonant, at a
 * length drawn from MinLength to MaxLength. Letters come from two fixed lowercase lists, and the
 * first letter is uppercased before the word is returned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NameGenToolkit
{
	[CreateAssetMenu(menuName = "Name Generators/Consontant Vowel Generator")]
	[Description("Generates a string in Consonant-Vowel-Consonant-Vowel-Consonant-etc format")]
	public class ConsontantVowel : NameGenerator
	{
		public int MinLength = 5;
		public int MaxLength = 5;

		private static List<char> consonant = new List<char>()
		{
			'b',
			'c',
			'd',
			'f',
			'g',
			'h',
			'j',
			'k',
			'l',
			'm',
			'n',
			'p',
			'q',
			'r',
			's',
			't',
			'v',
			'x',
			'z'
		};

		private static List<char> vowel = new List<char>()
		{
			'a',
			'e',
			'i',
			'o',
			'u',
			'y'
		};

		protected override string GenerateImpl(string defaultVal, System.Random random)
		{
			// A zero or negative bound returns the caller's fallback string instead of a word.
			if (MinLength <= 0 || MaxLength <= 0)
			{
				return defaultVal;
			}

			// Both bounds are included: 5 and 7 give length 5, 6 or 7, equal values give exactly
			// that length. Min more than one above Max throws.
			int length = random.Next(MinLength, MaxLength + 1);
			char[] chars = new char[length];
			for (int i = 0; i < length; i++)
			{
				// Even positions get consonants and odd positions get vowels, so a length of 5
				// gives consonant, vowel, consonant, vowel, consonant.
				if (i % 2 == 0)
				{
					chars[i] = consonant.RandomElement(random);
				}
				else
				{
					chars[i] = vowel.RandomElement(random);
				}
			}

			chars[0] = char.ToUpper(chars[0]);
			return new string(chars);
		}
	}
}
