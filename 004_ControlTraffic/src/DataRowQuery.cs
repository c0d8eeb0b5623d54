/*
 * Exposes an Infragistics grid row through IDataRow so cells can be read by column name or by
 * index. Names resolve to indexes through the row band's columns, and an unknown name throws. Row
 * must be set before any call.
 */
using System;
using Infragistics.Win.UltraWinGrid;

namespace ControlTraffic
{
	class DataRowQuery : IDataRow
	{
		UltraGridRow _row;
		internal UltraGridRow Row { get { return _row; } set { _row = value; } }


		public bool ContainsCell(string cellName)
		{
			return (IndexOfCell(cellName) >= 0);
		}

		public int IndexOfCell(string cellName)
		{
			return _row.Band.Columns.IndexOf(cellName);
		}


		public T GetCellValue<T>(string cellName)
		{
			int index = IndexOfCell(cellName);
			if (index < 0)
				throw new ArgumentOutOfRangeException("No column for cell name");
			else
				return GetCellValue<T>(index);
		}

		public T GetCellValue<T>(int cellIndex)
		{
			// This is a direct cast, so a T that does not match the stored value's type throws
			// InvalidCastException.
			return (T)_row.Cells[cellIndex].Value;
		}

		public string GetCellText(string cellName)
		{
			int index = IndexOfCell(cellName);
			if (index < 0)
				throw new ArgumentOutOfRangeException("No column for cell name");
			else
				return GetCellText(index);
		}

		public string GetCellText(int cellIndex)
		{
			return _row.Cells[cellIndex].Text;
		}
	}
}
