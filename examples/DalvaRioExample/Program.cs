using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DalvaRio.CommonControls;
using DalvaRio.Core;

// Shows every control of DalvaRio.CommonControls in one window.
static class Program
{
	[STAThread]
	static void Main()
	{
		// Samples parses values with the current culture; pin it so "55" and "55.5" read the same everywhere.
		System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
		Application.EnableVisualStyles();
		Application.Run(new DemoForm());
	}
}

class DemoForm : MForm
{
	readonly LabelTitle title = new LabelTitle { Location = new Point(10, 10), Size = new Size(870, 24), StartColor = Color.SteelBlue, EndColor = Color.White, ForeColor = Color.White };
	readonly SmoothProgressBar bar = new SmoothProgressBar { Location = new Point(600, 48), Size = new Size(280, 22), TextToShow = TextToShow.Percent, EndColor = Color.Gold, ForeColor = Color.Black };
	readonly TagedTimer timer = new TagedTimer { Interval = 50, Tag = 2 };   // Tag carries the step
	readonly OpenClosePanel drawer = new OpenClosePanel { Location = new Point(10, 120), Size = new Size(280, 110), BackColor = Color.LightSteelBlue, OpenSpeed = 8, CloseSpeed = 8 };

	public DemoForm()
	{
		Text = "DalvaRio controls example";
		AutoScaleMode = AutoScaleMode.None;   // keep the pixel layout below as written
		ClientSize = new Size(890, 640);
		StartPosition = FormStartPosition.CenterScreen;

		// MForm raises Minimized / Maximized / Restored (from WM_SIZE); show the latest one in the LabelTitle.
		SetState("Restored");
		Minimized += (s, e) => SetState("Minimized");
		Maximized += (s, e) => SetState("Maximized");
		Restored += (s, e) => SetState("Restored");

		// Buttons.
		var hello = new SexyButton { Text = "SexyButton", Location = new Point(10, 46), IntermediateColor = Color.CornflowerBlue };
		var toggle = new SexyButton { Text = "Open / close panel", Location = new Point(130, 46), Size = new Size(140, 24) };
		var about = new SexyButton { Text = "About...", Location = new Point(280, 46), IntermediateColor = Color.Gold };
		var clicks = 0;
		hello.Click += (s, e) => hello.Text = "Clicked " + (++clicks) + "x";
		about.Click += (s, e) =>
		{
			using (var f = new frmAbout("Small showcase of the DalvaRio common controls.", "DalvaRio",
				"About", "DalvaRio", "v1.0", "Version 1.0.0", "OK"))
				f.ShowDialog(this);
		};

		// ComboBoxEx keeps its own item collection of ComboBoxExItem.
		var combo = new ComboBoxEx { Location = new Point(400, 48), Width = 180 };
		combo.Items.Add("First item");
		combo.Items.Add(new ComboBoxExItem("Second item", (object)"tag-2"));
		combo.Items.Add(new ComboBoxExItem("Third item"));
		combo.SelectedIndex = 0;

		// SmoothProgressBar advanced by a TagedTimer, wrapping at Maximum.
		timer.Tick += (s, e) =>
		{
			int next = bar.Value + (int)timer.Tag;
			bar.Value = next > bar.Maximum ? bar.Minimum : next;
		};
		timer.Start();

		// OpenClosePanel slides open/closed from the button.
		drawer.Controls.Add(new Label { Text = "OpenClosePanel content.\nClose me with the button above.", Location = new Point(10, 10), AutoSize = true });
		drawer.MaxHeight = 110;
		drawer.Opened += (s, e) => toggle.Text = "Close panel";
		drawer.Closed += (s, e) => toggle.Text = "Open panel";
		toggle.Click += (s, e) => { if (drawer.Visible && drawer.Height > 1) drawer.Close(); else drawer.Open(); };

		// CenterPanel keeps its Main panel centred; a TransparentLabel sits on top of Main.
		var center = new CenterPanel { Location = new Point(300, 90), Size = new Size(280, 140), BackColor = Color.Gainsboro, BorderStyle = BorderStyle.FixedSingle };
		center.CenterSize = new Size(240, 80);
		center.Main.BackColor = Color.MediumSeaGreen;
		center.Main.Controls.Add(new TransparentLabel { Text = "TransparentLabel on CenterPanel.Main", Location = new Point(10, 30), Size = new Size(220, 20), ForeColor = Color.White });

		// TogglePanel: click its title triangle to collapse/expand.
		var tp = new TogglePanel { Title = "TogglePanel (click title)", Location = new Point(600, 90), Size = new Size(280, 140), TitleBackColor = Color.SlateGray };
		tp.Controls.Add(new Label { Text = "Collapsible content.", Location = new Point(10, 30), AutoSize = true });

		var hint = new Label { Text = "OpenClosePanel area", Location = new Point(10, 92), AutoSize = true, ForeColor = Color.Gray };

		Controls.AddRange(new Control[] { title, hello, toggle, about, combo, bar, hint, drawer, center, tp });
		AddCharts();
	}

	void SetState(string state) => title.Text = "DalvaRio.CommonControls - window state: " + state;

	// Loads samples.txt with Samples and turns its per-hour groups into SampleInfo (min / avg / max).
	void AddCharts()
	{
		var samples = new Samples(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "samples.txt"));
		samples.Load();

		var hours = new DateTimeEx[samples.Hours.Count];
		samples.Hours.Keys.CopyTo(hours, 0);
		var keys = Array.ConvertAll(hours, d => new DateTime(d.Year, d.Month, d.Day, d.Hour, 0, 0));
		Array.Sort(keys, hours);
		var infos = new SampleInfo[hours.Length];
		for (int i = 0; i < hours.Length; i++)
		{
			var vals = (ArrayList)samples.Hours[hours[i]];
			var si = new SampleInfo { MinValue = float.MaxValue, MaxValue = float.MinValue };
			foreach (float v in vals) { si.MinValue = Math.Min(si.MinValue, v); si.MaxValue = Math.Max(si.MaxValue, v); si.Value += v; }
			si.Value /= vals.Count;
			infos[i] = si;
		}

		// X labels every 6 hours across the loaded days.
		var labels = new string[infos.Length / 6 + 1];
		for (int i = 0; i < labels.Length; i++) labels[i] = (i * 6 % 24) + "h";

		// MinMaxAvgChart: 5 Y steps, 5 units of margin, values above 70 drawn in the MaxValue colour.
		var chart = new MinMaxAvgChart("MinMaxAvgChart - hourly min/avg/max (" + samples.Items.Count + " samples)",
			"Hour", "dB", labels, infos, 5, 5, 5, 70f)
		{ Location = new Point(10, 245), Size = new Size(870, 210) };
		var year = new StatYearGraph("StatYearGraph - hourly average", "Hour", infos, labels, 80f)
		{ Location = new Point(10, 465), Size = new Size(870, 165) };
		Controls.Add(chart);
		Controls.Add(year);
	}
}
