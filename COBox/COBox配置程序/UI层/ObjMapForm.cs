/*
 * Object map window for one PDO of one device. From the PDO's communication section name it
 * derives the mapping section and the direction. It lays out two grids side by side with a
 * total-size label. Filling them is left to RefreshShow_ObjMap, which runs when the form loads.
 */
using System.Windows.Forms;
using COBox.COBox配置程序.数据层;
using WeifenLuo.WinFormsUI.Docking;

namespace COBox.COBox配置程序.UI层
{
    /// <summary>
    /// 对象映射专家窗口：设备中可映射到该PDO的对象，以及该PDO已映射的对象
    /// </summary>
    public class ObjMapForm : DockContent
    {
        public Device CurrentDevice;
        /// <summary>
        /// PDO的映射段名，如 [1a00]
        /// </summary>
        public string PDOMapSectionName;
        public bool IsTPDO;

        public DataGridView dataGridViewDeviceObjs = ObjLinkForm.NewGrid("Index", "Sub", "Name", "Type");
        public DataGridView dataGridViewEnabledObjs = ObjLinkForm.NewGrid("Index", "Sub", "Name", "Type");
        public Label labelTotalSize = new Label { Dock = DockStyle.Bottom };

        /// <param name="_device">设备</param>
        /// <param name="_pdoSectionName">PDO通信段名，如 [1800]</param>
        /// <param name="_isLinked">PDO是否已链接</param>
        public ObjMapForm(Device _device, string _pdoSectionName, bool _isLinked)
        {
            CurrentDevice = _device;
            // For example, "[1800]" gives "[1a00]" with IsTPDO true, and "[1400]" gives "[1600]"
            // with IsTPDO false.
            PDOMapSectionName = EDS.GetPdoMapSectionName(_pdoSectionName);
            IsTPDO = EDS.IsTPDOSection(_pdoSectionName);
            Text = "Object Map " + _pdoSectionName;
            Width = 800;
            Height = 500;
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill };
            split.Panel1.Controls.Add(dataGridViewDeviceObjs);
            split.Panel2.Controls.Add(dataGridViewEnabledObjs);
            split.Panel2.Controls.Add(labelTotalSize);
            Controls.Add(split);
            // The refresh waits until Load, so all fields above are set before the grids are
            // filled.
            Load += (sender, e) => COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjMap();
        }
    }
}
