/*
 * A class-only attribute carrying a name and a URL as settable properties; the URL starts empty
 * while the name starts null.
 */
using System;

namespace Base
{
	// Company Information Attribute - for snapin classes:
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CompanyInfoAttribute : Attribute
	{
		private string companyName;
		private string companyUrl = "";

		public CompanyInfoAttribute() { }
		public string Name { get { return companyName; } set { companyName = value; } }
		public string Url { get { return companyUrl; } set { companyUrl = value; } }	
	}
}
