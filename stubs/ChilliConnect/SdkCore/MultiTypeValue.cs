// Stand-in of the BaaS SDK's core types (SdkCore), written from the game's calls.
using System;

namespace SdkCore
{
	/// <summary>
	/// One JSON-like value: a bool, a whole or real number, a string, a list or a dictionary.
	/// A bool counts as a number, as the game reads flags with IsNumber and AsBool.
	/// </summary>
	public sealed class MultiTypeValue
	{
		private readonly object value;

		public MultiTypeValue(bool value)
		{
			this.value = value;
		}

		public MultiTypeValue(long value)
		{
			this.value = value;
		}

		public MultiTypeValue(double value)
		{
			this.value = value;
		}

		public MultiTypeValue(string value)
		{
			this.value = value;
		}

		public MultiTypeValue(MultiTypeList value)
		{
			this.value = value;
		}

		public MultiTypeValue(MultiTypeDictionary value)
		{
			this.value = value;
		}

		public static implicit operator MultiTypeValue(bool value)
		{
			return new MultiTypeValue(value);
		}

		public static implicit operator MultiTypeValue(int value)
		{
			return new MultiTypeValue((long)value);
		}

		public static implicit operator MultiTypeValue(long value)
		{
			return new MultiTypeValue(value);
		}

		public static implicit operator MultiTypeValue(double value)
		{
			return new MultiTypeValue(value);
		}

		/// <summary>
		/// A null string gives a null value, so a missing string stays missing.
		/// </summary>
		public static implicit operator MultiTypeValue(string value)
		{
			return value == null ? null : new MultiTypeValue(value);
		}

		/// <summary>
		/// The value held: a bool, long, double, string, MultiTypeList or MultiTypeDictionary.
		/// </summary>
		internal object Content
		{
			get { return this.value; }
		}

		public bool IsNumber()
		{
			return this.value is bool || this.value is long || this.value is double;
		}

		public bool IsString()
		{
			return this.value is string;
		}

		public bool IsList()
		{
			return this.value is MultiTypeList;
		}

		public bool IsDictionary()
		{
			return this.value is MultiTypeDictionary;
		}

		public bool AsBool()
		{
			if (this.value is bool)
			{
				return (bool)this.value;
			}
			return this.AsDouble() != 0.0;
		}

		public int AsInt()
		{
			return (int)this.AsLong();
		}

		public long AsLong()
		{
			if (this.value is long)
			{
				return (long)this.value;
			}
			if (this.value is double)
			{
				return (long)(double)this.value;
			}
			if (this.value is bool)
			{
				return (bool)this.value ? 1 : 0;
			}
			throw this.WrongType("number");
		}

		public float AsFloat()
		{
			return (float)this.AsDouble();
		}

		public double AsDouble()
		{
			if (this.value is double)
			{
				return (double)this.value;
			}
			return this.AsLong();
		}

		public string AsString()
		{
			if (this.value is string)
			{
				return (string)this.value;
			}
			throw this.WrongType("string");
		}

		public MultiTypeList AsList()
		{
			if (this.value is MultiTypeList)
			{
				return (MultiTypeList)this.value;
			}
			throw this.WrongType("list");
		}

		public MultiTypeDictionary AsDictionary()
		{
			if (this.value is MultiTypeDictionary)
			{
				return (MultiTypeDictionary)this.value;
			}
			throw this.WrongType("dictionary");
		}

		private InvalidOperationException WrongType(string expected)
		{
			return new InvalidOperationException("The value " + this.value + " is not a " + expected + ".");
		}
	}
}
