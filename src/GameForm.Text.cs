/*
 * Turns integers into display text: it inserts a decimal point into a number's digits, or turns a
 * class code into a localized year-and-class label through LT.
 */
namespace form
{
	using System.Text;
	using java.lang;

	public partial class GameForm : MyFormBase
	{

		public string JComma(int value, int TPos)
		{
			StringBuilder tSB = new StringBuilder(JString.ValueOf(value));
			// Inserts at a character index of the digits, so 1234 with TPos 2 gives "12.34".
			tSB.Insert(TPos, ".");
			return tSB.ToString();
		}

		internal static string JClass(int TClass)
		{
			return JClass(TClass, 0);
		}


		internal static string JClass(int TClass, int TMode)
		{
			string str = "";
			if (TClass == 0)
			{
				str = LT("無所属");
			}
			else if (TMode == 0)
			{
				// The tens digit is the year minus one and the ones digit is the class, so 23
				// gives year 3, class 3, passed to LT as one tab-separated string.
				str = LT("<0>年<1>組", (TClass / 10 + 1) + "\t" + (TClass % 10));
			}
			else
			{
				str = LT("<0>年生", TClass / 10 + 1);
			}
			return str;
		}
	}

}
