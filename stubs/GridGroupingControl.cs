// Stand-in for Syncfusion's GridGroupingControl (a paid library not served here): a small working
// replacement written from Form1's calls, with only the members that Form1 uses.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;

namespace Syncfusion.Grouping
{
	public enum SummaryType
	{
		DistinctCount
	}

	public class ExpressionFieldDescriptor
	{
		public string Name;
		public string Expression;
		public string ResultType;

		public ExpressionFieldDescriptor(string name)
		{
			this.Name = name;
		}
	}

	public class Record
	{
		internal DataRow Row;

		public object GetValue(string name)
		{
			return this.Row[name];
		}
	}

	public class Group
	{
		internal DataRow[] Rows;

		public Record GetFirstRecord()
		{
			return new Record { Row = this.Rows[0] };
		}
	}

	public class Section
	{
		public Group ParentGroup;
	}

	public class DisplayElement
	{
		public Section ParentSection;
	}
}

namespace Syncfusion.Windows.Forms.Grid
{
	public class Style
	{
		public object CellValue;
		public Color BackColor;
	}

	public class CellPos
	{
		public int ColumnNumber;
	}
}

namespace Syncfusion.Windows.Forms.Grid.Grouping
{
	public enum GridSummaryStyle
	{
		CoveredCell
	}

	public enum GridTableCellType
	{
		TableCell,
		GroupBottomTableCell,
		GroupBottomRemainingCell
	}

	public class GridSummaryColumnDescriptor
	{
		public string Name;
		public SummaryType SummaryType;
		public string Format;
		public GridSummaryStyle Style;
		public string DataMember;
		public string DisplayColumn;

		public GridSummaryColumnDescriptor(string name)
		{
			this.Name = name;
		}
	}

	public class GridSummaryRowDescriptor
	{
		public string Name;
		public GridSummaryColumnDescriptor[] Columns;
		public bool Visible = true;

		public GridSummaryRowDescriptor(string name, GridSummaryColumnDescriptor[] columns)
		{
			this.Name = name;
			this.Columns = columns;
		}
	}

	public class ChildGroupOptions
	{
		public bool ShowCaptionSummaryCells;
		public string CaptionSummaryRow;
	}

	public class TableDescriptor
	{
		public string Name;
		public bool AllowNew = true;
		public readonly List<ExpressionFieldDescriptor> ExpressionFields = new List<ExpressionFieldDescriptor>();
		public readonly List<GridSummaryRowDescriptor> SummaryRows = new List<GridSummaryRowDescriptor>();
		public readonly ChildGroupOptions ChildGroupOptions = new ChildGroupOptions();
		public readonly ObservableCollection<string> GroupedColumns = new ObservableCollection<string>();
	}

	public class TableCellIdentity
	{
		public GridTableCellType TableCellType;
		public CellPos CellPos;
		public DisplayElement DisplayElement;
	}

	public class GridTableCellStyleInfoEventArgs : EventArgs
	{
		public TableCellIdentity TableCellIdentity;
		public Style Style;
	}

	// Shows the bound DataView in a DataGridView: one caption row for each group of the first
	// grouped column, then the group's records; the display is rebuilt when DataSource or
	// GroupedColumns changes.
	public class GridGroupingControl : Control, ISupportInitialize
	{
		public readonly TableDescriptor TableDescriptor = new TableDescriptor();
		public event EventHandler<GridTableCellStyleInfoEventArgs> QueryCellStyleInfo;
		private readonly DataGridView grid = new DataGridView();
		private readonly Label dropArea = new Label();
		private object dataSource;

		public GridGroupingControl()
		{
			this.grid.Dock = DockStyle.Fill;
			this.grid.ReadOnly = true;
			this.dropArea.Dock = DockStyle.Top;
			this.dropArea.BorderStyle = BorderStyle.FixedSingle;
			this.dropArea.Visible = false;
			this.Controls.Add(this.grid);
			this.Controls.Add(this.dropArea);
			this.TableDescriptor.GroupedColumns.CollectionChanged += (sender, e) => this.Rebuild();
		}

		public object DataSource
		{
			get { return this.dataSource; }
			set
			{
				this.dataSource = value;
				this.Rebuild();
			}
		}

		public bool ShowGroupDropArea
		{
			get { return this.dropArea.Visible; }
			set { this.dropArea.Visible = value; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>
		/// In this stub only a DataView works as DataSource, while the library's control also binds
		/// other sources such as a DataTable or a list.
		/// </summary>
		private void Rebuild()
		{
			IList<string> grouped = this.TableDescriptor.GroupedColumns;
			this.dropArea.Text = String.Join(", ", grouped);
			this.grid.Rows.Clear();
			this.grid.Columns.Clear();
			this.grid.AllowUserToAddRows = this.TableDescriptor.AllowNew;

			// A copy of the caller's rows, so the expression columns leave its DataTable unchanged.
			DataTable table = ((DataView)this.dataSource).ToTable();
			foreach (ExpressionFieldDescriptor field in this.TableDescriptor.ExpressionFields)
				table.Columns.Add(field.Name, field.ResultType == "int" ? typeof(int) : typeof(string),
					field.Expression.Replace("{", "(").Replace("}", ")"));

			int indent = grouped.Count;
			for (int i = 0; i < indent; i++)
				this.grid.Columns.Add("", "");
			foreach (DataColumn column in table.Columns)
				this.grid.Columns.Add(column.ColumnName, column.ColumnName);

			ChildGroupOptions options = this.TableDescriptor.ChildGroupOptions;
			GridSummaryRowDescriptor summary = this.TableDescriptor.SummaryRows.Find(row => row.Name == options.CaptionSummaryRow);
			// In this stub only the first grouped column forms groups, although every grouped
			// column adds an indent column; the library nests a further level of groups for each
			// grouped column.
			foreach (IGrouping<object, DataRow> rows in table.Rows.Cast<DataRow>().GroupBy(row => indent == 0 ? null : row[grouped[0]]))
			{
				Group group = new Group { Rows = rows.ToArray() };
				DisplayElement element = new DisplayElement { ParentSection = new Section { ParentGroup = group } };
				object[] values = new object[this.grid.Columns.Count];
				if (indent > 0)
				{
					values[indent] = String.Format("{0}: {1} - {2} Items", grouped[0], rows.Key, group.Rows.Length);
					if (options.ShowCaptionSummaryCells && summary != null)
						foreach (GridSummaryColumnDescriptor column in summary.Columns)
							values[indent + table.Columns.IndexOf(column.DisplayColumn)] = String.Format(column.Format.Replace("Count", "0"),
								group.Rows.Select(row => row[column.DataMember]).Distinct().Count());
					this.AddRow(values, GridTableCellType.TableCell, indent, element);
				}
				foreach (DataRow row in group.Rows)
					this.AddRow(new object[indent].Concat(row.ItemArray).ToArray(), GridTableCellType.GroupBottomTableCell, indent, element);
			}
			this.grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
		}

		// Raises QueryCellStyleInfo for each cell of the row and shows what the handler leaves.
		private void AddRow(object[] values, GridTableCellType type, int indent, DisplayElement element)
		{
			int index = this.grid.Rows.Add();
			for (int i = 0; i < values.Length; i++)
			{
				Style style = new Style { CellValue = values[i], BackColor = this.BackColor };
				TableCellIdentity identity = new TableCellIdentity
				{
					TableCellType = type == GridTableCellType.GroupBottomTableCell && i < indent ? GridTableCellType.GroupBottomRemainingCell : type,
					CellPos = new CellPos { ColumnNumber = i + 1 },
					DisplayElement = element
				};
				if (this.QueryCellStyleInfo != null)
					this.QueryCellStyleInfo(this, new GridTableCellStyleInfoEventArgs { TableCellIdentity = identity, Style = style });
				DataGridViewCell cell = this.grid.Rows[index].Cells[i];
				cell.Value = style.CellValue;
				cell.Style.BackColor = style.BackColor;
			}
		}
	}
}
