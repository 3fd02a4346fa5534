using System.Text;
using System.Globalization;

namespace SharpAccessory.Data.Tables
{
	/// <summary>
	/// Contains information about the format of a <see cref="DataTable"/>.
	/// </summary>
	public sealed class DataTableFormatInfo
	{
		/// <summary>
		/// Contains the <see cref="DateTimeFormatInfo"/> of the current
		/// <see cref="DataTableFormatInfo"/> instance.
		/// </summary>
		private DateTimeFormatInfo dateTimeFormatInfo;

		/// <summary>
		/// Contains the <see cref="NumberFormatInfo"/> of the current
		/// <see cref="DataTableFormatInfo"/> instance.
		/// </summary>
		private NumberFormatInfo numberFormatInfo;

		/// <summary>
		/// Contains the overriding character of the current <see cref="DataTableFormatInfo"/>
		/// instance.
		/// </summary>
		private char substituteChar;

		/// <summary>
		/// Contains the separator character of the current <see cref="DataTableFormatInfo"/>
		/// instance.
		/// </summary>
		private char separatorChar;

		/// <summary>
		/// Contains the <see cref="Encoding"/> of the current <see cref="DataTableFormatInfo"/>
		/// instance.
		/// </summary>
		private Encoding encoding;

		/// <summary>
		/// Gets or sets the <see cref="DateTimeFormatInfo"/> of the current
		/// <see cref="DataTableFormatInfo"/> instance.
		/// </summary>
		public DateTimeFormatInfo DateTimeFormatInfo
		{
			get { return dateTimeFormatInfo; }
			set { SetDateTimeFormatInfo(value); }
		}

		/// <summary>
		/// Gets or sets the <see cref="Encoding"/> of the current <see cref="DataTableFormatInfo"/>
		/// instance.
		/// </summary>
		public Encoding Encoding
		{
			get { return encoding; }
			set { SetEncoding(value); }
		}

		/// <summary>
		/// Gets or sets the <see cref="NumberFormatInfo"/> of the current
		/// <see cref="DataTableFormatInfo"/> instance.
		/// </summary>
		public NumberFormatInfo NumberFormatInfo
		{
			get { return numberFormatInfo; }
			set { SetNumberFormatInfo(value); }
		}

		/// <summary>
		/// Gets or sets the separator character of the current <see cref="DataTableFormatInfo"/>
		/// instance.
		/// </summary>
		public char SeparatorChar
		{
			get { return separatorChar; }
			set { separatorChar = value; }
		}

		/// <summary>
		/// Gets or sets the overriding character of the current <see cref="DataTableFormatInfo"/>
		/// instance.
		/// </summary>
		public char SubstituteChar
		{
			get { return substituteChar; }
			set { substituteChar = value; }
		}

		/// <summary>
		/// Constructs an instance of the <see cref="DataTableFormatInfo"/> class with a default
		/// string format.
		/// </summary>
		public DataTableFormatInfo()
		{
			// The invariant infos are read-only. Cloning gives this instance its own writable
			// copies.
			dateTimeFormatInfo = (DateTimeFormatInfo)DateTimeFormatInfo.InvariantInfo.Clone();
			numberFormatInfo = (NumberFormatInfo)NumberFormatInfo.InvariantInfo.Clone();
			// Encoding.Default is the system code page, so a file read on a machine with a
			// different code page may decode differently.
			encoding = Encoding.Default;
			// The substitute replaces the separator, CR and LF on save. It is also the invariant
			// thousands separator, which affects how numbers are parsed on load.
			substituteChar = ',';
			separatorChar = ';';
		}

		/// <summary>
		/// Gets a default <see cref="DataTableFormatInfo"/> instance.
		/// </summary>
		public static DataTableFormatInfo Default
		{
			// Every access returns a new instance, so changes made through Default are not kept.
			get { return new DataTableFormatInfo(); }
		}

		/// <summary>
		/// Sets the <see cref="DateTimeFormatInfo"/> of the current
		/// <see cref="DataTableFormatInfo"/> instance.
		/// </summary>
		private void SetDateTimeFormatInfo(DateTimeFormatInfo dateTimeFormatInfo)
		{
			Accessory.EnsureNotNull("DateTimeFormatInfo", dateTimeFormatInfo);
			// The reference is stored, not cloned, so later changes made by the caller apply here
			// too.
			this.dateTimeFormatInfo = dateTimeFormatInfo;
		}

		/// <summary>
		/// Sets the <see cref="Encoding"/> of the current <see cref="DataTableFormatInfo"/>
		/// instance.
		/// </summary>
		private void SetEncoding(Encoding encoding)
		{
			Accessory.EnsureNotNull("Encoding", encoding);
			this.encoding = encoding;
		}

		/// <summary>
		/// Sets the <see cref="NumberFormatInfo"/> of the current
		/// <see cref="DataTableFormatInfo"/> instance.
		/// </summary>
		private void SetNumberFormatInfo(NumberFormatInfo numberFormatInfo)
		{
			Accessory.EnsureNotNull("NumberFormatInfo", numberFormatInfo);
			this.numberFormatInfo = numberFormatInfo;
		}
	}
}
