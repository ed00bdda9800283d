/*
 * Class attribute holding a one-line text description of a generator.
 */
using System;

namespace NameGenToolkit
{
	[AttributeUsage(AttributeTargets.Class)]
	public class Description : Attribute
	{
		public string Desc;

		public Description(string desc)
		{
			Desc = desc;
		}
	}
}
