/*
 * Holds a command-line option as a name and a value fixed at construction; the Name and Value
 * properties just return getName and getValue.
 */
using System;

namespace cubson
{
	public class CommandOption
	{
		private String mName;
		private String mValue;

		public CommandOption(String name, String value)
		{
			this.mName = name;
			this.mValue = value;
		}

		public String Name
		{
			get
			{
				return (this.getName());
			}
		}

		public String Value
		{
			get
			{
				return (this.getValue());
			}
		}

		public String getName()
		{
			return (this.mName);
		}

		public String getValue()
		{
			return (this.mValue);
		}
	}
}
