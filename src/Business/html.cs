/*
 * Declares an empty internal HtmlWeb class with a default constructor.
 */
using System.Security.Cryptography;
using System.Net.Security;

namespace Components.Business
{
	class HtmlWeb
	{
		public HtmlWeb()
		{

		}
	}
}
