using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using SharpAccessory.Globalization;
using SharpAccessory.Resources;

namespace SharpAccessory
{
	/// <summary>
	/// Gives the library's code its built-in texts and embedded resources.
	/// </summary>
	internal static class Internals
	{
		private static LanguagePack english;
		private static LanguagePack german;

		/// <summary>
		/// Gets the built-in texts in the current UI culture: German where it is German, else
		/// English. Each language file is read once.
		/// </summary>
		public static LanguagePack Strings
		{
			get
			{
				if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "de")
					return german ?? (german = Resources.LoadAsLanguagePack(InternalResource.German));

				return english ?? (english = Resources.LoadAsLanguagePack(InternalResource.English));
			}
		}

		/// <summary>
		/// Opens the embedded resources that the members of the resource enums name.
		/// </summary>
		internal static class Resources
		{
			/// <summary>
			/// Returns a copy of the image that the member's <see cref="EmbeddedResourceAttribute"/>
			/// names, so the stream can be closed.
			/// </summary>
			public static Bitmap LoadAsImage(Enum member)
			{
				using (Stream stream = Open(member))
				using (Image image = Image.FromStream(stream))
					return new Bitmap(image);
			}

			public static LanguagePack LoadAsLanguagePack(InternalResource member)
			{
				using (Stream stream = Open(member))
				using (var reader = new StreamReader(stream, new UTF8Encoding(false)))
					return LanguagePack.FromText(reader.ReadToEnd());
			}

			private static Stream Open(Enum member)
			{
				FieldInfo field = member.GetType().GetField(member.ToString());
				var attribute = (EmbeddedResourceAttribute)Attribute.GetCustomAttribute(field, typeof(EmbeddedResourceAttribute));

				return typeof(Internals).Assembly.GetManifestResourceStream(attribute.FileName);
			}
		}
	}
}
