/*
 * Splits a text asset into entries using the chosen delimiter set and returns one entry at random.
 * The file is decoded on every call, and the fallback is returned when there is no asset or when
 * no entries remain after splitting.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;

namespace NameGenToolkit
{
	[CreateAssetMenu(menuName = "Name Generators/Simple Text")]
	[Description("Turns a text file into a list of possible outputs. Uses newlines and commas to delimit different entries. Works with .csv files.")]
	public class SimpleTextFile : NameGenerator
	{
		public enum DelimeterMode
		{
			CSV,
			OnlyNewLines,
			OnlyCommas
		}

		public TextAsset Source;
		public DelimeterMode Mode;

		protected override string GenerateImpl(string defaultVal, System.Random random)
		{
			if (Source == null)
			{
				return defaultVal;
			}

			char[] delimiters;
			switch (Mode)
			{
				// Any unlisted mode value is handled as CSV.
				default:
				case DelimeterMode.CSV:
					// A "\r\n" line ending splits into an empty piece, which the filter at the
					// next step removes.
					delimiters = new char[] { '\n', '\r', ',' };
					break;
				case DelimeterMode.OnlyNewLines:
					delimiters = new char[] { '\n', '\r' };
					break;
				case DelimeterMode.OnlyCommas:
					delimiters = new char[] { ',' };
					break;
			}

			string fileContents = System.Text.Encoding.Default.GetString(Source.bytes);
			// Only empty pieces are dropped; entries are not trimmed, so "a, b" in CSV mode yields
			// " b" with its leading space.
			var matches = fileContents.Split(delimiters).Where(item => !string.IsNullOrEmpty(item));

			if (matches.Count() == 0)
			{
				return defaultVal;
			}

			return matches.RandomElement(random);
		}
	}
}
