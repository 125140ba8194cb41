/*
 * Network tree window. It holds a read-only grid with no row or column headers and three columns
 * whose cells can show either an image or text. It also holds an image list and a context menu for
 * the device nodes. The form only builds these controls. COBoxConfigForm assigns CanBus, and the
 * refresh code fills the rows and replaces cells as the nested class comment describes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using COBox.COBox配置程序.数据层;
using WeifenLuo.WinFormsUI.Docking;

namespace COBox.COBox配置程序.UI层
{
    /// <summary>
    /// 设备列表专家窗口：网络树（总线行、主站、从站）
    /// </summary>
    public class DeviceListForm : DockContent
    {
        /// <summary>
        /// 窗口显示的总线
        /// </summary>
        public CanBus CanBus;
        /// <summary>
        /// 网络树：展开图标、设备图标、名称三列
        /// </summary>
        public DataGridView dataGridViewDeviceList = new DataGridView();
        /// <summary>
        /// 0 总线，1 主站，2 从站，3 展开，4 折叠
        /// </summary>
        public ImageList imageListDeviceList = new ImageList();
        public ContextMenuStrip contextMenuStripDeviceNode = new ContextMenuStrip();

        public DeviceListForm()
        {
            Text = "Network";
            // Five empty 16×16 bitmaps make indices 0 to 4 of the list valid from the start. The
            // bitmaps themselves are blank.
            for (int i = 0; i < 5; i++)
            {
                imageListDeviceList.Images.Add(new Bitmap(16, 16));
            }
            dataGridViewDeviceList.Dock = DockStyle.Fill;
            dataGridViewDeviceList.AllowUserToAddRows = false;
            dataGridViewDeviceList.ReadOnly = true;
            dataGridViewDeviceList.RowHeadersVisible = false;
            dataGridViewDeviceList.ColumnHeadersVisible = false;
            // Columns 0 and 1 are 20 pixels wide and column 2 fills the remaining width. Every
            // column uses TreeCell as its template, so each can hold an image or text.
            dataGridViewDeviceList.Columns.Add(new DataGridViewColumn(new TreeCell()) { Width = 20 });
            dataGridViewDeviceList.Columns.Add(new DataGridViewColumn(new TreeCell()) { Width = 20 });
            dataGridViewDeviceList.Columns.Add(new DataGridViewColumn(new TreeCell()) { AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            Controls.Add(dataGridViewDeviceList);
        }

        /// <summary>
        /// 网络树的单元格：图像值画出图像，其余值显示为文本。
        /// 刷新程序把设备行的第0格换成文本格；Mono 的换格是插入，其后各格右移一列，所以每列都要能显示两种值。
        /// </summary>
        class TreeCell : DataGridViewTextBoxCell
        {
            protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
            {
                // Without the empty string, an Image value would be converted to text by the base
                // cell, and that text would be painted under the picture.
                return value is Image ? "" : base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
            }

            protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
            {
                // The base paint draws background, border and selection first. The image is then
                // drawn on top at its own size with a 2-pixel inset and is not scaled to the cell.
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
                if (value is Image)
                {
                    graphics.DrawImage((Image)value, cellBounds.X + 2, cellBounds.Y + 2);
                }
            }
        }
    }
}
