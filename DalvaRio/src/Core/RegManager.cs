/*
 * Stores and restores WinForms control values in the registry. Callers bind each control to a
 * subkey path, a value name and an optional default with AddElement. Load then fills the controls
 * and Save writes them back. Both walk the same list in registration order and open one key per
 * element under Software of the root picked at construction, so bindings must be added before
 * either call. Every value is kept as a string, and numbers use the invariant culture, so a value
 * such as 2.5 reads back the same in any locale.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DalvaRio.Core
{
	/// <summary>
	/// Keeps the values of bound controls under Software\&lt;path&gt; of the chosen registry root.
	/// </summary>
	public class RegManager
	{
		/// <summary>
		/// One binding: the control, the subkey and value name that hold its value, and what to
		/// show when nothing is stored.
		/// </summary>
		private class Element
		{
			public Control Ctrl;
			public string Path;
			public string Name;
			/// <summary>
			/// May be null; then Load leaves the control as it is when the registry has no value.
			/// </summary>
			public object Default;
		}

		private RegistryKey root;
		/// <summary>
		/// Kept in AddElement order; duplicates are not removed, so a control bound twice is loaded
		/// and saved twice.
		/// </summary>
		private ArrayList elements = new ArrayList();

		public RegManager(RegistryRoot root)
		{
			// Any value other than LocalMachine, including an undefined enum value, falls back to
			// CurrentUser.
			this.root = (root == RegistryRoot.LocalMachine) ? Registry.LocalMachine : Registry.CurrentUser;
		}

		public void Clear()
		{
			elements.Clear();
		}

		public void AddElement(Control ctrl, string path, string name)
		{
			AddElement(ctrl, path, name, null);
		}

		public void AddElement(Control ctrl, string path, string name, object defaultValue)
		{
			Element e = new Element();
			e.Ctrl = ctrl;
			e.Path = path;
			e.Name = name;
			e.Default = defaultValue;
			elements.Add(e);
		}

		/// <summary>Puts each stored value, or else the default, into its control.</summary>
		public void Load()
		{
			foreach(Element e in elements)
			{
				// OpenSubKey opens read-only and gives null for a missing key, which counts as no
				// stored value.
				RegistryKey key = root.OpenSubKey(@"Software\" + e.Path);
				object val = (key == null) ? null : key.GetValue(e.Name);
				if(key != null)key.Close();
				if(val == null)val = e.Default;
				if(val == null)continue;
				if(e.Ctrl is NumericUpDown)
				{
					NumericUpDown ud = (NumericUpDown)e.Ctrl;
					// Stored text is parsed with the invariant culture, then clamped into the
					// control's range, so a stored "250" with Maximum 100 shows 100 instead of
					// throwing.
					ud.Value = Math.Max(ud.Minimum, Math.Min(ud.Maximum, Convert.ToDecimal(val, System.Globalization.CultureInfo.InvariantCulture)));
				}
				else if(e.Ctrl is CheckBox)
					((CheckBox)e.Ctrl).Checked = Convert.ToBoolean(val);
				else if(e.Ctrl is ComboBox)
					((ComboBox)e.Ctrl).SelectedItem = val.ToString();
				else
					e.Ctrl.Text = val.ToString();
			}
		}

		/// <summary>Writes each control's value.</summary>
		public void Save()
		{
			foreach(Element e in elements)
			{
				// CreateSubKey creates any missing part of the path and opens the key for writing.
				RegistryKey key = root.CreateSubKey(@"Software\" + e.Path);
				object val;
				// Each value becomes a string; a CheckBox writes "True" or "False", which
				// Convert.ToBoolean in Load reads back.
				if(e.Ctrl is NumericUpDown)
					val = ((NumericUpDown)e.Ctrl).Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				else if(e.Ctrl is CheckBox)
					val = ((CheckBox)e.Ctrl).Checked.ToString();
				else if(e.Ctrl is ComboBox)
					val = Convert.ToString(((ComboBox)e.Ctrl).SelectedItem);
				else
					val = e.Ctrl.Text;
				key.SetValue(e.Name, val);
				key.Close();
			}
		}
	}
}
