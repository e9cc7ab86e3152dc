namespace GALDADEX.Pub
{
    /// <summary>
    /// 系统登录与加密锁信息的基类
    /// </summary>
    public class MeldaVik
    {
        /// <summary>
        /// 需要服务器连接管理
        /// </summary>
        public MeldaVik.ServerLogonCompletedEventHandler ServerLogonCompletedEvent;

        /// <summary>
        /// 系统登录（以不同用户或方式重新登录）
        /// </summary>
        public virtual bool Logon()
        {
            // A subclass must override this. The base only shows a message and reports failure.
            AppTools.ShowMessage("没有实现系统登录功能！");
            return false;
        }

        /// <summary>
        /// 检查登录信息
        /// </summary>
        public virtual bool CheckLogon()
        {
            // This fails by default. A caller treats it as not logged on until a subclass
            // overrides it.
            AppTools.ShowMessage("没有实现检查登录信息功能！");
            return false;
        }

        /// <summary>
        /// 系统退出
        /// </summary>
        public virtual bool Logout()
        {
            return false;
        }

        /// <summary>
        /// 系统序列号
        /// </summary>
        protected string isSn = "";
        /// <summary>
        /// 加密锁中系统版本号
        /// </summary>
        protected string isDogVersion = "";
        /// <summary>
        /// 建构子
        /// </summary>
        public MeldaVik()
        {
        }

        /// <summary>
        /// vbExitImmediate lets a handler be told to close at once after a failed server logon.
        /// </summary>
        public delegate void ServerLogonCompletedEventHandler(bool vbSuccess, bool vbExitImmediate);
    }
}
