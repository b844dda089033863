/*
 * Shared types: a four-state button enumeration and a struct bundling font family, size, weight
 * and style.
 */
using System.Windows;
using System.Windows.Media;

namespace BelsaTra.Types
{
	#region Enumerations

	public enum eButtonStates
	{
		bstUp = 0,
		bstMo = 1,
		bstDo = 2,
		bstDa = 3
	};

	#endregion

	#region Structs

	public struct struFontDetails
	{
		public FontFamily ffamily;
		public double fsize;
		public FontWeight fweight;
		public FontStyle fstyle;
	}
	#endregion
}
