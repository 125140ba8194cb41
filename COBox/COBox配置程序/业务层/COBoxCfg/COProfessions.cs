/*
 * Holds the UIRefresh object that windows reach through
 * COBoxMainInstance.COProfessions.RefreshUIShow.
 */
namespace COBox.COBox配置程序.业务层.COBoxCfg
{
    /// <summary>
    /// COBox业务：界面刷新程序
    /// </summary>
    public class COProfessions
    {
        public UIRefresh RefreshUIShow = new UIRefresh();
    }
}
