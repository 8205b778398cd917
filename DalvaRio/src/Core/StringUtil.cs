using System;

namespace DalvaRio.Core
{
	/// <summary>
	/// String helpers used by the HTML form element parsers.
	/// </summary>
	public class StringUtil
	{
		private StringUtil(){}

		/// <summary>
		/// Finds begin at or after start and the first end after it, and returns s1, the span from
		/// begin through end, then s2. next is set just past end, or to -1 with "" returned when
		/// either marker is missing. Tags are matched regardless of case.
		/// </summary>
		public static string GetBetween(string text, int start, string begin, string end, string s1, string s2, out int next)
		{
			next = -1;
			if(start < 0 || start >= text.Length)return "";
			int b = text.IndexOf(begin, start, StringComparison.OrdinalIgnoreCase);
			if(b == -1)return "";
			int e = text.IndexOf(end, b + begin.Length, StringComparison.OrdinalIgnoreCase);
			if(e == -1)return "";
			next = e + end.Length;
			return s1 + text.Substring(b, next - b) + s2;
		}

		/// <summary>Folds every run of spaces into one space.</summary>
		public static string ClearDuplicateSpaces(string text)
		{
			while(text.IndexOf("  ") != -1)text = text.Replace("  ", " ");
			return text;
		}
	}
}
