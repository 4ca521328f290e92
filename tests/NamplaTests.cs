/*
 * Drives the nampla grid through simulated mouse presses at computed pixel positions, then reads
 * its private fields by reflection: mon holds digits, moc colours, yoso candidates and select the
 * palette choice. Each test builds a fresh pad.
 */
using System.Reflection;
using System.Windows.Forms;
using Ruthenium;
using Xunit;

public class NamplaTests
{
	// The control at the designer's size, 400x318: the grid from x,y = 6 with 34 px cells,
	// the palette columns 30 px wide from x = 328 with 30 px rows.
	class pad : nampla
	{
		public pad() { Size = new System.Drawing.Size(400, 318); }
		public void click(int x, int y, MouseButtons b) { OnMouseDown(new MouseEventArgs(b, 1, x, y, 0)); }
		/// <summary>
		/// Aims at a cell's centre, so cell (4,4) is hit at 6+136+17 = 159 on both axes.
		/// </summary>
		public void cell(int cx, int cy, MouseButtons b) { click(6 + 34 * cx + 17, 6 + 34 * cy + 17, b); }
		public void pick(int col, int row) { click(328 + 30 * col + 15, 6 + 30 * row + 15, MouseButtons.Left); }
		/// <summary>
		/// Looks up a non-public nampla field by name; an unknown name makes GetField return null
		/// and this line throw.
		/// </summary>
		public T get<T>(string name) { return (T)typeof(nampla).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this); }
		public int[] mon { get { return get<int[]>("mon"); } }
		public int[] moc { get { return get<int[]>("moc"); } }
		public bool[,] yoso { get { return get<bool[,]>("yoso"); } }
		public int select { get { return get<int>("select"); } }
	}

	[Fact]
	public void start_opens_with_icon_and_grid()
	{
		using (var f = new Form1()) {
			Assert.NotNull(f.Icon);
			Assert.IsType<nampla>(Assert.Single(f.Controls));
		}
	}

	[Fact]
	public void digit_is_entered_and_cleared()
	{
		var p = new pad();
		p.pick(0, 5);
		Assert.Equal(5, p.select);
		p.cell(4, 4, MouseButtons.Left);
		// Cells are numbered row by row, so (4,4) is 9*4+4 = 40.
		Assert.Equal(5, p.mon[40]);
		// yoso's second index is the digit minus one, so 4 stands for 5; cell 36 opens row 4.
		Assert.False(p.yoso[36, 4]); // same row
		Assert.False(p.yoso[4, 4]);  // same column
		Assert.False(p.yoso[30, 4]); // same block
		Assert.True(p.yoso[0, 4]);
		Assert.True(p.yoso[36, 3]);
		p.cell(4, 4, MouseButtons.Right);
		Assert.Equal(0, p.mon[40]);
		Assert.True(p.yoso[36, 4]);
	}

	[Fact]
	public void complete_colour_region_takes_out_digit()
	{
		var p = new pad();
		int[,] reg = { {0,0}, {3,1}, {6,2}, {1,3}, {4,4}, {7,5}, {2,6}, {5,7}, {8,8} };
		p.pick(1, 1);
		Assert.Equal(11, p.select);
		for (int i = 0; i < 9; i++) p.cell(reg[i, 0], reg[i, 1], MouseButtons.Left);
		// The nine cells share one row and column each, painted with palette entry 11.
		Assert.Equal(1, p.moc[80]);
		p.pick(0, 7);
		p.cell(0, 0, MouseButtons.Left);
		// Digit 7 in cell 0 removes 7 from cell 80, which is in the same coloured region, but not
		// from cell 79.
		Assert.False(p.yoso[80, 6]);
		Assert.True(p.yoso[79, 6]);
		p.pick(1, 1);
		p.cell(4, 4, MouseButtons.Right);
		Assert.Equal(0, p.moc[40]);
		Assert.True(p.yoso[80, 6]);
	}

	[Fact]
	public void clicks_beside_grid_or_palette_land_nowhere()
	{
		var p = new pad();
		p.pick(0, 2);
		// Column 8 spans x = 278 to 312, so 308 still lands on cell 35.
		p.click(308, 125, MouseButtons.Left); // right part of cell (8,3), left of the palette
		Assert.Equal(2, p.mon[35]);
		Assert.Equal(2, p.select);
		p.click(3, 125, MouseButtons.Left);   // left margin of row 3
		Assert.Equal(0, p.mon[27]);
		p.click(343, 3, MouseButtons.Left);   // above the palette
		Assert.Equal(2, p.select);
	}
}
