using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace BlossomTales2
{
	public partial class TranslationLibrary
	{
		/// <summary>
		/// The class is partial, so other members may be declared elsewhere; this constructor takes
		/// no arguments.
		/// </summary>
		public TranslationLibrary()
		{
		}
	}
}
