/*
 * Draws a text string over a PictureBox image, centered in a settable rectangle and painted in a
 * settable color. Each property setter calls Invalidate, so the next paint shows the change.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace BizQQSend.AppLogin
{
	/// <summary>
	/// 显示LOGO
	/// </summary>
	public class MyPicBox : PictureBox
	{
		//字体显示的矩形
		Rectangle _Rectangle = new Rectangle(0,0,100,30);
		/// <summary>
		/// Area, in control coordinates, in which the text is centered; it defaults to 100 by 30 at
		/// the top-left corner.
		/// </summary>
		public Rectangle TextRectangle
		{
			get
			{
				return this._Rectangle;
			}
			set
			{
				this._Rectangle = value;
				this.Invalidate();
			}
		}

		//文字颜色
		Color _Color = Color.White;
		public Color TextColor
		{
			get
			{
				return this._Color;
			}
			set
			{
				this._Color = value;
				this.Invalidate();
			}
		}


		/// <summary>
		/// Text and Font are redeclared with new so the designer shows them and so that changing
		/// either one repaints the control.
		/// </summary>
		[Browsable(true)]
		new public string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				this.Invalidate();
			}
		}

		[Browsable(true)]
		new public Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// The base call paints the image first, then the text is drawn over it, centered both ways
		/// in TextRectangle.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			using(StringFormat format = new StringFormat())
			{
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;

				using(SolidBrush brush = new SolidBrush(this._Color))
					e.Graphics.DrawString(this.Text,this.Font,brush,this._Rectangle,format);
			}
		}
	}
}
