/*
 * Runs a window hosting a 9×9 number-place helper control that keeps, for each cell, a placed
 * digit (mon), a colour tag (moc) and nine candidate flags (yoso). A click on the grid writes the
 * digit or colour chosen in a side palette. shira then rebuilds the candidates from rows, columns,
 * 3×3 blocks and each colour covering exactly nine cells, and the control repaints. Painting reads
 * all three arrays: placed digits in blue, a lone remaining candidate in aquamarine, other
 * candidates in small red print.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ruthenium
{
	public class Form1 : System.Windows.Forms.Form
	{
		private nampla nampla1;

		private System.ComponentModel.Container components = null;

		public Form1() {
			InitializeComponent();
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.nampla1 = new nampla();
			this.SuspendLayout();
			// 
			// nampla1
			// 
			this.nampla1.Location = new System.Drawing.Point(8, 8);
			this.nampla1.Name = "nampla1";
			this.nampla1.Size = new System.Drawing.Size(400, 318);
			this.nampla1.TabIndex = 0;
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(416, 334);
			this.Controls.Add(this.nampla1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Form1";
			this.Text = "ナンバープレイス解答支援";
			this.ResumeLayout(false);

		}
		#endregion

		[STAThread]
		static void Main() {
			Application.Run(new Form1());
		}
	}

	public partial class nampla : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Candidate flags: yoso[cell, d-1] is true while digit d may still go in that cell; shira
		/// rebuilds the whole array each time.
		/// </summary>
		bool[,] yoso = new bool[81,9];
		/// <summary>
		/// Placed digit per cell in row-major order (cell = column + row*9), with 0 for an empty
		/// cell.
		/// </summary>
		int[] mon = new int[81];
		/// <summary>
		/// Colour tag per cell as an index into cols; 0 (white) means untagged, and 1 to 9 form
		/// groups the user paints.
		/// </summary>
		int[] moc = new int[81];
		Color[] cols = {Color.White,Color.Aqua,Color.Yellow,
					Color.Silver,Color.Wheat,Color.PaleVioletRed,
					Color.Pink,Color.Orange,Color.PowderBlue,
					Color.GreenYellow};
		/// <summary>
		/// Palette choice: 0 to 9 pick a digit row (0 erases the digit), 10 to 19 pick colour
		/// select-10; the palette column is select/10 and the row is select%10.
		/// </summary>
		int select=0;

		public nampla()
		{			
			this.InitializeComponent();

			for(int i=0;i<81;i++){
				mon[i]=0;
				moc[i]=0;
			}
			shira();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );

		}

		// コンポーネント デザイナ生成コード 
		private void InitializeComponent()
		{
			this.Name = "nampla";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.nampla_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.nampla_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.nampla_MouseDown);
		}

		/// <summary>
		/// True when colour col+1 covers exactly nine cells, the only case in which shira treats
		/// that colour as a group.
		/// </summary>
		bool iscolorok(int col){
			int n=0;
			for(int i=0;i<81;i++){
				if(moc[i]-1==col)n++;
			}
				
			return n==9;
		}
		/// <summary>
		/// Returns the cell index of member idx2 (0 to 8) of group idx1. For example, block 4,
		/// member 5 gives 27+3+9+2 = 41, which is row 4, column 5. For colours it returns the
		/// idx2-th tagged cell in index order, or -1 if there are fewer.
		/// </summary>
		int getnum(int type,int idx1,int idx2){
			//type:0,行 1,列 2,ブロック 3,色
						
			if(type==0){
				//行
				return idx2+idx1*9;
			}
			
			if(type==1){
				//列
				return idx1+idx2*9;
			}
			
			if(type==2){
				//block
				return idx1/3*9*3+idx1%3*3+idx2/3*9+idx2%3;

			}
		
			if(type==3){
				//色
				for(int i=0;i<81;i++){
					if(moc[i]-1==idx1){
						if(idx2--==0){
							return i;
						}
					}
				}
			}
			return -1;
		}
		void shira(){
			int i,j,k,t,c;
			//空きセルは全ての数字が候補
			for(i=0;i<81;i++){
				for(j=0;j<9;j++){
					yoso[i,j]=mon[i]==0;
				}
			}
			//type:0,行 1,列 2,ブロック 3,色
			for(t=0;t<4;t++){
				for(i=0;i<9;i++){
					// Colours not covering exactly nine cells are skipped, because getnum would
					// return -1 for the missing members and the yoso index would go out of range.
					if(t==3&&!iscolorok(i))continue;
					for(j=0;j<9;j++){
						c=getnum(t,i,j);
						if(mon[c]==0)continue;
						for(k=0;k<9;k++){
							// Strikes the placed digit from every member of the group, including
							// the cell that holds it.
							yoso[getnum(t,i,k),mon[c]-1]=false;
						}
					}
				}
			}
		}
		private void nampla_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g=e.Graphics;
			Rectangle r=this.ClientRectangle;
			r.Inflate(-6,-6);

			// The grid is fitted into the largest square inside the inset client area. The
			// control's 400×318 size gives a 306-pixel square with 34-pixel cells.
			if(r.Width<r.Height)r.Height=r.Width;
			if(r.Width>r.Height)r.Width=r.Height;
	
			//色付きセルの描画

			SolidBrush brush;

			int i;
			Rectangle cel;
			
			for(i=0;i<81;i++){
				cel = new Rectangle(r.Left+r.Width/9*(i%9),r.Top+r.Height/9*(i/9),r.Width/9,r.Height/9);	
				brush=new SolidBrush(cols[moc[i]]);
				g.FillRectangle(brush,cel);
				brush.Dispose();
			}

			Pen pen;

			//格子

			pen=new Pen(Color.Brown);
			for(i=0;i<(9+1);i++){
				g.DrawLine(pen,r.Left,r.Top+r.Height/9*i,r.Right,r.Top+r.Height/9*i);
				g.DrawLine(pen,r.Left+r.Width/9*i,r.Top,r.Left+r.Width/9*i,r.Bottom);
			}

			//Blockの枠

			pen.Dispose();
			pen=new Pen(Color.Black,2.0f);
			for(i=0;i<(3+1);i++){
				g.DrawLine(pen,r.Left,r.Top+r.Height/9*i*3,r.Right,r.Top+r.Height/9*i*3);
				g.DrawLine(pen,r.Left+r.Width/9*i*3,r.Top,r.Left+r.Width/9*i*3,r.Bottom);
			}

			//数字列印刷

			int j,rt,rl,n,px,py;
			string ss;
			Font font;

			for(i=0;i<81;i++){
				rl=r.Left+r.Width/9*(i%9);//rect left
				rt=r.Top +r.Height/9*(i/9);//rect top

				if(mon[i]>0){

					//セルに数字が埋められている場合

					g.DrawString(""+mon[i],new Font("Impact",24),new SolidBrush(Color.White),4+rl+1,rt+1-2);
					g.DrawString(""+mon[i],new Font("Impact",24),new SolidBrush(Color.Blue)  ,4+rl  ,rt-2);
				}else{
					//空きセルの場合
					//ただし、できることがあるかどうかを判定する
					n=0;
					// n ends as the digit when exactly one flag is set, and as 0 when there are
					// none or two or more. For example, {3,7} gives n=3, then a reset at 7.
					for(j=0;j<9;j++){
						if(yoso[i,j]){
							if(n!=0){
								n=0;
								break;
							}else{
								n=j+1;
							}
						}
					}
					// With zero candidates, this branch draws nothing.
					if(n==0){
						//候補を小さく順表示する
						for(j=0;j<9;j++){
							if(!yoso[i,j])continue;

							// Candidates sit in a 3×3 mini-grid at 10-pixel steps, with digit j+1
							// at column j%3 and row j/3.
							px=4+rl+j%3*10;
							py=3+rt+j/3*10;
							ss=""+(j+1);

							font=new Font("MS UI Gothic",8);
							// Four white copies offset by one pixel outline the red digit.
							g.DrawString(ss,font,new SolidBrush(Color.White),px  ,py+1);
							g.DrawString(ss,font,new SolidBrush(Color.White),px  ,py-1);
							g.DrawString(ss,font,new SolidBrush(Color.White),px+1,py);
							g.DrawString(ss,font,new SolidBrush(Color.White),px-1,py);
							g.DrawString(ss,font,new SolidBrush(Color.Red)  ,px  ,py);
							font.Dispose();

						}
					}else{

						//答えのみ表示する
						g.DrawString(""+n,new Font("Impact",24),new SolidBrush(Color.White),4+rl+1,rt+1-2);
						g.DrawString(""+n,new Font("Impact",24),new SolidBrush(Color.Aquamarine)  ,4+rl  ,rt-2);

					}
										
				}
			}

			//色選択のケース
			
			//白背景
			brush=new SolidBrush(Color.White);
			g.FillRectangle(brush,r.Right+16,r.Top,r.Width/10,r.Height/10*10);
			brush.Dispose();

			// The palette sits 16 pixels right of the grid in two columns: digit labels first,
			// colour swatches second. Row i corresponds to select values i and 10+i.
			for(i=0;i<10;i++){
				brush=new SolidBrush(cols[i]);
				rl=r.Right+16+r.Width/10;
				rt=r.Top +r.Height/10 * i;
				g.FillRectangle(brush,rl,rt,r.Width/10,r.Height/10);
				brush.Dispose();
				if(i!=0){
					rl=r.Right+16;
					g.DrawString(""+i,new Font("Impact",24),new SolidBrush(Color.Blue),rl+2,rt-4);
				}

			}

			//選択色の格子
			for(i=0;i<(10+1);i++){
				g.DrawLine(pen,r.Right+16,r.Top+r.Height/10*i,r.Right+16+r.Width/10  *2,r.Top+r.Height/10*i);
			}
			g.DrawLine(pen,r.Right+16,r.Top,r.Right+16,r.Top+r.Height/10*10);
			g.DrawLine(pen,r.Right+16+r.Width/10,r.Top,r.Right+16+r.Width/10  ,r.Top+r.Height/10*10);
			g.DrawLine(pen,r.Right+16+r.Width/10*2,r.Top,r.Right+16+r.Width/10*2,r.Top+r.Height/10*10);
			
			//選択中

			pen.Dispose();
			pen=new Pen(Color.Red,3.0f);
			// A red frame marks the current palette choice.
			g.DrawRectangle(pen,r.Right+16+r.Width/10*(select/10),
				r.Top +r.Height/10 * (select%10),r.Width/10,r.Height/10);
			pen.Dispose();

		}

		private void nampla_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Rectangle r=this.ClientRectangle;
			r.Inflate(-6,-6);

			if(r.Width<r.Height)r.Height=r.Width;
			if(r.Width>r.Height)r.Width=r.Height;
			
			int cx,cy;
			// Integer division truncates toward zero, so points just left of or above the grid
			// also give 0. The e.X>=r.Left and e.Y>=r.Top checks exclude them.
			cx=(e.X-r.Left)/(r.Width/9);
			cy=(e.Y-r.Top)/(r.Height/9);

			if(e.X>=r.Left&&cx<9&&e.Y>=r.Top&&cy<9){
				// The chosen palette column decides the layer: digit rows write mon and colour
				// rows write moc, each with the row number.
				if(e.Button==MouseButtons.Left){
					//左クリック
					//選択されている色の場合
					if(select<10){
						mon[cx+cy*9]=select%10;
					}else{
						moc[cx+cy*9]=select%10;
					}
				}
				if(e.Button==MouseButtons.Right){
					//右クリック
					//空白に戻す
					if(select<10){
						mon[cx+cy*9]=0;
					}else{
						moc[cx+cy*9]=0;
					}
				}

				//解答の支援
				shira();

				//再表示
				Invalidate();
				// Invalidate only queues a repaint, and Update paints it before the handler
				// returns.
				Update();
			}

			//色の選択
			cx=(e.X-r.Right-16)/(r.Width/10);
			cy=(e.Y-r.Top)/(r.Height/10);

			if(e.X>=r.Right+16&&cx<2&&e.Y>=r.Top&&cy<10){
				// For example, a click in the second column, fourth row gives 13, which selects
				// colour 3.
				select=cy+cx*10;

				//再表示
				Invalidate();
				Update();
			}

		}

		private void nampla_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Graphics g=this.CreateGraphics();
			Rectangle r=this.ClientRectangle;

			r.Inflate(-6,-6);

			if(r.Width<r.Height)r.Height=r.Width;
			if(r.Width>r.Height)r.Width=r.Height;
			
			int cx,cy;
			cx=(e.X-r.Left)/(r.Width/9);
			cy=(e.Y-r.Top)/(r.Height/9);

			if(cx>=0&&cx<9&&cy>=0&&cy<9){
				string s=""+cx+","+cy;
			}
			g.Dispose();
		}


	}
}
