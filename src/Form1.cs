using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.Grouping;


namespace GGCsummaries
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl gridGroupingControl1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.gridGroupingControl1 = new Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridGroupingControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridGroupingControl1
            // 
            this.gridGroupingControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gridGroupingControl1.BackColor = System.Drawing.SystemColors.Window;
            this.gridGroupingControl1.Location = new System.Drawing.Point(40, 56);
            this.gridGroupingControl1.Name = "gridGroupingControl1";
            this.gridGroupingControl1.Size = new System.Drawing.Size(688, 416);
            this.gridGroupingControl1.TabIndex = 0;
            this.gridGroupingControl1.TableDescriptor.Name = "Default";
            this.gridGroupingControl1.Text = "gridGroupingControl1";
            this.gridGroupingControl1.QueryCellStyleInfo += UpdateCellStyles;
                         
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(768, 518);
            this.Controls.Add(this.gridGroupingControl1);
            this.Name = "Form1";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridGroupingControl1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		// Populate the grid with dummy data.
		private void Form1_Load(object sender, System.EventArgs e)
		{
			// Populate the DataTable.
			DataTable DT = new DataTable("Table");
			DT.Columns.Add(new DataColumn("AAs"));
			DT.Columns.Add(new DataColumn("Status", typeof(int)));

			Random rand = new Random();

			// Dummy datatable
			for(int i=0; i < 100; i++)
			{
				DataRow dr = DT.NewRow();
				// i % 25 over 100 rows gives 25 groups of exactly 4 rows each, e.g. AA0 holds rows
				// 0, 25, 50 and 75.
				dr[0] = String.Format("AA{0}", i % 25);
				// Next(4) returns 0 to 3, the only Status values the expression fields below are
				// written for.
				dr[1] = rand.Next(4);
				DT.Rows.Add(dr);
			}

			// Create a DataView from the DataTable.
			DataView DV = new DataView(DT);

			// Set the grid's binding.
			this.gridGroupingControl1.DataSource = DV;

			gridGroupingControl1.ShowGroupDropArea = true;

			
			// Now use Expression Columns to create tablecalc fields that can be used
			// to compute summaries. The following maps Status Value(int) to String 
			// for Technical Status and ISL. 
			ExpressionFieldDescriptor exp;
			exp = new ExpressionFieldDescriptor("TechnicalStatus");
			// Status is drawn from 0 to 3, so this flag is on for 2 and 3; with IOMSupportLink
			// below, each of the four values gives a unique pair of flags.
			exp.Expression = "[Status] in {2,3}";
			exp.ResultType = "int";	

			this.gridGroupingControl1.TableDescriptor.ExpressionFields.Add(exp);
			
			exp = new ExpressionFieldDescriptor("IOMSupportLink");
			// On for Status 1 and 3, the low bit of Status where TechnicalStatus takes the high
			// bit; Status 3 sets both flags.
			exp.Expression = "[Status] in {1,3}";
			exp.ResultType = "int";
		
			this.gridGroupingControl1.TableDescriptor.ExpressionFields.Add(exp);
									
			// Distinct Counts of those tablecalc fields
			GridSummaryColumnDescriptor[] gsc = new GridSummaryColumnDescriptor[2];
			GridSummaryColumnDescriptor scd = new GridSummaryColumnDescriptor("TechnicalStatus");
			// With a 0/1 field the distinct count is 1 or 2: 1 when every record in the group
			// agrees, 2 when the group mixes both values.
			scd.SummaryType = SummaryType.DistinctCount;
			scd.Format = "{Count:#}";
			scd.Style = GridSummaryStyle.CoveredCell;
			scd.DataMember = "TechnicalStatus";
			scd.DisplayColumn = "TechnicalStatus";
			gsc[0] = scd;
	
			scd = new GridSummaryColumnDescriptor("IOMSupportLink");
			scd.SummaryType = SummaryType.DistinctCount;
			scd.Format = "{Count:#}";
			scd.Style = GridSummaryStyle.CoveredCell;
			scd.DataMember = "IOMSupportLink";
			scd.DisplayColumn = "IOMSupportLink";
			gsc[1] = scd;

			// Show a totals row
			GridSummaryRowDescriptor sd = new GridSummaryRowDescriptor("Totals", gsc);
			// The row exists only so the caption can name it through CaptionSummaryRow; it is
			// hidden so the counts appear in the group captions and not as a separate row under
			// each group.
			this.gridGroupingControl1.TableDescriptor.SummaryRows.Insert(0, sd);
			sd.Visible = false;

			// Make sure to show the captions
			this.gridGroupingControl1.TableDescriptor.ChildGroupOptions.ShowCaptionSummaryCells = true;
			// This must match the name given to the GridSummaryRowDescriptor above, or the
			// captions show no summary cells.
			this.gridGroupingControl1.TableDescriptor.ChildGroupOptions.CaptionSummaryRow = "Totals";

			// Don't allow add new rows
			this.gridGroupingControl1.TableDescriptor.AllowNew = false;

			// Grouping is added last, after the expression fields and summary row are in place, so
			// the first grouped display already carries the caption counts.
			this.gridGroupingControl1.TableDescriptor.GroupedColumns.Add("AAs");
		} // Form Load
	

	// UpdateCellStyles: Maps Distinct Count values to text or UP, ON etc.
		private void UpdateCellStyles(object sender, GridTableCellStyleInfoEventArgs e)
		{
			try
			{
				// If this is a table cell...(e.g. inside the *grid*)
				if(e.TableCellIdentity.TableCellType == GridTableCellType.TableCell)
				{
				    // Columns 4 and 5 are taken to hold TechnicalStatus and IOMSupportLink; adding
				    // or moving a column shifts these numbers.
				    int colindex = e.TableCellIdentity.CellPos.ColumnNumber;
			
					// TechnicalStatus column 
					if(colindex == 4)
					{
						// If the value cell has a value of 1
						if(Convert.ToInt16(e.Style.CellValue) == 1)
						{
						    
							// A distinct count of 1 means every record in the group shares one
							// flag value, so the group's first record tells which value it is.
							Record record = e.TableCellIdentity.DisplayElement.ParentSection.ParentGroup.GetFirstRecord();
							if(Convert.ToInt16(record.GetValue("TechnicalStatus")) == 1)
							{
								e.Style.BackColor = Color.LightGreen;
								e.Style.CellValue = "UP"; 
				
							}
							else if(Convert.ToInt16(record.GetValue("TechnicalStatus")) == 0)
							{
								e.Style.BackColor = Color.Red;
								e.Style.CellValue = "DOWN";
				
							}
							else
								throw new Exception("Invalid value of TechnicalStatus field.");
						}
						else if(Convert.ToInt16(e.Style.CellValue) == 2)
						{
							// A count of 2 means the group holds both flag values, which is shown
							// in orange as a mixed but partly up state.
							e.Style.BackColor = Color.Orange;
							e.Style.CellValue = "UP"; 
				
						}							
						else
							throw new Exception("Invalid distinct Count of TechnicalStatus.");
						
					}
						 
					// IOMSupportLink column
					else if(colindex == 5)
					{
						// If the value cell has a value of 1
						if(Convert.ToInt16(e.Style.CellValue) == 1)
						{
							Record record = e.TableCellIdentity.DisplayElement.ParentSection.ParentGroup.GetFirstRecord();
							if(Convert.ToInt16(record.GetValue("IOMSupportLink")) == 1)
							{
								e.Style.BackColor = Color.LightGreen;
								e.Style.CellValue = "ON"; 
				
							}
							else if(Convert.ToInt16(record.GetValue("IOMSupportLink")) == 0)
							{
								e.Style.BackColor = Color.LightGray;
								e.Style.CellValue = "OFF";
				
							}
							else
								throw new Exception("Invalid value of next IOMSupportLink record.");
						}
						else if(Convert.ToInt16(e.Style.CellValue) == 2)
						{
							// For the link, a mixed group counts as ON with the same colour as an
							// all-on group.
							e.Style.BackColor = Color.LightGreen;
							e.Style.CellValue = "ON"; 
				
						}							
						else
							throw new Exception("Invalid distinct count of IOMSupportLink.");
						
					}
						 
				} // If
				// OR at group bottom(after the grid)
				else if(e.TableCellIdentity.TableCellType == GridTableCellType.GroupBottomTableCell 
					|| e.TableCellIdentity.TableCellType == GridTableCellType.GroupBottomRemainingCell)
				{
					int colindex = e.TableCellIdentity.CellPos.ColumnNumber;
					
					// TechnicalStatus column
					if(colindex == 4)
					{
						// if the cell has a value of 1
						if(Convert.ToInt16(e.Style.CellValue.ToString()) == 1)
						{
							e.Style.BackColor = Color.LightGreen;
							e.Style.CellValue = "UP"; 
				
						}
						else if(Convert.ToInt16(e.Style.CellValue.ToString()) == 0)
						{
							e.Style.BackColor = Color.Red;
							e.Style.CellValue = "DOWN";
				
						}
						else
							throw new Exception("Invalid value in TechStatus field.");
					}
						 
					// IOMSupportLink column
					else if(colindex == 5)
					{
						// If the value cell has a value of 1
						if(Convert.ToInt16(e.Style.CellValue.ToString()) == 1)
						{
							e.Style.BackColor = Color.LightGreen;
							e.Style.CellValue = "ON"; 
				
						}
						else if(Convert.ToInt16(e.Style.CellValue.ToString()) == 0)
						{
							e.Style.BackColor = Color.LightGray;
							e.Style.CellValue = "OFF";
				
						}
						else
							throw new Exception("Invalid value in IOMSupportLink field.");
					
					}
				} // Else if Footer
			}
			catch
			{
				// Rethrowing keeps the original stack trace; any value outside the expected range
				// stops painting with the exception.
				throw;
			}

		}
	           
	} // Form1
}
