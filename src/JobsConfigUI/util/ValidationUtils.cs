using System.Windows.Forms;
using System.Data.SqlClient;

using com.lorvatra.aft.exceptions;
using com.lorvatra.aft.logging;


namespace com.lorvatra.aft.util
{
	public class ValidationUtils
	{
		private ValidationUtils()
		{
		}		

	}
}
