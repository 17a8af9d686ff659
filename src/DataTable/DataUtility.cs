using System.IO;

namespace DataTable
{
	public class DataUtility
	{
		/// <summary>
		/// The text of the table file at path.
		/// </summary>
		public static string ReadCastingDataTableFile(string path)
		{
			return File.ReadAllText(path);
		}
	}
}
