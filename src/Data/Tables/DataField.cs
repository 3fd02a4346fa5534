using System;

namespace SharpAccessory.Data.Tables
{
	/// <summary>
	/// A statistical variable.
	/// </summary>
	public sealed class DataField
	{
		/// <summary>
		/// Contains the value of this instance if <see cref="type"/> is
		/// <see cref="DataFieldType.DateTime"/>.
		/// </summary>
		private DateTime dateTime;

		/// <summary>
		/// Contains the value of this instance if <see cref="type"/> is
		/// <see cref="DataFieldType.Number"/>.
		/// </summary>
		private double number;

		/// <summary>
		/// Contains the value of this instance if <see cref="type"/> is
		/// <see cref="DataFieldType.Boolean"/>.
		/// </summary>
		private bool boolean;

		/// <summary>
		/// Contains the value of this instance if <see cref="type"/> is
		/// <see cref="DataFieldType.Text"/>.
		/// </summary>
		private string text;

		/// <summary>
		/// Contains the primary owner of this instance.
		/// </summary>
		private DataSet primaryOwner;

		/// <summary>
		/// The value type of this instance.
		/// </summary>
		private DataFieldType type;

		/// <summary>
		/// Contains the name of this instance.
		/// </summary>
		private string name;

		/// <summary>
		/// Gets or sets the value of this instance. This property is only valid when the value
		/// of the <see cref="Type"/> property is set to <see cref="DataFieldType.Boolean"/>.
		/// </summary>
		public bool Boolean
		{
			// Every setter switches Type to its own kind and keeps the other slots. For example,
			// setting Number = 5 on a Text field makes it a Number field whose Text still holds
			// the old string.
			get { return boolean; }
			set { SetInternal(value, dateTime, number, text, DataFieldType.Boolean); }
		}

		/// <summary>
		/// Gets or sets the value of this instance. This property is only valid when the value
		/// of the <see cref="Type"/> property is set to <see cref="DataFieldType.DateTime"/>.
		/// </summary>
		public DateTime DateTime
		{
			get { return dateTime; }
			set { SetInternal(boolean, value, number, text, DataFieldType.DateTime); }
		}

		/// <summary>
		/// Gets or sets the value of this instance. This property is only valid when the value
		/// of the <see cref="Type"/> property is set to <see cref="DataFieldType.Number"/>.
		/// </summary>
		public double Number
		{
			get { return number; }
			set { SetInternal(boolean, dateTime, value, text, DataFieldType.Number); }
		}

		/// <summary>
		/// Gets or sets the value of this instance. This property is only valid when the value
		/// of the <see cref="Type"/> property is set to <see cref="DataFieldType.Text"/>.
		/// </summary>
		public string Text
		{
			get { return text; }
			set { SetInternal(boolean, dateTime, number, value, DataFieldType.Text); }
		}

		/// <summary>
		/// Gets the name of this instance.
		/// </summary>
		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// Gets the <see cref="DataSet"/> that directly owns this instance.
		/// </summary>
		public DataSet PrimaryOwner
		{
			get { return primaryOwner; }
		}

		/// <summary>
		/// Gets the type of the value of this instance.
		/// </summary>
		public DataFieldType Type
		{
			get { return type; }
		}

		/// <summary>
		/// Constructs a <see cref="DataField"/> instance with an empty text as the value.
		/// </summary>
		/// <param name="primaryOwner">The primary owner of this instance.</param>
		/// <param name="name">The name of this instance.</param>
		public DataField(DataSet primaryOwner, string name)
		{
			Accessory.EnsureNotNull("primaryOwner", primaryOwner);
			this.primaryOwner = primaryOwner;
			// The name is not checked here. DataFieldCollection uses it as a dictionary key, where
			// a null name throws on Add.
			this.name = name;
			type = DataFieldType.Text;
			// The DateTime slot of a non-DateTime field holds its creation time, not a fixed
			// value.
			dateTime = DateTime.Now;
			boolean = false;
			number = 0;
			text = "";
		}

		/// <summary>
		/// Constructs a <see cref="DataField"/> instance with the specified value.
		/// </summary>
		/// <param name="primaryOwner">The primary owner of this instance.</param>
		/// <param name="name">The name of this instance.</param>
		/// <param name="boolean">The value of this instance.</param>
		public DataField(DataSet primaryOwner, string name, bool boolean)
		{
			Accessory.EnsureNotNull("primaryOwner", primaryOwner);
			this.primaryOwner = primaryOwner;
			this.boolean = boolean;
			this.name = name;
			dateTime = DateTime.Now;
			number = 0;
			text = "";
			type = DataFieldType.Boolean;
		}

		/// <summary>
		/// Constructs a <see cref="DataField"/> instance with the specified value.
		/// </summary>
		/// <param name="primaryOwner">The primary owner of this instance.</param>
		/// <param name="name">The name of this instance.</param>
		/// <param name="dateTime">The value of this instance.</param>
		public DataField(DataSet primaryOwner, string name, DateTime dateTime)
		{
			Accessory.EnsureNotNull("primaryOwner", primaryOwner);
			this.primaryOwner = primaryOwner;
			this.dateTime = dateTime;
			this.name = name;
			boolean = false;
			number = 0;
			text = "";
			type = DataFieldType.DateTime;
		}

		/// <summary>
		/// Constructs a <see cref="DataField"/> instance with the specified value.
		/// </summary>
		/// <param name="primaryOwner">The primary owner of this instance.</param>
		/// <param name="name">The name of this instance.</param>
		/// <param name="number">The value of this instance.</param>
		public DataField(DataSet primaryOwner, string name, double number)
		{
			Accessory.EnsureNotNull("primaryOwner", primaryOwner);
			this.primaryOwner = primaryOwner;
			this.number = number;
			this.name = name;
			dateTime = DateTime.Now;
			boolean = false;
			text = "";
			type = DataFieldType.Number;
		}

		/// <summary>
		/// Constructs a <see cref="DataField"/> instance with the specified value.
		/// </summary>
		/// <param name="primaryOwner">The primary owner of this instance.</param>
		/// <param name="name">The name of this instance.</param>
		/// <param name="text">The value of this instance.</param>
		public DataField(DataSet primaryOwner, string name, string text)
		{
			Accessory.EnsureNotNull("primaryOwner", primaryOwner);
			this.primaryOwner = primaryOwner;
			this.name = name;
			this.text = text;
			dateTime = DateTime.Now;
			boolean = false;
			number = 0;
			type = DataFieldType.Text;
		}

		/// <summary>
		/// Constructs a <see cref="DataField"/> instance with the specified primary owner and
		/// which contains the data of the specified <see cref="DataField"/> instance.
		/// </summary>
		/// <param name="primaryOwner">The primary owner of this instance.</param>
		/// <param name="dataField">A <see cref="DataField"/> instance.</param>
		public DataField(DataSet primaryOwner, DataField dataField)
		{
			// All slots are copied, including the inactive ones. The name is kept, so the copy
			// fits into another collection under the same name, while the owner is replaced.
			Accessory.EnsureNotNull("primaryOwner", primaryOwner);
			Accessory.EnsureNotNull("dataField", dataField);
			this.primaryOwner = primaryOwner;
			dateTime = dataField.dateTime;
			boolean = dataField.boolean;
			number = dataField.number;
			text = dataField.text;
			name = dataField.name;
			type = dataField.type;
		}

		/// <summary>
		/// Returns the value of this instance.
		/// </summary>
		public override string ToString()
		{
			// Values are formatted with the current culture. DataTable.SaveToStream uses its
			// format info instead of this method.
			if (type == DataFieldType.DateTime)
				return dateTime.ToString();

			if (type == DataFieldType.Boolean)
				return boolean.ToString();

			if (type == DataFieldType.Number)
				return number.ToString();

			return text;
		}

		/// <summary>
		/// Sets the value of this instance. This does not verify the specified value is valid.
		/// That has to be done by the calling methods.
		/// </summary>
		private void SetInternal(bool boolean, DateTime dateTime, double number, string text, DataFieldType type)
		{
			// Callers pass the existing values for every slot except the one being set, so only
			// that slot and the type change.
			this.dateTime = dateTime;
			this.boolean = boolean;
			this.number = number;
			this.text = text;
			this.type = type;
		}
	}
}
