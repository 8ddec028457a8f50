/*
 * Tests Form1's grouped grid through the stub control. WithGrid opens and closes the form around
 * each check and passes it the control and its inner DataGridView. The helpers then read cells by
 * column name.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid.Grouping;
using Xunit;

namespace GGCsummaries.Tests
{
	// Each test opens Form1 as Main does; its Load handler fills the grid with random Status values,
	// so each expectation is worked out from the Status values the grid shows.
	public class Form1Tests
	{
		/// <summary>
		/// Show runs Form1's Load handler, which fills the grid. Single fails the test unless the
		/// form holds exactly one grouping control and that control holds exactly one DataGridView.
		/// </summary>
		private static void WithGrid(Action<GridGroupingControl, DataGridView> check)
		{
			using (Form1 form = new Form1())
			{
				form.Show();
				GridGroupingControl grid = form.Controls.OfType<GridGroupingControl>().Single();
				check(grid, grid.Controls.OfType<DataGridView>().Single());
				form.Close();
			}
		}

		private static void AssertCell(DataGridViewRow row, string column, string text, Color color)
		{
			Assert.Equal(text, row.Cells[column].Value);
			Assert.Equal(color, row.Cells[column].Style.BackColor);
		}

		private static int Status(DataGridViewRow row)
		{
			return (int)row.Cells["Status"].Value;
		}

		[Fact]
		public void WindowShowsTwentyFiveGroupsOfFourRecords()
		{
			WithGrid((grid, view) =>
			{
				Assert.Equal(new Size(768, 518), grid.FindForm().ClientSize);
				Assert.True(grid.Visible);
				Assert.Equal("AAs", grid.Controls.OfType<Label>().Single(label => label.Visible).Text);
				// Each of the 25 groups takes five rows, its caption and then its four records, so
				// there are 125 rows in all and group g's caption sits at row g*5.
				Assert.Equal(125, view.Rows.Count);
				for (int g = 0; g < 25; g++)
				{
					Assert.Equal(String.Format("AAs: AA{0} - 4 Items", g), view.Rows[g * 5].Cells["AAs"].Value);
					for (int r = 1; r <= 4; r++)
						Assert.Equal("AA" + g, view.Rows[g * 5 + r].Cells["AAs"].Value);
				}
			});
		}

		[Fact]
		public void CaptionsShowEachFlagAsTheirRecordsCallFor()
		{
			WithGrid((grid, view) =>
			{
				for (int g = 0; g < 125; g += 5)
				{
					// A caption at row g is followed by its records at rows g+1 to g+4. For
					// example, statuses 3, 2, 0, 1 give up 2 and on 2, so the caption shows UP in
					// orange and ON in light green.
					int[] status = Enumerable.Range(g + 1, 4).Select(r => Status(view.Rows[r])).ToArray();
					int up = status.Count(s => s == 2 || s == 3);
					int on = status.Count(s => s == 1 || s == 3);
					AssertCell(view.Rows[g], "TechnicalStatus", up == 0 ? "DOWN" : "UP", up == 4 ? Color.LightGreen : up == 0 ? Color.Red : Color.Orange);
					AssertCell(view.Rows[g], "IOMSupportLink", on == 0 ? "OFF" : "ON", on == 0 ? Color.LightGray : Color.LightGreen);
				}
			});
		}

		[Fact]
		public void RecordsShowEachFlagAsTheirStatusCallsFor()
		{
			WithGrid((grid, view) =>
			{
				// The Where index drops every fifth row, which is a caption, so only records are
				// checked.
				foreach (DataGridViewRow row in view.Rows.Cast<DataGridViewRow>().Where((row, r) => r % 5 != 0))
				{
					bool up = Status(row) == 2 || Status(row) == 3;
					bool on = Status(row) == 1 || Status(row) == 3;
					AssertCell(row, "TechnicalStatus", up ? "UP" : "DOWN", up ? Color.LightGreen : Color.Red);
					AssertCell(row, "IOMSupportLink", on ? "ON" : "OFF", on ? Color.LightGreen : Color.LightGray);
				}
			});
		}

		[Fact]
		public void FlagOutsideZeroAndOneThrows()
		{
			WithGrid((grid, view) =>
			{
				// TechnicalStatus now runs from 2 to 5, so a caption or a record meets a value Form1 has no text for.
				grid.TableDescriptor.ExpressionFields[0].Expression = "[Status] + 2";
				// Setting DataSource to itself makes the stub rebuild the grid, which re-evaluates
				// the changed expression and raises QueryCellStyleInfo again for every cell.
				Exception error = Assert.Throws<Exception>(() => grid.DataSource = grid.DataSource);
				Assert.StartsWith("Invalid", error.Message);
			});
		}
	}
}
