/*
 * Unit tests for sample loading, chart reduction and the custom controls. Each test builds its
 * object directly, feeds it input and checks the result. Some read private fields through
 * reflection, and some paint to a bitmap with DrawToBitmap to check pixels. No state is shared
 * between tests.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DalvaRio.CommonControls;
using DalvaRio.Core;
using Xunit;

namespace DalvaRio.Tests
{
	public class ControlsTests
	{
		static SampleInfo Info(float min, float value, float max)
		{
			return new SampleInfo { MinValue = min, Value = value, MaxValue = max };
		}

		[Fact]
		public void SamplesGroupByDayHourMinuteAndSecond()
		{
			// Rows are tab-separated date, time, value and two more columns, with both \n and \r\n
			// endings. The "short row" line and the row whose value is "bad" are skipped, which
			// leaves 4 of the 6 rows.
			var s = new Samples("unused");
			s.Load("12/14/2026\t10:01:05\t2\tx\tx\n12/14/2026\t10:01:05\t4\tx\tx\r\n12/14/2026\t11:30:00\t6\tx\tx\n12/15/2026\t00:00:00\t9\tx\tx\nshort\trow\n12/16/2026\t00:00:00\tbad\tx\tx\n");
			Assert.Equal(4, s.Items.Count);
			Assert.Equal(2f, s.min);
			Assert.Equal(9f, s.max);
			// The day key at midnight holds the three rows of that day. The 10:00 hour holds the
			// two rows at 10:01:05, and 11:00 holds one.
			Assert.Equal(3, ((ArrayList)s.Days[new DateTimeEx(2026, 12, 14, 0, 0)]).Count);
			Assert.Equal(2, ((ArrayList)s.Hours[new DateTimeEx(2026, 12, 14, 10, 0)]).Count);
			Assert.Single((ArrayList)s.Hours[new DateTimeEx(2026, 12, 14, 11, 0)]);
			// Two rows share 10:01:05, with values 2 and 4; the test pins 4 for that second.
			Assert.Equal(4f, s.Seconds[new DateTimeEx(2026, 12, 14, 10, 1, 5)]);
			// Three distinct minutes remain: 10:01, 11:30 and midnight of the next day.
			Assert.Equal(3, s.Minutes.Count);
		}

		[Fact]
		public void SamplesLoadADayFromAFrenchFile()
		{
			string file = Path.GetTempFileName();
			// The dates are written day first. Load(0, day) keeps only the requested day, so the
			// next day's row is left out, giving 2 items and a max of 5.
			File.WriteAllText(file, "14/12/2026\t10:00:00\t3\tx\tx\n14/12/2026\t23:59:00\t5\tx\tx\n15/12/2026\t00:00:00\t7\tx\tx\n");
			var s = new Samples(file);
			s.Load(0, new DateTimeEx(2026, 12, 14, 0, 0));
			File.Delete(file);
			Assert.Equal(2, s.Items.Count);
			Assert.Equal(23, ((Sample)s.Items[1]).Time.Hour);
			Assert.Equal(5f, s.max);
		}

		[Fact]
		public void EquivalentLevelWeighsEachLevelByItsDuration()
		{
			var s = new Samples("unused");
			// Equal levels give back that level whatever the durations. The pair 70 and 60 for
			// equal time gives 67.40, which matches 10·log10((10^7 + 10^6) / 2).
			Assert.Equal(60, s.GetEquLevel(60, 1, 60, 3), 3);
			Assert.Equal(67.40, s.GetEquLevel(70, 1, 60, 1), 2);
		}

		[Fact]
		public void ChartReducesSamplesToOnePerPixelColumn()
		{
			var samples = new SampleInfo[1000];
			// Sample i spans min i, value i + 0.5 and max i + 1, so the full range is 0 to 1000.
			for (int i = 0; i < samples.Length; i++) samples[i] = Info(i, i + 0.5f, i + 1);
			var chart = new MinMaxAvgChart("t", "x", "y", new[] { "0", "1" }, samples, 1, 1, 4, 300);
			chart.Size = new Size(400, 300);
			// Setting Size lays out the graph area; both the layout and the reduced list live in
			// private fields.
			var rect = (Rectangle)typeof(MinMaxAvgChart).GetField("graphRect", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chart);
			var computed = (ArrayList)typeof(MinMaxAvgChart).GetField("computedSamples", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chart);

			Assert.True(rect.Left > 0 && rect.Top > 0 && rect.Right < 400 && rect.Bottom < 300, rect.ToString());
			// One reduced sample per pixel column of the graph area, less one. The first column
			// merges several inputs, so its max is above 1, and the last column ends at the top
			// input's max of 1000.
			Assert.Equal(rect.Width - 1, computed.Count);
			var first = (SampleInfo)computed[0];
			var last = (SampleInfo)computed[computed.Count - 1];
			Assert.Equal(0f, first.MinValue);
			Assert.True(first.MaxValue > 1 && first.Value > 0.5f && first.Value < first.MaxValue);
			Assert.Equal(1000f, last.MaxValue);

			// Painting the full chart checks only that drawing does not throw.
			using (var bmp = new Bitmap(400, 300)) chart.DrawToBitmap(bmp, new Rectangle(0, 0, 400, 300));
		}

		[Fact]
		public void ProgressBarFillsItsShareWithTheGradient()
		{
			// The range is 100 to 300 and the value is 150, so the bar fills a quarter, which is
			// 50 of 200 pixels with no border. Both gradient colours are red, so pixel 40 is red
			// and pixel 60 shows the blue background.
			var bar = new SmoothProgressBar { Size = new Size(200, 20), BorderStyle = BorderStyle.None, BarBackColor = Color.Blue, StartColor = Color.Red, EndColor = Color.Red, Maximum = 300, Minimum = 100, Value = 150 };
			using (var bmp = new Bitmap(200, 20))
			{
				bar.DrawToBitmap(bmp, new Rectangle(0, 0, 200, 20));
				Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(40, 10).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(60, 10).ToArgb());
			}
			// At Minimum nothing is filled. The Fixed3D border then paints the edge pixel in a
			// colour other than the background.
			bar.Value = 100;
			bar.BorderStyle = BorderStyle.Fixed3D;
			using (var bmp = new Bitmap(200, 20))
			{
				bar.DrawToBitmap(bmp, new Rectangle(0, 0, 200, 20));
				Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(5, 10).ToArgb());
				Assert.NotEqual(Color.Blue.ToArgb(), bmp.GetPixel(0, 10).ToArgb());
			}
		}

		[Fact]
		public void ResourceBackedControlsLoad()
		{
			// Building these controls loads their resources; the test passes if nothing throws.
			using (var about = new frmAbout("d", "t", "f", "e", "v", "1.0", "OK")) { }
			using (var combo = new ComboBoxEx()) { }
		}

		[Fact]
		public void ComboBoxExItemsConvertToDesignerCode()
		{
			// The designer serialises items through an InstanceDescriptor, whose arguments must be
			// the item's constructor arguments in order.
			var converter = TypeDescriptor.GetConverter(typeof(ComboBoxExItem));
			var code = (InstanceDescriptor)converter.ConvertTo(new ComboBoxExItem("a", 2), typeof(InstanceDescriptor));
			Assert.Equal(new object[] { "a", 2 }, code.Arguments);
		}

		[Fact]
		public void ComboBoxExRaisesSelectionChangeCommitted()
		{
			using (var combo = new ComboBoxEx())
			{
				int committed = 0;
				combo.SelectionChangeCommitted += (s, e) => committed++;
				// ComboBox calls this when the user picks an item from the list.
				typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(combo, new object[] { EventArgs.Empty });
				Assert.Equal(1, committed);
			}
		}

		[Fact]
		public void TogglePanelClosedThroughOpenReopensToItsSize()
		{
			var panel = new TogglePanel { Size = new Size(280, 140) };
			// Closing collapses the panel to a 20-pixel header. Toggle must restore the full size
			// it had before.
			panel.Open = false;
			Assert.Equal(20, panel.Height);
			panel.Toggle();
			Assert.Equal(new Size(280, 140), panel.Size);
		}
	}
}
