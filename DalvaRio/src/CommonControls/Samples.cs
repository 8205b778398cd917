/*
 * Reads tab-separated lines, either from a string or from the file named at construction, into
 * Sample objects and groups their values by day, hour, minute and second. Each Load overload first
 * resets every collection and the min/max pair, so a second call replaces the previous result
 * instead of adding to it. Each then parses the lines and runs the same grouping pass over Items.
 * Days, Hours and Minutes map a truncated time to an ArrayList of values, while Seconds keeps one
 * value per second. GetEquLevel combines two levels by duration, and Sample precomputes the
 * truncated times used as keys.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using DalvaRio.Core;

namespace DalvaRio.CommonControls
{
	#region Samples
	public class Samples
	{
		public ArrayList Items;
		public DateTimeEx FirstDay;
		public DateTimeEx LastDay;
		public Hashtable Days;
		public Hashtable Hours;
		public Hashtable Minutes;
		public Hashtable Seconds;
		/// <summary>
		/// Each Load resets max to 0, so if every value is negative it stays 0. Each Load resets
		/// min to Single.MaxValue, and min keeps that value when no line parses.
		/// </summary>
		public float max = 0;
		public float min = 0;

		/// <summary>
		/// Path read by the two file-based Load overloads. They open it with ReadWrite sharing, so
		/// a process that still has it open for writing does not block the read.
		/// </summary>
		public string File;

		public Samples(string file)
		{
			File = file;
		}

		public void Load(string content)
		{
			min = System.Single.MaxValue;
			max = 0;
			Days = new Hashtable();
			Hours = new Hashtable();
			Minutes = new Hashtable();
			Seconds = new Hashtable();
			Items = new ArrayList();

			var culture = new System.Globalization.CultureInfo("en-US");
			
			String aline = "";
			String[] items;
			int line = 0;
			string[] lines = content.Split('\n');
			for(int i=0; i < lines.Length; i++)
			{				
				++line;
				aline = lines[i].Replace("\r", "");
				items = aline.Split('\t');

				// Lines with fewer than five tab fields are skipped. Fields 0 and 1, joined by a
				// space, form the timestamp, and field 2 is the value.
				if(items.Length>= 5)
				{
					try
					{
						// The value is parsed before the sample is built. If either the value or
						// the timestamp fails to parse, the empty catch drops the whole line and
						// min and max stay untouched.
						Single value = Single.Parse(items[2]);

						Items.Add(new Sample(DateTimeEx.Parse(items[0] + " " + items[1], culture.DateTimeFormat), value));
						min = Math.Min(min, value);
						max = Math.Max(max, value);
					}
					catch(Exception)
					{
					}
				}
				
			}
			foreach(Sample kv in Items)
			{
				if(Days.ContainsKey(kv.DayDate))
					((ArrayList)Days[kv.DayDate]).Add(kv.Value);
				else
				{
					ArrayList list = new ArrayList();
					list.Add(kv.Value);
					Days.Add(kv.DayDate, list);
				}

				if(Hours.ContainsKey(kv.HourDate))
					((ArrayList)Hours[kv.HourDate]).Add(kv.Value);
				else
				{
					ArrayList list = new ArrayList();
					list.Add(kv.Value);
					Hours.Add(kv.HourDate, list);
				}

				if(Minutes.ContainsKey(kv.MinuteDate))
					((ArrayList)Minutes[kv.MinuteDate]).Add(kv.Value);
				else
				{
					ArrayList list = new ArrayList();
					list.Add(kv.Value);
					Minutes.Add(kv.MinuteDate, list);
				}

				// Seconds holds a single float, not a list. When two lines fall in the same
				// second, the later one overwrites the earlier.
				if(Seconds.ContainsKey(kv.SecondsDate))
					Seconds[kv.SecondsDate] = kv.Value;
				else
					Seconds.Add(kv.SecondsDate, kv.Value);
			}
		}

		/// <summary>
		/// Converts each decibel level to a power ratio with 10^(L/10), averages the two weighted
		/// by duration, and converts back with 10·log10. Example: 60 for 1 and 70 for 1 gives
		/// 10·log10((1e6 + 1e7) / 2) = 10·log10(5.5e6) ≈ 67.4. If both durations are zero the
		/// division is 0/0 and the result is NaN.
		/// </summary>
		public float GetEquLevel(float brutLevel1, double duration1, float brutLevel2, double duration2)
		{
			double leq1 = 10*Math.Log10((Math.Pow(10, brutLevel1/10)*duration1 + Math.Pow(10, brutLevel2/10)*duration2)/(duration1 + duration2));
			return (float)leq1;
		}

		/// <summary>
		/// Reads the file from byte position offset and keeps only lines whose day equals dtx. The
		/// first parsed line from another day breaks out of the loop, so the wanted day's lines
		/// must follow offset without interruption. A line that throws while parsing is skipped and
		/// does not end the read. Timestamps here use ParseSpecialFR, not the en-US parse.
		/// </summary>
		public void Load(long offset, DateTimeEx dtx)
		{
			min = System.Single.MaxValue;
			max = 0;
			Days = new Hashtable();
			Hours = new Hashtable();
			Minutes = new Hashtable();
			Seconds = new Hashtable();
			Items = new ArrayList();

			System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");

			FileStream oFile = new FileStream(File, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
			oFile.Position = offset;
			StreamReader oSr = new StreamReader(oFile, System.Text.Encoding.Default);
			
			String aline = "";
			String[] items;
			int line = 0;			

			while (oSr.Peek() != -1)
			{
				++line;
				aline = oSr.ReadLine();
				items = aline.Split('\t');

				if(items.Length>= 5)
				{
					try
					{
						DateTimeEx dt1 = DateTimeEx.ParseSpecialFR(items[0] + " " + items[1]);

						if(!dt1.GetDayDate().Equals(dtx))
							break;

						Items.Add(new Sample(dt1, Single.Parse(items[2])));
						min = Math.Min(min, Single.Parse(items[2]));
						max = Math.Max(max, Single.Parse(items[2]));
					}
					catch(Exception)
					{
					}
				}
				
			}
			oSr.Close();
			oFile.Close();

			foreach(Sample kv in Items)
			{
				if(Days.ContainsKey(kv.DayDate))
					((ArrayList)Days[kv.DayDate]).Add(kv.Value);
				else
				{
					ArrayList list = new ArrayList();
					list.Add(kv.Value);
					Days.Add(kv.DayDate, list);
				}

				if(Hours.ContainsKey(kv.HourDate))
					((ArrayList)Hours[kv.HourDate]).Add(kv.Value);
				else
				{
					ArrayList list = new ArrayList();
					list.Add(kv.Value);
					Hours.Add(kv.HourDate, list);
				}

				if(Minutes.ContainsKey(kv.MinuteDate))
					((ArrayList)Minutes[kv.MinuteDate]).Add(kv.Value);
				else
				{
					ArrayList list = new ArrayList();
					list.Add(kv.Value);
					Minutes.Add(kv.MinuteDate, list);
				}

				if(Seconds.ContainsKey(kv.SecondsDate))
					Seconds[kv.SecondsDate] = kv.Value;
				else
					Seconds.Add(kv.SecondsDate, kv.Value);
			}
		}

		public void Load()
		{
			min = System.Single.MaxValue;
			max = 0;
			Days = new Hashtable();
			Hours = new Hashtable();
			Minutes = new Hashtable();
			Seconds = new Hashtable();
			Items = new ArrayList();

			var culture = new System.Globalization.CultureInfo("en-US");
			FileStream oFile = new FileStream(File, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
			StreamReader oSr = new StreamReader(oFile, System.Text.Encoding.Default);
			
			String aline = "";
			String[] items;
			int line = 0;			

			while (oSr.Peek() != -1)
			{
				++line;
				aline = oSr.ReadLine();
				items = aline.Split('\t');

				if(items.Length>= 5)
				{
					try
					{
						Items.Add(new Sample(DateTimeEx.Parse(items[0] + " " + items[1], culture.DateTimeFormat), Single.Parse(items[2])));
						min = Math.Min(min, Single.Parse(items[2]));
						max = Math.Max(max, Single.Parse(items[2]));
					}
					catch(Exception)
					{
					}
				}
				
			}
			oSr.Close();
			oFile.Close();

			foreach(Sample kv in Items)
			{
				if(Days.ContainsKey(kv.DayDate))
					((ArrayList)Days[kv.DayDate]).Add(kv.Value);
				else
				{
					ArrayList list = new ArrayList();
					list.Add(kv.Value);
					Days.Add(kv.DayDate, list);
				}

				if(Hours.ContainsKey(kv.HourDate))
					((ArrayList)Hours[kv.HourDate]).Add(kv.Value);
				else
				{
					ArrayList list = new ArrayList();
					list.Add(kv.Value);
					Hours.Add(kv.HourDate, list);
				}

				if(Minutes.ContainsKey(kv.MinuteDate))
					((ArrayList)Minutes[kv.MinuteDate]).Add(kv.Value);
				else
				{
					ArrayList list = new ArrayList();
					list.Add(kv.Value);
					Minutes.Add(kv.MinuteDate, list);
				}

				if(Seconds.ContainsKey(kv.SecondsDate))
					Seconds[kv.SecondsDate] = kv.Value;
				else
					Seconds.Add(kv.SecondsDate, kv.Value);
			}
		}
	}
	#endregion

	#region SampleInfo
	public class SampleInfo
	{
		public float Value = 0f;
		public float MinValue = 0;
		public float MaxValue = 0;

		public SampleInfo()
		{ 
		}
	} 
	#endregion

	#region Sample
	/// <summary>
	/// A time and its value. The constructor computes the day, hour, minute and second truncations
	/// once, so assigning the public Time field later does not update them. Example: 14:37:52 gives
	/// HourDate 14:00, MinuteDate 14:37 and SecondsDate 14:37:52, with DayDate at 00:00 of that
	/// day.
	/// </summary>
	public class Sample
	{
		public DateTimeEx Time;
		public Single Value;
		DateTimeEx daydate;
		DateTimeEx hourdate;
		DateTimeEx minutedate;
		DateTimeEx secondsdate;

		public Sample(DateTimeEx time, Single value)
		{
			Time = time;
			Value = value;
			daydate = new DateTimeEx(Time.Year, Time.Month, Time.Day, 0, 0);
			hourdate = new DateTimeEx(Time.Year, Time.Month, Time.Day, Time.Hour, 0);
			minutedate = new DateTimeEx(Time.Year, Time.Month, Time.Day, Time.Hour, Time.Minute);
			secondsdate = new DateTimeEx(Time.Year, Time.Month, Time.Day, Time.Hour, Time.Minute, Time.Second);
		}
		public DateTimeEx DayDate
		{
			get{return daydate;}
		}
		public DateTimeEx HourDate
		{
			get{return hourdate;}
		}
		public DateTimeEx MinuteDate
		{
			get{return minutedate;}
		}
		public DateTimeEx SecondsDate
		{
			get{return secondsdate;}
		}
	} 
	#endregion
}
