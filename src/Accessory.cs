using System;
using System.Drawing;
using System.Windows.Forms;

namespace SharpAccessory
{
	/// <summary>
	/// Holds the checks that the library runs on its arguments and the title and icon that its
	/// message boxes and dialogs show.
	/// </summary>
	public static class Accessory
	{
		private static string title;

		/// <summary>
		/// Gets or sets the caption of every message box. Until a program sets it, it is the
		/// product name of the running program.
		/// </summary>
		public static string Title
		{
			get { return title ?? Application.ProductName; }
			set { title = value; }
		}

		/// <summary>
		/// Gets or sets the window icon of every dialog; null until set.
		/// </summary>
		public static Icon Icon { get; set; }

		/// <summary>
		/// Throws an <see cref="ArgumentOutOfRangeException"/> naming the argument when the value
		/// lies outside min..max.
		/// </summary>
		public static void CheckArgument(string name, int value, int min, int max)
		{
			if (value < min || value > max)
				throw new ArgumentOutOfRangeException(name, value, null);
		}

		/// <summary>
		/// Throws an <see cref="ArgumentOutOfRangeException"/> naming the argument when the value
		/// lies outside min..max.
		/// </summary>
		public static void CheckArgument(string name, float value, float min, float max)
		{
			if (!(value >= min && value <= max))
				throw new ArgumentOutOfRangeException(name, value, null);
		}

		/// <summary>
		/// Throws an <see cref="ArgumentNullException"/> naming the argument when the value is null.
		/// </summary>
		public static void EnsureNotNull(string name, object value)
		{
			if (value == null)
				throw new ArgumentNullException(name);
		}
	}
}
