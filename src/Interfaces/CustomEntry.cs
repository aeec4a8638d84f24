/*
 * An Entry subclass that adds no members or behavior of its own.
 */
using Xamarin.Forms;

namespace Yatzy.Interfaces
{
	public class CustomEntry : Entry
	{
		public CustomEntry()
		{
		}
	}
}
