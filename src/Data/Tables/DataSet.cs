namespace SharpAccessory.Data.Tables
{
	/// <summary>
	/// A set of <see cref="DataField"/>s.
	/// </summary>
	public sealed class DataSet
	{
		/// <summary>
		/// Contains the <see cref="DataField"/>s that this <see cref="DataSet"/> instance owns.
		/// </summary>
		private DataFieldCollection dataFields;

		/// <summary>
		/// Contains the primary owner of this <see cref="DataSet"/> instance.
		/// </summary>
		private DataTable primaryOwner;

		/// <summary>
		/// Gets the <see cref="DataFieldCollection"/> that contains the <see cref="DataField"/>s
		/// that are owned by this <see cref="DataSet"/> instance.
		/// </summary>
		public DataFieldCollection DataFields
		{
			get { return dataFields; }
		}

		/// <summary>
		/// Gets the <see cref="DataTable"/> that directly owns this <see cref="DataSet"/>
		/// instance.
		/// </summary>
		public DataTable PrimaryOwner
		{
			get { return primaryOwner; }
		}

		/// <summary>
		/// Constructs a <see cref="DataSet"/> instance with the specified primary owner.
		/// </summary>
		/// <param name="primaryOwner">The primary owner of the instance.</param>
		public DataSet(DataTable primaryOwner)
		{
			Accessory.EnsureNotNull("primaryOwner", primaryOwner);
			// Fields created for this set take it as their owner. A linking Import can also place
			// fields owned by another set into this collection.
			this.primaryOwner = primaryOwner;
			dataFields = new DataFieldCollection();
		}
	}
}
