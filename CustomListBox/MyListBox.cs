/*
 * Owner-draws a ListBox whose items are MyListBoxItem objects. Rows get two alternating fill
 * colors, the selected row gets a gradient, and each row can show an icon at its right edge.
 * OnDrawItem measures each item's text and flags the item when the text does not fit. OnMouseMove
 * reads that flag to decide whether to show the full text as a tooltip, so a tip appears only for
 * items that have already been drawn. SetIconSize turns icons on and also sets the row height.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace CustomListBox
{
    public partial class MyListBox : ListBox
    {
        private Color _rowBackColor1 = Color.White;
        private Color _rowBackColor2 = Color.FromArgb(254, 216, 249);
        private Color _selectedColor = Color.FromArgb(102, 206, 255);

        /// <summary>
        /// One tooltip serves the whole control, and its text is swapped per item as the pointer
        /// moves.
        /// </summary>
        ToolTip tip = new ToolTip();

        /// <summary>
        /// 选中项背景颜色
        /// </summary>
        [System.ComponentModel.Description("选中项背景色")]
        public Color SelectedColor
        {
            get { return _selectedColor; }
            set { _selectedColor = value; }
        }

        /// <summary>
        /// 奇数项背景颜色
        /// </summary>
        [System.ComponentModel.Description("奇数项背景色")]
        public Color RowBackColor1
        {
            get { return _rowBackColor1; }
            set { _rowBackColor1 = value; }
        }

        /// <summary>
        /// 偶数项背景颜色
        /// </summary>
        [System.ComponentModel.Description("偶数项背景色")]
        public Color RowBackColor2
        {
            get { return _rowBackColor2; }
            set { _rowBackColor2 = value; }
        }

        /// <summary>
        /// Only SetIconSize sets these. Until it is called, HasIcon is false and rows draw their
        /// text across the full width.
        /// </summary>
        private bool HasIcon { get; set; }
        private int IconWidth { get; set; }
        private int IconHeight { get; set; }

        public MyListBox()
        {
            // Owner-draw with a fixed height makes the ListBox call OnDrawItem for every row, each
            // ItemHeight pixels tall.
            DrawMode = DrawMode.OwnerDrawFixed;//设置Owner Drawn, 否则不能画图
        }
        /// <summary>
        /// 设置图标的宽高,如果设置该尺寸，就画图
        /// </summary>
        /// <param name="w">宽</param>
        /// <param name="h">高</param>
        public void SetIconSize(int w, int h)
        {
            HasIcon = true;//是否显示小图标
            IconWidth = w;//小图标的宽
            IconHeight = h;//小图标的高
            // The row height follows the icon height, so a 32x32 icon gives 32-pixel rows with the
            // icon filling each row from top to bottom. The width only reserves space on the
            // right.
            ItemHeight = h;//设置每个Item的高
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // IndexFromPoint returns -1 when the pointer is not over an item, and the tip is then
            // cleared with an empty string.
            int index = this.IndexFromPoint(e.Location);
            if (index == -1)
            {
                tip.SetToolTip(this, "");
            }
            else
            {
                // Every entry in Items must be a MyListBoxItem; any other object makes this cast
                // throw.
                MyListBoxItem item = (MyListBoxItem)(this.Items[index]);
                if (item.ShowTip)
                {
                    // MyListBoxItem.ToString returns its Text, so the tip shows the full,
                    // untrimmed text.
                    string sTip = this.Items[index].ToString();//设置显示提示信息
                    tip.SetToolTip(this, sTip);//在列表框上方设置提示
                }
                else
                {
                    tip.SetToolTip(this, "");//在列表框上方设置提示
                }
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            //让Items区绘制边框
            e.DrawBackground();
            e.DrawFocusRectangle();

            // Index is -1 when there is no item to draw, and then only the default background and
            // focus rectangle above are drawn.
            if ((e.Index != -1) && (this.Items.Count > 0))
            {
                Graphics g = e.Graphics;
                StringFormat sf = new StringFormat();
                // Text that overflows its rectangle ends in an ellipsis, which is why the full
                // text is offered as a tooltip.
                sf.Trimming = StringTrimming.EllipsisCharacter;//指示以省略号代替字符串溢出

                sf.LineAlignment = StringAlignment.Center;//出现垂直滚动条时，让字符垂直居中
                sf.Alignment = StringAlignment.Near;//出现水平滚动条时，让字符水平左边对齐
                MyListBoxItem item = ((MyListBoxItem)this.Items[e.Index]);
                SizeF sitem = g.MeasureString(item.Text, e.Font);//测量单个项的大小

                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)//被选中时,改变背景颜色
                {
                    // _selectedColor serves as both the gradient base and the outer border, with a
                    // mostly opaque white inner border and the gradient split at 45% of the row
                    // height.
                    RenderHelper.RenderBackgroundInternal(g, e.Bounds, _selectedColor, _selectedColor, Color.FromArgb(200, 255, 255, 255), 0.45F, true, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                }
                else//正常时候的背景设置
                {
                    Color brushColor = Color.White;
                    // Indices 0, 2, 4 and so on (the first, third and fifth rows) take
                    // RowBackColor2, and indices 1, 3, 5 and so on take RowBackColor1.
                    if (e.Index % 2 == 0)
                    {
                        brushColor = _rowBackColor2;
                    }
                    else
                    {
                        brushColor = _rowBackColor1;
                    }
                    using (SolidBrush backgroundBrush = new SolidBrush(brushColor))//背景颜色交叉
                    {
                        g.FillRectangle(backgroundBrush, e.Bounds);
                    }
                }
                if (this.HasIcon)
                {
                    // The space left for text is the row width minus IconWidth. A 200-pixel row
                    // with a 32-pixel icon leaves 168 pixels, so 170-pixel text sets ShowTip. This
                    // method only ever sets ShowTip to true.
                    if (sitem.Width > e.Bounds.Width - IconWidth)//判断欲绘制的字符串是否超过最大长度
                    {
                        item.ShowTip = true;
                    }

                    //当有小图标时，重新定义绘制文本的矩形，否则字符会画到小图标上面
                    RectangleF rectText = new RectangleF(e.Bounds.Left, e.Bounds.Top + (this.ItemHeight - sitem.Height) / 2, e.Bounds.Width - IconWidth, sitem.Height);
                    using (SolidBrush textBrush = new SolidBrush(e.ForeColor))
                    {
                        g.DrawString(item.Text, e.Font, textBrush, rectText, sf);//写文本到指定的矩形
                    }

                    if (item.ItemImage != null)//小图标要画在正方形的区域上，否则会有变形现象
                    {
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                        // The icon is drawn against the right edge and stretched to IconWidth by
                        // IconHeight whatever the image's own size. Items without an image leave
                        // that space blank.
                        g.DrawImage(item.ItemImage, e.Bounds.Right - IconWidth, e.Bounds.Top, IconWidth, IconHeight);
                    }
                }
                else
                {
                    if (sitem.Width > e.Bounds.Width)//判断欲绘制的字符串是否超过最大长度
                    {
                        item.ShowTip = true;
                    }

                    // The text rectangle is as tall as the measured text and is pushed down by
                    // half the spare height. With ItemHeight 32 and text 15 pixels tall, it starts
                    // 8.5 pixels below the row top.
                    RectangleF rectText = new RectangleF(e.Bounds.Left, e.Bounds.Top + (this.ItemHeight - sitem.Height) / 2, e.Bounds.Width, sitem.Height);
                    using (SolidBrush textBrush = new SolidBrush(e.ForeColor))
                    {
                        g.DrawString(item.Text, e.Font, textBrush, rectText, sf);
                    }
                }
                sf.Dispose();
            }

            // The base call raises the DrawItem event after this custom painting.
            base.OnDrawItem(e);
        }
    }


    /// <summary>
    /// Holds one row's text, an optional image, and the ShowTip flag that MyListBox writes while
    /// drawing.
    /// </summary>
    public class MyListBoxItem : IDisposable
    {
        private string _txt;
        private Image _img;

        public string Text
        {
            get { return _txt; }
            set { _txt = value; }
        }

        public Image ItemImage
        {
            get { return _img; }
            set { _img = value; }
        }

        /// <summary>
        /// OnDrawItem sets this when the text is too wide for its row, and OnMouseMove reads it.
        /// </summary>
        public bool ShowTip { get; set; }

        public MyListBoxItem(string txt, Image img)
        {
            this._txt = txt;

            this._img = img;
        }

        /// <summary>
        /// Without an image, ItemImage stays null and no icon is drawn for this row.
        /// </summary>
        public MyListBoxItem(string txt)
        {
            this._txt = txt;

        }

        /// <summary>
        /// OnMouseMove uses this as the tooltip text.
        /// </summary>
        public override string ToString()
        {
            return _txt;
        }

        public void Dispose()
        {
            // Dispose only clears the reference and calls nothing on the Image itself.
            _img = null;
        }
    }
}
