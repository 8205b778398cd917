using System;

namespace DalvaRio.Core
{
	/// <summary>
	/// A date and time that compares and hashes by value, so it can key a Hashtable.
	/// </summary>
	public class DateTimeEx
	{
		private DateTime dt;

		public DateTimeEx(DateTime dt)
		{
			this.dt = dt;
		}
		public DateTimeEx(int year, int month, int day, int hour, int minute) : this(new DateTime(year, month, day, hour, minute, 0)){}
		public DateTimeEx(int year, int month, int day, int hour, int minute, int second) : this(new DateTime(year, month, day, hour, minute, second)){}

		public int Year{get{return dt.Year;}}
		public int Month{get{return dt.Month;}}
		public int Day{get{return dt.Day;}}
		public int Hour{get{return dt.Hour;}}
		public int Minute{get{return dt.Minute;}}
		public int Second{get{return dt.Second;}}

		public static DateTimeEx Parse(string s, IFormatProvider provider)
		{
			return new DateTimeEx(DateTime.Parse(s, provider));
		}

		/// <summary>
		/// Reads a French date, day/month/year, followed by its time.
		/// </summary>
		public static DateTimeEx ParseSpecialFR(string s)
		{
			return new DateTimeEx(DateTime.Parse(s, new System.Globalization.CultureInfo("fr-FR")));
		}

		/// <summary>The same day at midnight.</summary>
		public DateTimeEx GetDayDate()
		{
			return new DateTimeEx(dt.Date);
		}

		public override bool Equals(object obj)
		{
			return (obj is DateTimeEx) && ((DateTimeEx)obj).dt == dt;
		}
		public override int GetHashCode()
		{
			return dt.GetHashCode();
		}
		public override string ToString()
		{
			return dt.ToString();
		}
	}
}
