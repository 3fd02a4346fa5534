using System;

namespace SharpAccessory.Resources
{
	/// <summary>
	/// Names the embedded resource file that an enum member stands for.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class EmbeddedResourceAttribute : Attribute
	{
		private string fileName;

		public string FileName { get { return fileName; } }

		public EmbeddedResourceAttribute(string fileName) { this.fileName = fileName; }
	}
}
