using System.Text;
using System.Security.Cryptography;
using System.Windows;
using MeldaVik.dsDogTableAdapters;

namespace MeldaVik
{
	/// <summary>
	/// Virtual methods return an empty string on success and error text otherwise; these base
	/// versions do nothing and always report success.
	/// </summary>
	public class ISoftDog
	{
		public virtual string OpenDog(string vsSoftTypeId, string vsSoftVersion, ref long vlDogHandle, ref uint vlDogId)
		{
			return "";
		}

		public virtual string CloseDog(long vlDogHandle)
		{
			return "";
		}

		public virtual string ReadRegInfo(long vlDogHandle, uint vlDogId, dsDog vdsDog)
		{
			return "";
		}

		public static void WriteTestFile(string vsData)
		{
		}

		/// <summary>
		/// ASCII encoding turns any other character into '?'.
		/// </summary>
		public static byte[] GetBytes(string vsData)
		{
			byte[] vResult = System.Text.Encoding.ASCII.GetBytes(vsData);
			
			return vResult;
		}

		public static string GetString(byte[] vData)
		{
			string vResult = System.Text.Encoding.ASCII.GetString(vData);

			return vResult;
		}

		public static byte[] SnGetBytes(string vsData)
		{
			byte[] vResult = System.Text.Encoding.ASCII.GetBytes(vsData);
			
			return vResult;
		}

		public static string SnGetString(byte[] vData)
		{
			string vResult = System.Text.Encoding.ASCII.GetString(vData);

			return vResult;
		}
	}
}
