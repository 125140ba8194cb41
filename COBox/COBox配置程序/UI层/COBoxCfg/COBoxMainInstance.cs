/*
 * Static registry through which the main window, the expert windows and the refresh code reach
 * each other. COBoxConfigForm fills the form fields, and COProfessions is created once with the
 * class.
 */
using COBox.COBox配置程序.业务层.COBoxCfg;

namespace COBox.COBox配置程序.UI层.COBoxCfg
{
    /// <summary>
    /// COBox主窗口和各专家窗口的实例，供各窗口和界面刷新程序互相访问
    /// </summary>
    public static class COBoxMainInstance
    {
        public static COProfessions COProfessions = new COProfessions();
        public static COBoxConfigForm COBoxConfigFormInstance;
        public static DeviceListForm DeviceListFormInstance;
        public static ObjLinkForm ObjLinkFormInstance;
        public static ObjMapForm ObjMapFormInstance;
        public static PDOLinkForm PDOLinkFormInstance;
    }
}
