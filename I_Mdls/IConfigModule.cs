/*
 * The contract a launcher module meets: the icon, name, text and sort position for its button, the
 * scaling factors and main form the launcher hands it, and the click handler. PLC keeps its
 * protocol as an E_ProtocolType.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace I_Mdls
{
    /// <summary>
    /// 配置模块接口：主窗体为每个模块显示一个按钮
    /// </summary>
    public interface IConfigModule
    {
        Image ButtonImg { get; }
        string ButtonName { get; }
        string ButtonText { get; }
        int LocationIndex { get; }
        double ScalingWinX { get; set; }
        double ScalingWinY { get; set; }
        double ScalingInX { get; set; }
        double ScalingInY { get; set; }
        Form MainFormInstance { get; set; }
        void button_Click(object sender, EventArgs e);
    }

    /// <summary>
    /// 协议类型
    /// </summary>
    public enum E_ProtocolType
    {
        general,
        BUILDIN,
        Modbus,
        X_Net,
        XNet,
        XNET,
        MODBUS,
        dlt645_HUST_CWB
    }
}
