/*
 * Holds no members; the private constructor blocks creating instances.
 */
using System.Windows.Forms;
using System.Data.SqlClient;



namespace com.lorvatra.aft.util
{
	public class ValidationUtils
	{
		private ValidationUtils()
		{
		}		

	}
}
