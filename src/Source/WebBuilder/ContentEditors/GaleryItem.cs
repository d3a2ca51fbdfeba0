/*
 * Wraps a dataItem together with a fixed index; Name reads and writes straight through to the
 * wrapped item, so renaming here changes that item.
 */
using System;

namespace WebBuilder.ContentEditors
{
	public class GaleryItem
	{
		private readonly dataItem m_item;
		private readonly int m_index;
		public GaleryItem(dataItem item, int index)
		{
			m_item = item;
			m_index = index;
		}

		public int Index
		{
			get { return m_index; }
		}

		public string Name
		{
			get { return m_item.name; }
			set { m_item.name = value; }
		}
	}
}
