using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace System.Windows.Forms
{
	/// <summary>
	/// This control can display file information in current working directory.
	/// </summary>
	public class FileListBox : ListBox, IEnumerable<string>
	{
		/// <summary>
		/// Raised by OnPathChange when Path changes.
		/// </summary>
		public event EventHandler PathChange;
		protected virtual void OnPathChange(EventArgs e)
		{
			if (PathChange != null)
			{
				PathChange(this, e);
			}
		}

		public event EventHandler PatternChange;
		protected virtual void OnPatternChange(EventArgs e)
		{
			if (PatternChange != null)
			{
				PatternChange(this, e);
			}
		}

		private bool _archive = true;
		/// <summary>
		/// Get or set that any file contains Archive property should be shown in the listbox or not.
		/// </summary>
		[Category("Behavior"), Description("Get or set that any file contains Archive property should be shown in the listbox or not.")]
		public bool Archive
		{
			get
			{
				return _archive;
			}

			set
			{
				if (value == _archive)
				{
					return;
				}
				_archive = value;
				refreshFileList();
			}
		}

		private bool _hidden = false;
		/// <summary>
		/// Get or set that any file contains Hidden property should be shown in the listbox or not.
		/// </summary>
		[Category("Behavior"), Description("Get or set that any file contains Hidden property should be shown in the listbox or not.")]
		public bool Hidden
		{
			get
			{
				return _hidden;
			}

			set
			{
				if (value == _hidden)
				{
					return;
				}
				_hidden = value;
				refreshFileList();
			}
		}

		private bool _normal = true;
		/// <summary>
		/// Get or set that any file contains no property should be shown in the listbox or not.
		/// </summary>
		[Category("Behavior"), Description("Get or set that any file contains no property should be shown in the listbox or not.")]
		public bool Normal
		{
			get
			{
				return _normal;
			}

			set
			{
				if (value == _normal)
				{
					return;
				}
				_normal = value;
				refreshFileList();
			}
		}

		private bool _readOnly = true;
		/// <summary>
		/// Get or set that any file contains Read-Only property should be shown in the listbox or not.
		/// </summary>
		[Category("Behavior"), Description("Get or set that any file contains Read-Only property should be shown in the listbox or not.")]
		public bool ReadOnly
		{
			get
			{
				return _readOnly;
			}

			set
			{
				if (value == _readOnly)
				{
					return;
				}
				_readOnly = value;
				refreshFileList();
			}
		}

		private bool _system = true;
		/// <summary>
		/// Get or set that any file contains System property should be shown in the listbox or not.
		/// </summary>
		[Category("Behavior"), Description("Get or set that any file contains System property should be shown in the listbox or not.")]
		public bool System
		{
			get
			{
				return _system;
			}

			set
			{
				if (value == _system)
				{
					return;
				}
				_system = value;
				refreshFileList();
			}
		}

		/// <summary>
		/// Get current filename.
		/// </summary>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string FileName
		{
			get
			{
				return this.Text;
			}
		}

		/// <summary>
		/// Get filename on current items.
		/// </summary>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string this[int index]
		{
			get
			{
				// The index works against the real item list. Items, by contrast, returns a new
				// empty collection.
				return base.Items[index].ToString();
			}
		}

		private string _path;
		/// <summary>
		/// Get or set current working directory.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public string Path
		{
			get
			{
				return _path;
			}

			set
			{
				setFilePath(value);
			}
		}

		protected string _pattern = DEFAULT_PATTERN;
		protected const string DEFAULT_PATTERN = "*.*";
		/// <summary>
		/// Get or set the filename filter of this list. Multiple filters could be separated by semicolons(;).
		/// </summary>
		[Category("Behavior"), Description("Get or set the filename filter of this list. Multiple filters could be separated by semicolons(;).")]
		public string Pattern
		{
			get
			{
				return _pattern;
			}

			set
			{
				// An empty pattern is ignored, so the list always has at least one filter to build
				// from.
				if (value == string.Empty || value == _pattern)
				{
					return;
				}
				_pattern = value;
				buildPatternList();
				refreshFileList();
				OnPatternChange(EventArgs.Empty);
			}
		}

		private List<BradaRex.Text.Pattern> _patternList;
		protected virtual void buildPatternList()
		{
			// Each part split off at a semicolon becomes one pattern. For example, "*.txt;*.log"
			// gives two patterns, and an empty part between two semicolons still yields a pattern.
			string[] filters = _pattern.Split(';');
			_patternList = new List<BradaRex.Text.Pattern>(filters.Length);
			foreach (string filter in filters)
			{
				_patternList.Add(new BradaRex.Text.Pattern(filter, false, true));
			}
		}

		/// <summary>
		/// Disable this.
		/// </summary>
		[Browsable(false)]
		public object DataSource
		{
			get
			{
				return null;
			}

			set
			{
				return;
			}
		}

		/// <summary>
		/// Disable this.
		/// </summary>
		[Browsable(false)]
		public string DisplayMember
		{
			get
			{
				return string.Empty;
			}

			set
			{
				return;
			}
		}

		/// <summary>
		/// Get recommended a item height in this list.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ItemHeight
		{
			get
			{
				return Font.Height + 5;
			}
		}

		/// <summary>
		/// Disable this.
		/// </summary>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ObjectCollection Items
		{
			get
			{
				// Hides the base item list from callers and the designer. Each call builds a fresh
				// collection bound to this control.
				return new ObjectCollection(this);
			}
		}

		/// <summary>
		/// Disable this.
		/// </summary>
		[Browsable(false)]
		public new bool Sorted
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Disable this.
		/// </summary>
		[Browsable(false)]
		public string ValueMember
		{
			get
			{
				return string.Empty;
			}

			set
			{
				return;
			}
		}

		/// <summary>
		/// Solid constructor.
		/// </summary>
		public FileListBox() : base()
		{
			InitializeComponent();
			// The pattern list must exist before setFilePath, because that call runs checkPattern
			// on every file.
			buildPatternList();
			setFilePath(Environment.CurrentDirectory);
		}

		/// <summary>
		/// Set CWD.
		/// </summary>
		/// <param name="path">New CWD.</param>
		protected virtual void setFilePath(string path)
		{
			if (path == _path)
			{
				return;
			}

			_path = path;
			refreshFileList();
			OnPathChange(EventArgs.Empty);
		}

		/// <summary>
		/// Update files infomation.
		/// </summary>
		protected virtual void refreshFileList()
		{
			base.Items.Clear();
			try
			{
				// The trailing separator makes a bare drive name like "C:" list the root rather
				// than that drive's current directory.
				string sep = global::System.IO.Path.DirectorySeparatorChar.ToString();
				foreach(string filename in Directory.GetFiles(_path.EndsWith(sep) ? _path : _path + sep))
				{
					if (checkVisible(filename))
					{
						base.Items.Add(parseFileName(filename));
					}
				}
			}
			catch(IOException) // no operation
			{ }
			catch(UnauthorizedAccessException) // no operation
			{ }
		}

		protected virtual bool checkVisible(string filename)
		{
			FileAttributes fileAttr = File.GetAttributes(filename);
			if (!_readOnly)
			{
				if (checkAttribute(fileAttr, FileAttributes.ReadOnly))
				{
					return false;
				}
			}
			if (!_hidden)
			{
				if (checkAttribute(fileAttr, FileAttributes.Hidden))
				{
					return false;
				}
			}
			if (!_system)
			{
				if (checkAttribute(fileAttr, FileAttributes.System))
				{
					return false;
				}
			}
			if (!_archive)
			{
				if (checkAttribute(fileAttr, FileAttributes.Archive))
				{
					return false;
				}
			}
			if (!_normal)
			{
				// Only a file whose attributes equal exactly Normal counts as having no attribute.
				if (fileAttr == FileAttributes.Normal)
				{
					return false;
				}
			}
			return checkPattern(filename);
		}

		protected bool checkAttribute(FileAttributes collection, FileAttributes target)
		{
			return (collection & target) == target;
		}

		protected virtual bool checkPattern(string filename)
		{
			// The default "*.*" skips pattern matching, so files with no extension are also shown.
			if (_pattern == DEFAULT_PATTERN || _patternList.Count == 0)
			{
				return true;
			}
			foreach (BradaRex.Text.Pattern pattern in _patternList)
			{
				// Matching is run on the bare file name, not on the full path that GetFiles
				// returns.
				if (pattern.IsMatch(parseFileName(filename), 0))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Get filename without path.
		/// </summary>
		/// <param name="path">Filename.</param>
		/// <returns></returns>
		protected string parseFileName(string path)
		{
			int location = path.LastIndexOf(global::System.IO.Path.DirectorySeparatorChar);
			++location;
			// When there is no separator, LastIndexOf gives -1 and the increment makes it 0, so
			// the whole string is returned. For example, "C:\a\b.txt" gives "b.txt".
			return path.Substring(location, path.Length - location);
		}

		/// <summary>
		/// Update the file information and redisplay it.
		/// </summary>
		public override void Refresh()
		{
			refreshFileList();
			base.Refresh();
		}

		/// <summary>
		/// Get enumerator for string.
		/// </summary>
		/// <returns>IEnumerator.</returns>
		new public IEnumerator<string> GetEnumerator()
		{
			foreach (object item in base.Items)
			{
				yield return item.ToString();
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			foreach (object item in base.Items)
			{
				yield return item.ToString();
			}
		}

		#region Components

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private global::System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			components = new global::System.ComponentModel.Container();
		}

		#endregion
	}
}
