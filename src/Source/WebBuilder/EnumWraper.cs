/*
 * Wraps any value so that its display text is looked up in the application's resources instead of
 * coming from the value's own ToString.
 */
using System;
using System.Text;
using System.Resources;

namespace WebBuilder
{
	public class EnumWraper
	{
		private Object m_value;

		public Object Value
		{
			get { return m_value; }
		}

		public EnumWraper(Object value)
		{
			m_value = value;
		}

		public override string ToString()
		{
			// The resource key joins the value's type name and value text, e.g. MenuItemType.link
			// gives "MenuItemType_link"; ResourceManager.GetString returns null when no such key
			// exists.
			String resourceName = String.Format("{0}_{1}", 
				m_value.GetType().Name, m_value);
			return Properties.Resources.ResourceManager.GetString(resourceName);
		}
	}
}
